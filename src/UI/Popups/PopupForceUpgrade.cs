/*
 * Shows a popup that cannot be dismissed. Opening it logs an analytics event with an edition
 * string, and its upgrade button opens an external URL.
 */
using UnityEngine;
using Core.Analytics;
using Core.Utils;

namespace UI.Popups
{
	public class PopupForceUpgrade : PopupBase 
	{
        public const string PREFAB_NAME = "Prefabs/Popups/ForceUpgradePopup";

		protected override void Awake()
		{
			base.Awake ();
            Dispatcher.SendEvent("forced_upgrade_popup", "game_edition_version", "1.3.0.1908");      
		}

		public void OnUpgradePressed()
		{
			Application.OpenURL("http://onelink.to/dnc873");
		}

		protected override void Close ()
		{
			// This cant be closed, no implmentation
		}
	}
}

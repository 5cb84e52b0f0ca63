using Core.Localisation;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
	/// <summary>
	/// Tells the player there is no connection, or, after Init, the message of another key.
	/// </summary>
	public class PopupNoConnection : PopupBase
	{
		private const string DEFAULT_TEXT = "PopupNoConnection.Description";

		[SerializeField] private Text m_description = null;

		protected override void Awake()
		{
			base.Awake();
			m_description.text = TextManager.Get(DEFAULT_TEXT);
		}

		public void Init(string textKey)
		{
			m_description.text = TextManager.Get(textKey);
		}
	}
}

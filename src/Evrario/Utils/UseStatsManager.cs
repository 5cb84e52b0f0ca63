using System;
using System.Globalization;
using Core.Utils;

namespace Evrario.Utils
{
	/// <summary>
	/// How long the game has been installed. The install day is saved on the first run.
	/// </summary>
	public class UseStatsManager : MonoSingleton<UseStatsManager>
	{
		private const string INSTALL_DAY = "install_day";
		private const string DAY_FORMAT = "yyyy-MM-dd";

		protected override void Init()
		{
			if (SaveDataManager.GetString(INSTALL_DAY, null) == null)
			{
				SaveDataManager.SetString(INSTALL_DAY, DateTime.Today.ToString(DAY_FORMAT, CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Whole days from the install day to today, whatever the hour: the install day is day 0.
		/// </summary>
		public int NumberOfDaysSinceInstallIgnoringTime()
		{
			DateTime installDay = DateTime.ParseExact(SaveDataManager.GetString(INSTALL_DAY, null), DAY_FORMAT, CultureInfo.InvariantCulture);
			return (DateTime.Today - installDay).Days;
		}
	}
}

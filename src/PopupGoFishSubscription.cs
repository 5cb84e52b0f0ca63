/*
 * Decides whether to show the subscription popup automatically after enough casts. It reads a
 * saved cast counter and a saved times-shown count, and compares them with limits from game
 * settings. The first showing waits for castsUntilFirstShow casts and later ones wait for
 * castsForRepeatShow, while times shown stays below totalTimesToShow. Each showing resets the cast
 * counter to zero.
 */
using FishServerObjects;
using UnityEngine;
using Core.Utils;

public class PopupGoFishSubscription : PopUpSubscription
{
	public static bool CheckGoFishShouldShow()
	{
		if (CheckCanShowRequirement())
		{
			FishGameSettings gameSettings = FishGameSettingsManager.Instance.GetGameSettings();
			int timesShown = Core.Utils.SaveDataManager.GetInt(BucketSubscriptions.TIMES_SHOWN_AUTO, 0);
			// When settings or their subscription section are missing, the method returns false
			// and shows nothing.
			if (gameSettings != null && gameSettings.fishSubscriptionSettings != null &&
			    timesShown < gameSettings.fishSubscriptionSettings.totalTimesToShow)
			{
				int totalCastsSinceLastShown =
					Core.Utils.SaveDataManager.GetInt(BucketGoFishSubscription.TOTAL_CASTS_SINCE_LAST_SHOWN_AUTO, 0);
				if (timesShown == 0)
				{
					if (totalCastsSinceLastShown >= gameSettings.fishSubscriptionSettings.castsUntilFirstShow)
					{
						FishShowPopup();
						return true;
					}
				}
				else
				{
					if (totalCastsSinceLastShown >= gameSettings.fishSubscriptionSettings.castsForRepeatShow)
					{
						FishShowPopup();
						return true;
					}
				}
			}
		}

		return false;
	}

	private static void FishShowPopup()
	{
		SaveDataManager.SetInt(BucketGoFishSubscription.TOTAL_CASTS_SINCE_LAST_SHOWN_AUTO, 0);
		Core.Analytics.Dispatcher.SendEvent("subscription_popup_shown", "location", "after_x");
		ShowSubPopup();
		s_shownThisSession = false;
	}
}

/*
 * Reports the subscription as enabled only when the game settings carry a subscriptionSettings
 * block whose enabled flag is set.
 */
using Core.Utils;
using EvrarioObjects;

namespace Evrario.Market
{
	public class SubscriptionManager : MonoSingleton<SubscriptionManager>
	{
		public bool GetSubscriptionEnabled()
		{
			GameSettings gameSettings = GameSettingsManager.Instance.GetGameSettings();
			return gameSettings.subscriptionSettings != null && gameSettings.subscriptionSettings.enabled;
		}
	}
}

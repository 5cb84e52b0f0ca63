/*
 * Shows or hides a subscription button based on three checks: subscriptions are enabled, no
 * subscription has been bought, and enough days have passed since install. It re-checks on Awake
 * and whenever products are fetched or game settings update. Pressing it sends two analytics
 * events, plays a sound and opens the subscription popup.
 */
using UnityEngine;

using Core;
using Core.Audio;
using Core.Events;
using Core.Utils;
using Core.Analytics;

using Evrario;
using Evrario.Market;
using Evrario.Utils;

public class SubscriptionButton : BaseBehaviour {

	[SerializeField] private string m_location;
	
	const string BUTTON_POSITIVE = "BUTTON_POSITIVE";

	 //////////// General Unity Methods ///////////////
    
    protected override void Awake () {
        base.Awake();
		
		// These are class-level events, so OnDestroy must unsubscribe or destroyed buttons would
		// keep receiving callbacks.
		MarketEvents.ProductsFetched += HandleProductsFetched;
		EvrarioEvents.GameSettingsUpdated += HandleGameSettingsReceived;

		UpdateVisibility();
	}
 
	protected override void OnDestroy() {
		base.OnDestroy();
		
		MarketEvents.ProductsFetched -= HandleProductsFetched;
		EvrarioEvents.GameSettingsUpdated -= HandleGameSettingsReceived;
	}

	//////////// Event Handlers ///////////////

	private void HandleProductsFetched() {
		UpdateVisibility();
	}

	private void HandleGameSettingsReceived() {
		UpdateVisibility();
	}

	
	
    //////////// Public Methods ///////////////

	private void UpdateVisibility() {

		var gameSettings = GameSettingsManager.Instance.GetGameSettings();
		var isSubscriptionEnabled = SubscriptionManager.Instance.GetSubscriptionEnabled();
		var hasSubscription = ProductManager.Instance.HasPurchasedSubscription();
		// With a threshold of 3, a count of 2 hides the button and 3 allows it.
		var showAfterXDays = UseStatsManager.Instance.NumberOfDaysSinceInstallIgnoringTime() >= gameSettings.subscriptionSettings.showSubscriptionButtonAfterXDays;

		// Deactivating does not trigger OnDestroy, so the handlers stay subscribed and can show
		// the button again later.
		this.gameObject.SetActive(isSubscriptionEnabled && !hasSubscription && showAfterXDays);
	}
	
	public void OnSubscriptionsPressed() {
		
		Dispatcher.SendEvent("vip_pressed", "location", m_location);
		// Only the first event uses m_location; the popup event always reports "home".
		Dispatcher.SendEvent("subscription_popup_shown", "location", "home");

		AudioManager.Instance.PlayOneShot("AUDIO_SFX_CONFIRM", 2, 1f);

		PopupBase.ShowPopup<PopUpSubscription>(PopUpSubscription.PREFAB_NAME,  null);
	}
}

/*
 * Tests the VIP subscription flow: when the home button shows by install day and purchase state,
 * the popup opened from it, the automatic offer after enough casts with its cap, conversion data
 * saved on the player profile, and when the attribution tracker connects. Purchases go through
 * AppStore and are cleared before each case. Results are read from saved keys and the engine log.
 */
using System;
using Core.Analytics;
using Core.GDPR;
using Core.Utils;
using Evrario.Market;
using Evrario.Utils;
using EvrarioObjects;
using UnityEngine;
using Xunit;

public class SubscriptionTests : SceneTest
{
    private static void InstalledDaysAgo(int days)
    {
        // The install day is stored as "yyyy-MM-dd" text, here set to the given number of days
        // before today.
        SaveDataManager.SetString("install_day", DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd"));
    }

    [Fact]
    public void ButtonShowsFromTheSetDayForPlayersWithoutTheSubscription()
    {
        Play();
        SubscriptionButton button = Find<SubscriptionButton>();
        // The first start records today as the install day.
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), SaveDataManager.GetString("install_day", null));
        GameSettings settings = FishGameSettingsManager.Instance.GetGameSettings();
        // With a threshold of 3 days, an install 2 days ago keeps the button hidden and 3 days ago
        // shows it.
        settings.subscriptionSettings.showSubscriptionButtonAfterXDays = 3;
        InstalledDaysAgo(2);
        EvrarioEvents.SendGameSettingsUpdatedEvent();
        Assert.False(button.gameObject.activeSelf);
        InstalledDaysAgo(3);
        EvrarioEvents.SendGameSettingsUpdatedEvent();
        Assert.True(button.gameObject.activeSelf);

        // A recorded purchase hides the button once products are fetched; with the purchase
        // cleared, disabled settings hide it as well.
        AppStore.RecordPurchase("vip_subscription");
        MarketEvents.SendProductsFetchedEvent();
        Assert.False(button.gameObject.activeSelf);
        AppStore.ClearPurchases();
        settings.subscriptionSettings.enabled = false;
        MarketEvents.SendProductsFetchedEvent();
        Assert.False(button.gameObject.activeSelf);
    }

    [Fact]
    public void PressOpensThePopupWhoseClosingTheCharactersAnswer()
    {
        Play();
        // The press logs the home-screen location, shows the popup and plays the confirm sound
        // once.
        Find<SubscriptionButton>().OnSubscriptionsPressed();
        Assert.True(Logged("[analytics] vip_pressed location=location_home_screen"));
        Assert.True(Logged("[analytics] subscription_popup_shown location=home"));
        Assert.True(Logged("[audio] AUDIO_SFX_CONFIRM 1"));
        PopUpSubscription popup = Find<PopUpSubscription>();
        Assert.NotNull(popup);

        // Buying while the popup is open and then closing it with Escape leaves the VIP character
        // equipped.
        AppStore.RecordPurchase("vip_subscription");
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(1);
        Assert.False(popup);
        Assert.True(CharacterManager.Instance.IsVIPCharacterEquipped());
    }

    [Fact]
    public void AutomaticOfferShowsAfterEnoughCastsUpToItsLimit()
    {
        Play();
        string casts = BucketGoFishSubscription.TOTAL_CASTS_SINCE_LAST_SHOWN_AUTO;
        // 4 casts are too few, 5 show the offer, reset the cast count to 0 and count one automatic
        // show.
        SaveDataManager.SetInt(casts, 4);
        Assert.False(PopupGoFishSubscription.CheckGoFishShouldShow());
        Assert.Null(Find<PopUpSubscription>());
        SaveDataManager.SetInt(casts, 5);
        Assert.True(PopupGoFishSubscription.CheckGoFishShouldShow());
        Assert.NotNull(Find<PopUpSubscription>());
        Assert.Equal(0, SaveDataManager.GetInt(casts));
        Assert.Equal(1, SaveDataManager.GetInt(BucketSubscriptions.TIMES_SHOWN_AUTO));
        Assert.True(Logged("[analytics] subscription_popup_shown location=after_x"));

        // After the first show it takes 10 casts, not 9; the third show reaches the cap, so the
        // next 10 casts are refused and the count stays at 3.
        SaveDataManager.SetInt(casts, 9);
        Assert.False(PopupGoFishSubscription.CheckGoFishShouldShow());
        SaveDataManager.SetInt(casts, 10);
        Assert.True(PopupGoFishSubscription.CheckGoFishShouldShow());
        SaveDataManager.SetInt(casts, 10);
        Assert.True(PopupGoFishSubscription.CheckGoFishShouldShow());
        SaveDataManager.SetInt(casts, 10);
        Assert.False(PopupGoFishSubscription.CheckGoFishShouldShow());
        Assert.Equal(3, SaveDataManager.GetInt(BucketSubscriptions.TIMES_SHOWN_AUTO));

        // With the count back to 0, owning the subscription alone stops the offer.
        SaveDataManager.SetInt(BucketSubscriptions.TIMES_SHOWN_AUTO, 0);
        AppStore.RecordPurchase("vip_subscription");
        Assert.False(PopupGoFishSubscription.CheckGoFishShouldShow());
    }

    [Fact]
    public void ConversionDataLeavesTheAcquisitionOnTheProfile()
    {
        Play();
        AppsFlyerTrackerCallbacks callbacks = Find<AppsFlyerTrackerCallbacks>();
        // Reads the acquisition part of the profile saved as JSON under "player_profile".
        Func<Player.Acquisition> profile = () => JsonUtility.FromJson<Player>(SaveDataManager.GetString("player_profile", null)).acquisition;
        // Organic data keeps the status but leaves source and campaign empty.
        callbacks.didReceiveConversionData("{\"af_status\":\"Organic\",\"media_source\":\"ads\",\"campaign\":\"spring\"}");
        Assert.Equal("Organic", profile().status);
        Assert.Null(profile().source);
        Assert.Null(profile().campaign);

        // Non-organic data keeps all three fields; the empty payload after it leaves them
        // unchanged, and they persist across the restart.
        callbacks.didReceiveConversionData("{\"af_status\":\"Non-organic\",\"media_source\":\"ads\",\"campaign\":\"spring\"}");
        callbacks.didReceiveConversionData("");
        Restart();
        Assert.Equal("Non-organic", profile().status);
        Assert.Equal("ads", profile().source);
        Assert.Equal("spring", profile().campaign);
    }

    [Fact]
    public void TenjinConnectsOnceGdprIsAnsweredAndOnResume()
    {
        Play();
        // Nothing connects until GDPR is answered; after the restart it connects once, pausing
        // adds nothing, and resuming connects again.
        Assert.False(Logged("[tenjin] connect"));
        SaveDataManager.SetBool(GDPRManager.GDPR_ANSWERED, true);
        Restart();
        Assert.Single(EngineHost.Log, "[tenjin] connect");
        EngineHost.Pause(true);
        Assert.Single(EngineHost.Log, "[tenjin] connect");
        EngineHost.Pause(false);
        Assert.Equal(2, EngineHost.Log.FindAll(line => line == "[tenjin] connect").Count);

        // The logged transaction carries product, currency, a quantity of 1 and the price.
        TenjinSetup.Instance.ProductPurchased(0.99m, "USD", "vip_subscription");
        Assert.True(Logged("[tenjin] transaction vip_subscription USD 1 0.99"));
    }
}

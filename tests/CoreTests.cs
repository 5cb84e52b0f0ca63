/*
 * Exercises the game's core services through the SceneTest harness: the bucketed save store and
 * what survives a restart, the settings load and its one-time update event, the end-of-run
 * distance readout, the publish button and back-key handling for popups. Each case builds a scene,
 * advances frames or simulated seconds through EngineHost, then checks scene objects, PlayerPrefs
 * and the engine log. The settings case removes its event handler in a finally block, so a failed
 * assertion does not leave it subscribed for later cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Utils;
using Evrario;
using Evrario.Utils;
using UI.Popups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreTests : SceneTest
{
    [Fact]
    public void SaveManagerKeepsEachBucketsKeysUnderItAndValuesLastARestart()
    {
        Play();
        Assert.IsType<FishSaveManager>(FishSaveManager.Instance);
        // Each entry maps a key to the bucket name it must be filed under in PlayerPrefs; the bare
        // "unlocked_char_" prefix belongs to no named bucket and lands under DEFAULT.
        var registered = new Dictionary<string, string>
        {
            { BucketSubscriptions.TIMES_SHOWN_AUTO, "BUCKET_SUBSCRIPTIONS" },
            { BucketCrossPromotion.PROMOTION_DAY, "BUCKET_CROSS_PROMOTION" },
            { BucketAnalyticsUAEvents.ANALYTICS_UA_EVENTS_TIMESTAMPS, "ANALYTICS_UA_EVENTS_PROMOTION" },
            { BucketOnboardingLevelSkip.CURRENT_LEVEL_FAILS, "BUCKET_ONBOARDING_LEVEL_SKIP" },
            { BucketSpinWheel.DAY_LAST_USED, "Spinwheel" },
            { "unlocked_char_", "DEFAULT" },
        };
        foreach (var pair in registered)
        {
            SaveDataManager.SetInt(pair.Key, 7);
            // SetInt stores the number as text under "bucket/key", so 7 written through
            // SaveDataManager reads back as "7" from the composite PlayerPrefs key.
            Assert.Equal("7", PlayerPrefs.GetString(pair.Value + "/" + pair.Key));
        }
        // The two-argument form pairs a key prefix with a sub-key, here "diver", so different
        // characters get separate flags.
        SaveDataManager.SetBool("unlocked_char_", "diver", true);
        SaveDataManager.SetString("equipped_character_", "diver");
        SaveDataManager.SetLong(BucketSpinWheel.PRIZE_START_TIME, 1234567890123L);
        SaveDataManager.SetBool(BucketGameplay.FISH_NEW, true);

        // Restart quits and reloads on the same prefs file, so every assertion below proves the
        // value was persisted rather than only held in memory.
        Restart();
        Assert.True(SaveDataManager.GetBool("unlocked_char_", "diver", false));
        // A sub-key that was never written falls back to the supplied default.
        Assert.False(SaveDataManager.GetBool("unlocked_char_", "other", false));
        Assert.Equal("diver", SaveDataManager.GetString("equipped_character_", string.Empty));
        // The value is larger than int can hold, so this checks that SetLong keeps all 64 bits
        // through a restart.
        Assert.Equal(1234567890123L, SaveDataManager.GetLong(BucketSpinWheel.PRIZE_START_TIME, 0));
        Assert.Equal(7, SaveDataManager.GetInt(BucketSubscriptions.TIMES_SHOWN_AUTO));
        // The old global new-fish flag moved onto the first world.
        Assert.False(SaveDataManager.GetBool(BucketGameplay.FISH_NEW, true));
        Assert.True(SaveDataManager.GetBool(BucketGameplay.FISH_NEW, "sunny_bay", false));
    }

    [Fact]
    public void KeyRegisteredByTwoBucketsThrows()
    {
        // Both AddKeys calls fill the same shared map, so the second one meets keys that are
        // already registered.
        var keys = new Dictionary<string, BucketBase>();
        new BucketSpinWheel().AddKeys(keys);
        Assert.Throws<ArgumentException>(() => new BucketSpinWheel().AddKeys(keys));
    }

    [Fact]
    public void SettingsAreReadAtStartAndAnnouncedOnceTheSceneHasWoken()
    {
        int updates = 0;
        Action count = () => updates++;
        EvrarioEvents.GameSettingsUpdated += count;
        try
        {
            // Build().Play() loads the settings but runs no frame, so no update event has fired
            // yet; after three frames exactly one has.
            GameScene.Build().Play();
            Assert.Equal(0, updates);
            EngineHost.RunFrames(3);
            Assert.Equal(1, updates);
        }
        finally
        {
            EvrarioEvents.GameSettingsUpdated -= count;
        }
        // Both settings managers must hand out the very same settings object, not separate copies.
        Assert.Same(GameSettingsManager.Instance.GetGameSettings(), FishGameSettingsManager.Instance.GetGameSettings());
        Assert.Equal("https://publish.example/fishing", FishGameSettingsManager.Instance.GetGameSettings().links.publishWithEllavioLink);
    }

    [Fact]
    public void EndDistanceShowsTheDistanceMarksANewBestThenAnimatesAndGoes()
    {
        GameScene scene = new GameScene();
        EndDistance end = scene.Add<EndDistance>("EndDistance");
        scene.Play();
        // The first child is taken as the new-best badge and every child with a Text is treated as
        // a distance label.
        GameObject badge = end.transform.Cast<Transform>().First().gameObject;
        Text[] texts = end.transform.Cast<Transform>().Select(t => t.GetComponent<Text>()).Where(t => t != null).ToArray();
        // A stored best of 100 makes 120.4 a new record on the first Config call.
        PlayerPrefs.SetFloat("distance_", 100f);

        // 120.4 beats 100: the badge shows, the labels round to "120 m", and the unrounded 120.4
        // becomes the stored best.
        end.Config(120.4f);
        Assert.True(badge.activeSelf);
        Assert.All(texts, t => Assert.Equal("120 m", t.text));
        Assert.Equal(120.4f, PlayerPrefs.GetFloat("distance_"));

        // The same distance again is not strictly greater than the best, so the badge hides; 50 is
        // shown but leaves the best at 120.4.
        end.Config(120.4f);
        Assert.False(badge.activeSelf);
        end.Config(50f);
        Assert.All(texts, t => Assert.Equal("50 m", t.text));
        Assert.Equal(120.4f, PlayerPrefs.GetFloat("distance_"));

        UI.UIAnimator anim = Child<UI.UIAnimator>(end);
        // Timings checked: no animation at 0.9 s, "DistanceAnim" by 1.1 s, the object still alive
        // at 9.9 s and destroyed by 10.3 s.
        EngineHost.RunSeconds(0.9f);
        Assert.Null(anim.GetCurrentAnim());
        EngineHost.RunSeconds(0.2f);
        Assert.Equal("DistanceAnim", anim.GetCurrentAnim());
        EngineHost.RunSeconds(8.8f);
        Assert.True(end);
        EngineHost.RunSeconds(0.4f);
        Assert.False(end);
    }

    [Fact]
    public void PublishButtonHidesWithoutALinkAndOpensItWithOne()
    {
        GameScene scene = GameScene.Build();
        scene.Play();
        // Clearing the link after start and running one frame is enough for the button to remove
        // itself.
        FishGameSettingsManager.Instance.GetGameSettings().links.publishWithEllavioLink = "";
        EngineHost.RunFrames(1);
        Assert.False(Find<PublishButton>());
        EngineHost.Reset(null);

        // The second scene keeps the default settings, so pressing logs the unlock event and opens
        // the configured link.
        Play();
        Find<PublishButton>().OnPublishPressed();
        Assert.True(Logged("[analytics] world_unlocked"));
        Assert.True(Logged("OpenURL: https://publish.example/fishing"));
    }

    [Fact]
    public void PopupsCloseOnTheBackKeyButTheForcedUpgradeStays()
    {
        Play();
        // The prefab is registered with capitals and requested in lower case, so the popup lookup
        // must not depend on case.
        Placeholders.Prefab<PopupBase>("Prefabs/Popups/Plain");
        PopupBase plain = PopupBase.ShowPopup<PopupBase>("prefabs/popups/plain");
        PopupForceUpgrade upgrade = PopupBase.ShowPopup<PopupForceUpgrade>(PopupForceUpgrade.PREFAB_NAME);
        Assert.True(Logged("[analytics] forced_upgrade_popup game_edition_version=1.3.0.1908"));

        // One Escape press closes the plain popup while the forced-upgrade popup stays open.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(1);
        Assert.False(plain);
        Assert.True(upgrade);

        upgrade.OnUpgradePressed();
        Assert.True(Logged("OpenURL: http://onelink.to/dnc873"));
    }
}

/*
 * Covers the mission UI: MissionHandler creating a MissionWidget for the active quest, the
 * widget's text and fill in its display modes, completion with reward and swap to the next quest,
 * and the swap paid for by an ad. Progress is planted directly through saved keys such as
 * "quest_progress_catch_fish_0_0" and "current_quest_index". Restart is used where the quest
 * system only checks saved progress when the game starts.
 */
using System.Linq;
using Core.Utils;
using Quests;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : SceneTest
{
    /// <summary>
    /// Every MissionWidget currently in the scene.
    /// </summary>
    private static MissionWidget[] Widgets()
    {
        return UnityEngine.Object.FindObjectsOfType<MissionWidget>();
    }

    private static string Text(MissionWidget widget, string part)
    {
        // Single throws unless exactly one child carries the given name.
        return widget.transform.Cast<Transform>().Single(t => t.name == part).GetComponent<Text>().text;
    }

    [Fact]
    public void HandlerShowsTheCurrentMissionOnceTheQuestSystemIsActive()
    {
        // No widget exists until one frame has run and the quest system is active.
        GameScene.Build().Play();
        Assert.Empty(Widgets());
        EngineHost.RunFrames(1);
        MissionWidget widget = Widgets().Single();
        MissionHandler handler = Find<MissionHandler>();
        // With an override transform set, the widget is parented under it and plays "Intro".
        Assert.Equal("overrideParentTransform", widget.transform.parent.name);
        Assert.Equal("Catch 20 fish", Text(widget, "descText"));
        Assert.Equal("0/20", Text(widget, "progressText"));
        Assert.Equal("100", Text(widget, "rewardText"));
        Assert.Equal("Intro", widget.GetComponent<UIAnimator>().GetCurrentAnim());

        // With the override cleared, disabling the handler removes its widget and re-enabling
        // builds one under the handler itself, with no animation playing.
        GameScene.Set(handler, "m_overrideParentTransform", null);
        handler.gameObject.SetActive(false);
        EngineHost.RunFrames(1);
        Assert.Empty(Widgets());
        handler.gameObject.SetActive(true);
        widget = Widgets().Single();
        Assert.Same(handler.transform, widget.transform.parent);
        Assert.Null(widget.GetComponent<UIAnimator>().GetCurrentAnim());
    }

    [Fact]
    public void WidgetShowsProgressOutOfGameOrInGameAndHidesIncompleteWhenAsked()
    {
        Play();
        // The quest is fetched before the handler is destroyed so it can be passed to the
        // hand-made widgets.
        Quest quest = QuestSystem.Instance.GetActiveQuest(0);
        // Without the handler, which would reset a completed quest at once.
        UnityEngine.Object.Destroy(Find<MissionHandler>().gameObject);
        EngineHost.RunFrames(1);
        GameScene scene = new GameScene();
        // OutGame clamps its values, InGame loses its progress label so progress moves into the
        // description, and CompletedOnly is told to hide an incomplete quest.
        MissionWidget outGame = scene.Add<MissionWidget>("OutGame", w => GameScene.Set(w, "m_clampValues", true));
        MissionWidget inGame = scene.Add<MissionWidget>("InGame");
        MissionWidget completedOnly = scene.Add<MissionWidget>("CompletedOnly");
        GameScene.Set(inGame, "m_progressText", null);
        SaveDataManager.SetInt("quest_progress_catch_fish_0_0", 5);
        foreach (MissionWidget widget in new[] { outGame, inGame, completedOnly })
        {
            widget.gameObject.AddComponent<UIAnimator>();
        }
        scene.Play();

        outGame.Init(quest, false);
        inGame.Init(quest, false);
        completedOnly.Init(quest, true);
        // 5 of 20 shows as "5/20" with a fill of 5 / 20 = 0.25.
        Assert.Equal("5/20", Text(outGame, "progressText"));
        Assert.Equal(0.25f, Child<Image>(outGame).fillAmount);
        Assert.Equal("Catch 20 fish (5/20)", Text(inGame, "descText"));
        Assert.False(completedOnly.gameObject.activeSelf);

        // 25 exceeds the target of 20, so the clamped widget shows "20/20" and a full bar.
        SaveDataManager.SetInt("quest_progress_catch_fish_0_0", 25);
        outGame.Init(quest, false);
        Assert.Equal("20/20", Text(outGame, "progressText"));
        Assert.Equal(1f, Child<Image>(outGame).fillAmount);
    }

    [Fact]
    public void CompletedMissionIsRewardedThenSwappedForTheNextRoundTheList()
    {
        Play();
        // Progress 20 meets the target; after the restart the mission is rewarded and logged, its
        // progress goes back to 0, and index 3 comes back as 0, the list wrapping round.
        SaveDataManager.SetInt("quest_progress_catch_fish_0_0", 20);
        SaveDataManager.SetInt("current_quest_index", 3);

        Restart();
        MissionWidget done = Widgets().Single();
        Assert.Equal("Complete", done.GetComponent<UIAnimator>().GetCurrentAnim());
        Assert.True(Logged("[analytics] mission_complete mission_id=catch_fish name=Catch 20 fish amount=100 reward_type=coin"));
        Assert.Equal(0, SaveDataManager.GetInt("current_quest_index"));
        Assert.Equal(0, SaveDataManager.GetInt("quest_progress_catch_fish_0_0"));

        // After 1.1 s the finished widget plays "Outro" beside a new widget for the next mission;
        // 1.1 s later the old one is destroyed.
        EngineHost.RunSeconds(1.1f);
        Assert.Equal("Outro", done.GetComponent<UIAnimator>().GetCurrentAnim());
        MissionWidget next = Widgets().Single(w => w != done);
        Assert.Equal("Dive 500 m in all", Text(next, "descText"));
        EngineHost.RunSeconds(1.1f);
        Assert.False(done);
        Assert.Single(Widgets());
    }

    [Fact]
    public void SwapNeedsAConnectionAndAWatchedAd()
    {
        Play();
        MissionWidget widget = Widgets().Single();
        // Offline, a swap press shows the no-connection popup; online without a video it shows the
        // no-video message instead.
        Application.internetReachability = NetworkReachability.NotReachable;
        widget.PressedSwapButton();
        Assert.Equal("No connection. Try again later.", Child<Text>(Find<PopupNoConnection>()).text);
        UnityEngine.Object.Destroy(Find<PopupNoConnection>().gameObject);
        EngineHost.RunFrames(1);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AdNetwork.RewardedVideoAvailable = false;
        widget.PressedSwapButton();
        Assert.Equal("No video to watch right now. Try again later.", Child<Text>(Find<PopupNoConnection>()).text);

        // With a video available the swap is logged and, 1.1 s later, the old widget is gone and
        // the next mission shows.
        AdNetwork.RewardedVideoAvailable = true;
        widget.PressedSwapButton();
        Assert.True(Logged("[analytics] mission_swap mission_id=catch_fish amount=100"));
        EngineHost.RunSeconds(1.1f);
        Assert.False(widget);
        Assert.Equal("Dive 500 m in all", Text(Widgets().Single(), "descText"));

        // The swapped-out mission goes back to the queue, and a hidden handler shows its swap later.
        Restart();
        // The swapped-in mission is still the current one after a restart.
        Assert.Equal("Dive 500 m in all", Text(Widgets().Single(), "descText"));
        GameObject handler = Find<MissionHandler>().gameObject;
        handler.SetActive(false);
        EngineHost.RunFrames(1);
        Core.Events.MissionEvents.SendSwapMissionRequestEvent();
        handler.SetActive(true);
        Assert.Equal("Catch 20 fish", Text(Widgets().Single(), "descText"));
    }
}

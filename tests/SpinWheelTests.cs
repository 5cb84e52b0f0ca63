/*
 * Tests the spin-the-wheel feature: whether SpinWheelButton exists given the settings and tutorial
 * state, the button's free, ad and running-prize states, opening the wheel, a free spin and its
 * collection, a spin paid for by an ad, and the prize icons. RunPrize plants an active prize and a
 * start time in the past, so timed prize states can be checked without waiting. The times used
 * show a prize lasting 600000 ms: started 600001 ms ago it has ended, started 30500 ms ago it has
 * 569500 ms, shown as "09:29", left.
 */
using System;
using System.Linq;
using Core.Utils;
using Evrario.Utils;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpinWheelTests : SceneTest
{
    /// <summary>
    /// Single throws unless exactly one child has the name.
    /// </summary>
    private static GameObject Part(Component owner, string name)
    {
        return owner.transform.Cast<Transform>().Single(t => t.name == name).gameObject;
    }

    private static SpinTheWheelPopup Wheel()
    {
        return Find<SpinTheWheelPopup>();
    }

    private static void RunPrize(SpinTheWheelPopup.Prize prize, long startedAgo)
    {
        // The prize is stored as its enum number, and the start time as now minus startedAgo
        // milliseconds.
        SaveDataManager.SetInt(BucketSpinWheel.ACTIVE_PRIZE, (int)prize);
        SaveDataManager.SetLong(BucketSpinWheel.PRIZE_START_TIME, Date.GetEpochTimeMills() - startedAgo);
    }

    [Fact]
    public void EnablerShowsTheWheelOnceSettingsArriveWhenItsTutorialAllows()
    {
        // The settings are read before the enabler wakes.
        GameScene.Build().Play();
        // The button is there before any frame has run, and remains after one.
        Assert.NotNull(Find<SpinWheelButton>());
        EngineHost.RunFrames(1);
        Assert.NotNull(Find<SpinWheelButton>());

        // Once the tutorial gate is on, the button disappears until "spin_wheel_ftue" is saved;
        // turning the wheel off in settings removes it again. Each change takes effect only when
        // the settings-updated event is sent.
        GameScene.Set(FTUEManager.Instance, "m_spinWheelFTUEEnabled", true);
        EvrarioEvents.SendGameSettingsUpdatedEvent();
        Assert.Null(Find<SpinWheelButton>());
        SaveDataManager.SetBool("spin_wheel_ftue", true);
        EvrarioEvents.SendGameSettingsUpdatedEvent();
        Assert.NotNull(Find<SpinWheelButton>());
        FishGameSettingsManager.Instance.GetGameSettings().spinWheelSettings.enabled = false;
        EvrarioEvents.SendGameSettingsUpdatedEvent();
        Assert.Null(Find<SpinWheelButton>());
    }

    [Fact]
    public void ButtonShowsTheFreeSpinTheAdSpinWithItsCountdownOrTheRunningPrize()
    {
        Play();
        EngineHost.RunFrames(1);
        SpinWheelButton button = Find<SpinWheelButton>();
        // A fresh player sees the free spin labelled "Spin!" and no ad option.
        Assert.True(Part(button, "freeSpin").activeSelf);
        Assert.Equal("Spin!", Part(button, "freeSpin").GetComponent<Text>().text);
        Assert.False(Part(button, "adSpin").activeSelf);

        // Marking today as used is not enough while the tutorial flag is unset; once it is set the
        // button offers an ad spin with a countdown.
        SaveDataManager.SetInt(BucketSpinWheel.DAY_LAST_USED, DateTime.UtcNow.DayOfYear);
        EngineHost.RunFrames(1);
        Assert.True(Part(button, "freeSpin").activeSelf);
        SaveDataManager.SetBool("spin_wheel_ftue", true);
        EngineHost.RunFrames(1);
        Assert.False(Part(button, "freeSpin").activeSelf);
        Assert.True(Part(button, "adSpin").activeSelf && Part(button, "adIcon").activeSelf);
        // Each of the hours, minutes and seconds parts is optional, so any combination of them
        // matches.
        Assert.Matches(@"^(\d+h )?(\d+m )?(\d+s)?$", Part(button, "timeRemaining").GetComponent<Text>().text);

        // Prize X3_MULTIPLIER lights only the second icon, shows the remaining 569500 ms as
        // "09:29" with the half second dropped, and disables the button.
        RunPrize(SpinTheWheelPopup.Prize.X3_MULTIPLIER, 30500);
        EngineHost.RunFrames(1);
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => Part(button, "icons" + i).activeSelf));
        Assert.Equal("09:29", Part(button, "timeRemaining").GetComponent<Text>().text);
        Assert.False(button.GetComponent<Button>().interactable);
        Assert.False(Part(button, "adSpin").activeSelf);

        // 600001 ms is past the prize span, so one frame later the active prize is reset to NUM_OF
        // and the button works again.
        RunPrize(SpinTheWheelPopup.Prize.X3_MULTIPLIER, 600001);
        EngineHost.RunFrames(1);
        Assert.Equal((int)SpinTheWheelPopup.Prize.NUM_OF, SaveDataManager.GetInt(BucketSpinWheel.ACTIVE_PRIZE));
        Assert.True(button.GetComponent<Button>().interactable);
        Assert.False(Part(button, "icons1").activeSelf);
    }

    [Fact]
    public void PressOpensTheWheelFreeOrAfterAWatchedAd()
    {
        Play();
        SpinWheelButton button = Find<SpinWheelButton>();
        // The first press is free and opens the wheel at once.
        button.OnFreeSpinPressed();
        Assert.NotNull(Wheel());
        UnityEngine.Object.Destroy(Wheel().gameObject);
        EngineHost.RunFrames(1);
        // Once today is used, the press needs a connection and a watched video: offline shows a
        // popup, no video opens nothing, and a watched video logs the reward and opens the wheel.
        SaveDataManager.SetInt(BucketSpinWheel.DAY_LAST_USED, DateTime.UtcNow.DayOfYear);

        Application.internetReachability = NetworkReachability.NotReachable;
        button.OnFreeSpinPressed();
        Assert.NotNull(Find<PopupNoConnection>());
        Assert.Null(Wheel());

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AdNetwork.RewardedVideoAvailable = false;
        button.OnFreeSpinPressed();
        Assert.Null(Wheel());
        AdNetwork.RewardedVideoAvailable = true;
        button.OnFreeSpinPressed();
        Assert.True(Logged("[ads] rewarded video reward_spin_wheel"));
        Assert.NotNull(Wheel());
    }

    [Fact]
    public void FreeSpinPicksTheFirstUnlockPrizeAndCollectingStartsIt()
    {
        Play();
        // Opening the wheel for the first time marks its tutorial as seen and hides both the ad
        // icon and the close button.
        Find<SpinWheelButton>().OnFreeSpinPressed();
        SpinTheWheelPopup wheel = Wheel();
        Assert.True(FTUEManager.Instance.HasSeenSpinWheelFTUE());
        Assert.False(Part(wheel, "watchAdIcon").activeSelf || Part(wheel, "closeButton").activeSelf);

        // Spinning disables the button, plays one of two triple animations, shows the x3 reward
        // with its 600-second duration as "10:00", saves today's day of year and logs the free
        // spin.
        wheel.OnSpinPressed();
        Assert.False(Child<Button>(wheel).interactable);
        Assert.Contains(Child<UIAnimator>(wheel).GetCurrentAnim(), new[] { "0-Triple-1", "0-Triple-2" });
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => Part(wheel, "popupRewards" + i).activeSelf));
        Assert.Equal("10:00", Part(wheel, "description").GetComponent<Text>().text);
        Assert.Equal(DateTime.UtcNow.DayOfYear, SaveDataManager.GetInt(BucketSpinWheel.DAY_LAST_USED));
        Assert.True(Logged("[analytics] spin_wheel cost_string=free time_left=600 prize=x3_multiplier"));
        Assert.False(Part(wheel, "reward").activeSelf);
        // The reward panel appears only after the spin animation, here within 1.1 s.
        EngineHost.RunSeconds(1.1f);
        Assert.True(Part(wheel, "reward").activeSelf);

        int awarded = 0;
        Action count = () => awarded++;
        GameEvents.PrizeAwarded += count;
        // Collecting raises PrizeAwarded exactly once, closes the wheel, counts one prize used and
        // starts the x3 multiplier.
        wheel.OnCollectPressed();
        GameEvents.PrizeAwarded -= count;
        EngineHost.RunFrames(1);
        Assert.Equal(1, awarded);
        Assert.False(wheel);
        Assert.Equal(1, SaveDataManager.GetInt(BucketSpinWheel.NUMBER_OF_PRIZES_USED));
        Assert.Equal(SpinTheWheelPopup.Prize.X3_MULTIPLIER, SpinWheelPrizeManager.Instance.GetCurrentPrize());
        Assert.Equal(3UL, SpinWheelPrizeManager.Instance.GetMultiplier());
        // The range leaves room for the time that has passed since collecting.
        Assert.InRange(SpinWheelPrizeManager.Instance.GetTimeRemaining(), 590000, 600000);
        Assert.True(Find<SpinWheelButton>().GetComponent<Button>().interactable == false);
    }

    [Fact]
    public void SpinThatCostsAnAdUnlocksOnFailureAndSpinsOnceWatched()
    {
        Play();
        // With the tutorial seen, one prize used and today already used, the spin costs an ad, so
        // the ad icon and close button show.
        SaveDataManager.SetBool("spin_wheel_ftue", true);
        SaveDataManager.SetInt(BucketSpinWheel.NUMBER_OF_PRIZES_USED, 1);
        SaveDataManager.SetInt(BucketSpinWheel.DAY_LAST_USED, DateTime.UtcNow.DayOfYear);
        SpinTheWheelPopup wheel = PopupBase.ShowPopup<SpinTheWheelPopup>(SpinTheWheelPopup.PREFAB_NAME);
        Assert.True(Part(wheel, "watchAdIcon").activeSelf && Part(wheel, "closeButton").activeSelf);

        // With no video but a connection, the press does nothing visible and leaves the button
        // usable; offline it shows the no-connection popup and keeps the close button.
        AdNetwork.RewardedVideoAvailable = false;
        wheel.OnSpinPressed();
        Assert.True(Child<Button>(wheel).interactable);
        Assert.Null(Find<PopupNoConnection>());
        Application.internetReachability = NetworkReachability.NotReachable;
        wheel.OnSpinPressed();
        Assert.True(Child<Button>(wheel).interactable && Part(wheel, "closeButton").activeSelf);
        Assert.NotNull(Find<PopupNoConnection>());

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AdNetwork.RewardedVideoAvailable = true;
        // A watched video starts the spin, hides both controls and logs the ad cost.
        wheel.OnSpinPressed();
        Assert.False(Part(wheel, "closeButton").activeSelf || Part(wheel, "watchAdIcon").activeSelf);
        Assert.Contains(EngineHost.Log, line => line.StartsWith("[analytics] spin_wheel cost_string=reward_ad"));

        // Escape does not close the wheel; only the close call does, logging the cancel and
        // destroying it.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrames(1);
        Assert.True(wheel);
        wheel.OnClosePressed();
        EngineHost.RunFrames(1);
        Assert.True(Logged("[analytics] cancel_spin_wheel"));
        Assert.False(wheel);
    }

    [Fact]
    public void IconsShowTheRunningPrize()
    {
        Play();
        RewardIconContainer icons = Find<RewardIconContainer>();
        BoostIconDisplay badge = Find<BoostIconDisplay>();
        GameObject[] iconParts = icons.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
        GameObject[] badgeParts = badge.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
        // Toggling each object off and on makes it refresh from the saved prize; for every prize,
        // only the child whose index equals the prize's number is active, so a value past the last
        // child lights none.
        foreach (SpinTheWheelPopup.Prize prize in Enum.GetValues(typeof(SpinTheWheelPopup.Prize)))
        {
            RunPrize(prize, 0);
            icons.gameObject.SetActive(false);
            icons.gameObject.SetActive(true);
            badge.gameObject.SetActive(false);
            badge.gameObject.SetActive(true);
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == (int)prize), iconParts.Select(p => p.activeSelf));
            Assert.Equal(Enumerable.Range(0, 2).Select(i => i == (int)prize), badgeParts.Select(p => p.activeSelf));
        }
        // The fish-count-finished event hides the icon container.
        GameEvents.SendFinishedCountingFishEvent(10);
        Assert.False(icons.gameObject.activeSelf);
    }
}

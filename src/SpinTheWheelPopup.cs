/*
 * Runs the spin-the-wheel popup: Awake builds the wheel animations for each prize and decides
 * whether the ad icon and close button show, OnSpinPressed either spins at once or first plays a
 * rewarded ad, and SpinAction picks a weighted random prize, starts the wheel animation and the
 * looping tick sound, and records the day the wheel was used. When the animation ends,
 * OnSpinWheelStop reveals the reward, and OnCollectPressed saves the active prize and its start
 * time before closing. m_isSpinning is shared between SpinAction, the sound coroutine and the stop
 * callback, and m_currentPrize carries the chosen prize from the spin to the collect step.
 */
using Core.Utils;
using UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core.Audio;
using Core.Localisation;
using Core.Ads;
using System;
using Core.Analytics;
using FishServerObjects;

public class SpinTheWheelPopup : PopupBase
{
    public const string PREFAB_NAME = "Prefabs/PopUps/SpinTheWheelPopup";

    public enum Prize { X2_MULTIPLIER, X3_MULTIPLIER, MORE_SPECIAL_FISH, NUM_OF }

    private const string ANIM_0_TRIPLE_1 = "0-Triple-1";
    private const string ANIM_1_RAINBOW_1 = "1-Rainbow-1";
    private const string ANIM_2_DOUBLE_1 = "2-Double-1";
    private const string ANIM_3_RAINBOW_1 = "3-Rainbow-1";
    private const string ANIM_4_DOUBLE_1 = "4-Double-1";
    private const string ANIM_5_RAINBOW_1 = "5-Rainbow-1";
    private const string ANIM_6_DOUBLE_1 = "6-double-1";
    private const string ANIM_EMPTY = "Empty";
    private const string ANIM_0_TRIPLE_2 = "0-Triple-2";
    private const string ANIM_1_RAINBOW_2 = "1-Rainbow-2";
    private const string ANIM_2_DOUBLE_2 = "2-Double-2";
    private const string ANIM_3_RAINBOW_2 = "3-Rainbow-2";
    private const string ANIM_4_DOUBLE_2 = "4-Double-2";
    private const string ANIM_5_RAINBOW_2 = "5-Rainbow-2";
    private const string ANIM_6_DOUBLE_2 = "6-Double-2";
    
    [SerializeField]
    private UIAnimator m_wheelOfFortune;
    [SerializeField]
    private Button m_spinButton;
    [SerializeField]
    private GameObject m_reward;
    [SerializeField]
    private GameObject m_watchAdIcon;
    [SerializeField]
    private GameObject m_closeButton;
    [SerializeField]
    private Text m_description;
    [SerializeField]
    private GameObject[] m_popupRewards;
    [SerializeField]
    private GameObject m_spinButtonVisual;
    [SerializeField]
    private AnimationCurve m_animSFXTime;

    /// <summary>
    /// Indexed by (int)Prize, so Awake must add the arrays in enum order: doubles for
    /// X2_MULTIPLIER, the triple for X3_MULTIPLIER, rainbows for MORE_SPECIAL_FISH.
    /// </summary>
    private List<string[]> m_prizeAnims = new List<string[]>();
    /// <summary>
    /// Set by Config or OnSpinPressed and read only to tag the analytics event as "free" or
    /// "reward_ad".
    /// </summary>
    private bool m_wasFree;
    private Prize m_currentPrize;
    private bool m_isSpinning;

    protected override void Awake()
    {
        FishGameSettings fishSettings = FishGameSettingsManager.Instance.GetGameSettings();

        SaveDataManager.SetBool("spin_wheel_ftue", true);
        List<string> prize = new List<string>();

        prize.Add(ANIM_2_DOUBLE_1);
        prize.Add(ANIM_2_DOUBLE_2);
        prize.Add(ANIM_4_DOUBLE_1);
        prize.Add(ANIM_4_DOUBLE_2);
        prize.Add(ANIM_6_DOUBLE_1);
        prize.Add(ANIM_6_DOUBLE_2);
        m_prizeAnims.Add(prize.ToArray());
        prize.Clear();

        prize.Add(ANIM_0_TRIPLE_1);
        prize.Add(ANIM_0_TRIPLE_2);
        m_prizeAnims.Add(prize.ToArray());
        prize.Clear();

        prize.Add(ANIM_1_RAINBOW_1);
        prize.Add(ANIM_1_RAINBOW_2);
        prize.Add(ANIM_3_RAINBOW_1);
        prize.Add(ANIM_3_RAINBOW_2);
        prize.Add(ANIM_5_RAINBOW_1);
        prize.Add(ANIM_5_RAINBOW_2);
        m_prizeAnims.Add(prize.ToArray());

        m_reward.SetActive(false);
        // The ad icon and close button appear only when spins normally cost an ad and this one is
        // not free; a free spin gives the player no way out but spinning.
        m_watchAdIcon.SetActive(!IsSpinFree() && fishSettings.spinWheelSettings.alwaysRewardAdForSpin);
        m_closeButton.SetActive(!IsSpinFree() && fishSettings.spinWheelSettings.alwaysRewardAdForSpin);
    }

    /// <summary>
    /// A spin is free while the wheel tutorial has not been seen, or when ads are required but the
    /// first spin of each day is free and the stored UTC day-of-year differs from today's.
    /// </summary>
    private bool IsSpinFree()
    {
        bool isFTUE = !MonoSingleton<FTUEManager>.Instance.HasSeenSpinWheelFTUE();

        if (isFTUE)
        {
            return true;
        }

        FishGameSettings fishSettings = FishGameSettingsManager.Instance.GetGameSettings();

        if (fishSettings.spinWheelSettings.alwaysRewardAdForSpin && fishSettings.spinWheelSettings.firstSpinOfDayFree)
        {
            // DAY_LAST_USED is written by SpinAction, so after one spin today this comparison
            // matches and later spins cost an ad.
            int day = SaveDataManager.GetInt(BucketSpinWheel.DAY_LAST_USED);
            int dayToday = DateTime.UtcNow.DayOfYear;

            if (day != dayToday)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Lets the opener record whether this popup was reached without paying; OnSpinPressed
    /// overwrites the flag when it runs.
    /// </summary>
    public void Config(bool wasFree)
    {
        m_wasFree = wasFree;
    }

    public void OnSpinPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, 2);
        FishGameSettings fishSettings = FishGameSettingsManager.Instance.GetGameSettings();

        // Disabled straight away so a second press cannot start another ad or spin; every ad
        // failure branch below turns it back on and shows the close button so the player is not
        // stuck.
        m_spinButton.interactable = false;

        if (fishSettings.spinWheelSettings.alwaysRewardAdForSpin)
        {
            if (IsSpinFree())
            {
                m_wasFree = true;
                SpinAction();
            }
            else
            {
                m_wasFree = false;

                MonoSingleton<AdsManager>.Instance.ShowUserRequestedAd((result) =>
                {
                    switch (result)
                    {
                        case AdsManager.VideoResult.Finished:
                            SpinAction();
                            break;
                        case AdsManager.VideoResult.Failed:
                            m_spinButton.interactable = true;
                            m_closeButton.SetActive(true);
                            break;
                        case AdsManager.VideoResult.FailedNoInternet:
                            m_spinButton.interactable = true;
                            m_closeButton.SetActive(true);
                            ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
                            break;
                        default:
                            m_spinButton.interactable = true;
                            m_closeButton.SetActive(true);
                            break;
                    }
                }, "reward_spin_wheel");
            }
        }
        else
        {
            m_wasFree = true;
            SpinAction();
        }
    }

    /// <summary>
    /// Plays the spin tick, then waits for the interval the curve gives at the animation's current
    /// normalized time, so the spacing of ticks follows the curve as the wheel slows. The flag is
    /// checked only after each wait, so one last tick can still wait out its interval after the
    /// wheel stops.
    /// </summary>
    private System.Collections.IEnumerator SpinSFX()
    {
        while (m_isSpinning)
        {
            Animator anim = m_wheelOfFortune.GetAnimator();
            AnimatorStateInfo animationState = anim.GetCurrentAnimatorStateInfo(0);
            MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.PRIZE_WHEEL_SPIN, 2);

            yield return new WaitForSeconds(m_animSFXTime.Evaluate(animationState.normalizedTime));
        }
    }

    private void SpinAction()
    {
        m_closeButton.SetActive(false);
        m_spinButtonVisual.SetActive(false);
        Prize prize = GetRandomPrize();
        // Picks one of the landing animations for the prize at random; for example X3_MULTIPLIER
        // has only the two triple animations to choose from.
        string[] prizeAnims = m_prizeAnims[(int)prize];
        string anim = prizeAnims[UnityEngine.Random.Range(0, prizeAnims.Length)];

        for (int i = 0; i < m_popupRewards.Length; ++i)
        {
            // Shows only the reward panel whose index matches the prize.
            m_popupRewards[i].SetActive(i == (int)prize);    
        }

        m_currentPrize = prize;

        // The prize duration is read here, before the wheel stops, so the description already
        // holds its time text when the reward is revealed.
        long timeInMill = MonoSingleton<SpinWheelPrizeManager>.Instance.GetPrizeTime(m_currentPrize);

        m_description.text = MonoSingleton<SpinWheelPrizeManager>.Instance.GetTimeRemainingString(timeInMill);

        // Set before the coroutine starts, otherwise SpinSFX would exit without playing.
        m_isSpinning = true;
        m_wheelOfFortune.PlayAnimation(anim, OnSpinWheelStop);
        StartCoroutine(SpinSFX());
        m_watchAdIcon.SetActive(false);
        SaveDataManager.SetInt(BucketSpinWheel.DAY_LAST_USED, DateTime.UtcNow.DayOfYear);

        string cost = m_wasFree ? "free" : "reward_ad";
        string prizeString = prize.ToString().ToLower();
        var parms = new List<Dispatcher.Param>();
        parms.Add(new Dispatcher.Param("cost_string", cost));
        // Converts the prize duration from milliseconds to seconds for analytics.
        parms.Add(new Dispatcher.Param("time_left", timeInMill/1000));
        parms.Add(new Dispatcher.Param("prize", prizeString));
        Dispatcher.SendEvent("spin_wheel", parms.ToArray());
    }

    /// <summary>
    /// Completion callback of the wheel animation; clearing the flag ends the SpinSFX loop.
    /// </summary>
    private void OnSpinWheelStop()
    {
        m_isSpinning = false;

        m_reward.SetActive(true);
    }

    /// <summary>
    /// Uses the first-unlock prize table until a prize has been collected, then the regular table.
    /// Each weight is divided by the total, and a uniform random value has each share subtracted in
    /// turn until it falls inside one. Example with weights 2, 1, 1: total 4, rand 0.6 is not below
    /// 0.5, becomes 0.1, which is below 0.25, so X3_MULTIPLIER is returned. Both loops read the
    /// first NUM_OF entries of the table.
    /// </summary>
    private Prize GetRandomPrize()
    {
        FishGameSettings fishSettings = FishGameSettingsManager.Instance.GetGameSettings();
        List<float> probability = new List<float>();

        FishGameSettings.SpinWheelSettings.Prize[] prizes = fishSettings.spinWheelSettings.prizes;

        int prizeCount = SaveDataManager.GetInt(BucketSpinWheel.NUMBER_OF_PRIZES_USED);

        if (prizeCount == 0)
        {
            prizes = fishSettings.spinWheelSettings.prizesForFirstUnlock;
        }
        
        for (int i = 0; i < prizes.Length; ++i)
        {
            probability.Add(prizes[i].probability);
        }

        float totalProbability = 0f;
        for (int i = 0; i < (int)Prize.NUM_OF; ++i)
        {
            totalProbability += probability[i];
        }

        float rand = UnityEngine.Random.value;

        for (int i = 0; i < (int)Prize.NUM_OF; ++i)
        {
            if (rand < probability[i] / totalProbability)
            {
                return (Prize)i;
            }

            rand -= probability[i] / totalProbability;
        }

        return Prize.NUM_OF;
    }

    /// <summary>
    /// Raising the collected-prize count is what moves GetRandomPrize off the first-unlock table
    /// for later spins.
    /// </summary>
    public void OnCollectPressed()
    {
        int prizeCount = SaveDataManager.GetInt(BucketSpinWheel.NUMBER_OF_PRIZES_USED);
        prizeCount++;
        SaveDataManager.SetInt(BucketSpinWheel.NUMBER_OF_PRIZES_USED, prizeCount);

        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, 2);
        GameEvents.SendPrizeAwardedEvent();
        // The start time and active prize saved here are read back by SpinWheelButton through
        // ACTIVE_PRIZE and the prize manager's timers.
        SaveDataManager.SetLong(BucketSpinWheel.PRIZE_START_TIME, Date.GetEpochTimeMills());
        SaveDataManager.SetInt(BucketSpinWheel.ACTIVE_PRIZE, (int)m_currentPrize);

        Close();
    }

    /// <summary>
    /// Leaves without a prize; nothing is saved besides the cancel event.
    /// </summary>
    public void OnClosePressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, 2);
        Dispatcher.SendEvent("cancel_spin_wheel");
        Close();
    }

    protected override void OnBackPressed()
    {
        // BLANK: not accessible
    }

}

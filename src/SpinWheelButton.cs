/*
 * Drives the main-menu spin wheel button: every frame it reads the saved active prize and the
 * prize manager's timers to choose between showing a running prize with its countdown and offering
 * a spin that is free or costs a rewarded ad. It listens for prize-awarded and spin-press events,
 * subscribed in Awake and removed in OnDestroy, and refreshes on start and when the app resumes.
 * Pressing it opens SpinTheWheelPopup, directly when the free-spin wait is over or the tutorial is
 * unseen, otherwise after a finished ad.
 */
using Core.Ads;
using Core.Analytics;
using Core.Audio;
using Core.Localisation;
using Core.Utils;
using FishServerObjects;
using Evrario.Utils;
using System;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class SpinWheelButton : MonoBehaviour
{

    private const string ANIM_UNLIMITEDROTATERAYS = "UnlimitedRotateRays";
    private const string ANIM_WHEELSPINBUTTON_RAINBOW = "WheelSpinButton-Rainbow";
    private const string ANIM_WHEELSPINBUTTON_X3 = "WheelSpinButton-x3";
    private const string ANIM_WHEELSPINBUTTON_X2 = "WheelSpinButton-x2";
    private const string ANIM_WHEELSPINBUTTON_DEFAULT = "WheelSpinButton-Default";
    private const string ANIM_WHEELSPINBUTTON_SHINE = "WheelSpinButton-Shine";

    [SerializeField]
    private GameObject[] m_icons;
    [SerializeField]
    private Text m_freeSpin;
    [SerializeField]
    private GameObject m_adSpin;
    [SerializeField]
    private Text m_timeRemaining;
    [SerializeField]
    private Button m_button;
    [SerializeField]
    private GameObject m_adIcon;
    [SerializeField]
    private GameObject m_mainIcon;
    [SerializeField]
    private UIAnimator m_anim;

    private void Awake()
    {
        GameEvents.PrizeAwarded += GameEvents_PrizeAwarded;
        GameEvents.SpinWheelPress += GameEvents_SpinWheelPress;
    }

    private void GameEvents_SpinWheelPress()
    {
        OnFreeSpinPressed();
    }

    private void OnDestroy()
    {
        GameEvents.PrizeAwarded -= GameEvents_PrizeAwarded;
        GameEvents.SpinWheelPress -= GameEvents_SpinWheelPress;
    }

    private void GameEvents_PrizeAwarded()
    {
        UpdateButton();
    }

    private void Start()
    {
        UpdateButton();
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            UpdateButton();
        }
    }

    /// <summary>
    /// Clears ACTIVE_PRIZE back to NUM_OF once the prize timer has run out, so an expired prize
    /// stops showing its icon. Icon i is shown only when the active prize equals i, so NUM_OF shows
    /// none of them.
    /// </summary>
    private void UpdateButton()
    {
        int activePrize = SaveDataManager.GetInt(BucketSpinWheel.ACTIVE_PRIZE, (int)SpinTheWheelPopup.Prize.NUM_OF);
        long timeRemaining = MonoSingleton<SpinWheelPrizeManager>.Instance.GetTimeRemaining();

        if (timeRemaining <= 0)
        {
            SaveDataManager.SetInt(BucketSpinWheel.ACTIVE_PRIZE, (int)SpinTheWheelPopup.Prize.NUM_OF);
            activePrize = (int)SpinTheWheelPopup.Prize.NUM_OF;
        }

        SpinTheWheelPopup.Prize prize = MonoSingleton<SpinWheelPrizeManager>.Instance.GetCurrentPrize();
        
        for (int i = 0; i < m_icons.Length; ++i)
        {
            m_icons[i].SetActive(activePrize == i);
        }

        long timeTilNextFreeSpin = MonoSingleton<SpinWheelPrizeManager>.Instance.GetSpinTimeRemaining();
        // A spin counts as available when the wait for the next free spin is over or the tutorial
        // has not been seen yet.
        bool isTimeExpired = (timeTilNextFreeSpin <= 0) || !MonoSingleton<FTUEManager>.Instance.HasSeenSpinWheelFTUE();
        switch (prize)
        {
            case SpinTheWheelPopup.Prize.X2_MULTIPLIER:
            case SpinTheWheelPopup.Prize.X3_MULTIPLIER:
            case SpinTheWheelPopup.Prize.MORE_SPECIAL_FISH:
                // While a prize is running the button shows only the countdown, with no spin or ad
                // options.
                m_freeSpin.gameObject.SetActive(false);
                m_adSpin.SetActive(false);
                m_timeRemaining.gameObject.SetActive(true);
                m_adIcon.SetActive(false);
                m_mainIcon.SetActive(false);
                m_anim.PlayAnimation(ANIM_WHEELSPINBUTTON_DEFAULT, null);
                break;
            case SpinTheWheelPopup.Prize.NUM_OF:
                // No prize running: shows the free-spin label when a spin is available, otherwise
                // the ad option and ad icon; the countdown stays visible while the free-spin wait
                // is still running.
                m_freeSpin.gameObject.SetActive(isTimeExpired);
                m_adSpin.SetActive(!isTimeExpired);
                m_adIcon.SetActive(!isTimeExpired);
                m_timeRemaining.gameObject.SetActive(timeTilNextFreeSpin > 0);
                m_mainIcon.SetActive(true);
                m_anim.PlayAnimation(ANIM_WHEELSPINBUTTON_SHINE, null, 0f, true);
                break;
            default:
                break;
        }

        FishGameSettings fishSettings = FishGameSettingsManager.Instance.GetGameSettings();

        if (fishSettings.spinWheelSettings.alwaysRewardAdForSpin)
        {
            m_freeSpin.text = TextManager.Get("SpinWheelScreen.Spin");
        }
        else
        {
            m_freeSpin.text = TextManager.Get("SpinWheel.FreeSpinOption");
        }
    }

    /// <summary>
    /// Runs UpdateButton every frame, then fills the countdown with the prize time left and locks
    /// the button while a prize is running; once it expires the button unlocks and the text
    /// switches to the wait for the next free spin.
    /// </summary>
    private void Update()
    {
        UpdateButton();

        long timeRemaining = MonoSingleton<SpinWheelPrizeManager>.Instance.GetTimeRemaining();

        if (timeRemaining > 0)
        {
            m_timeRemaining.text = MonoSingleton<SpinWheelPrizeManager>.Instance.GetTimeRemainingString(timeRemaining);
            m_button.interactable = false;
        }
        else
        {
            SaveDataManager.SetInt(BucketSpinWheel.ACTIVE_PRIZE, (int)SpinTheWheelPopup.Prize.NUM_OF);

            m_button.interactable = true;
            SetTimeTilNextFreeSpin();
        }
    }

    /// <summary>
    /// Formats the wait before the next free spin; when it is zero or less the text is left
    /// unchanged. Up to one minute only seconds show, up to one hour minutes and seconds, beyond
    /// that hours too. Example: 90,000 ms is 1.5 minutes, so the text is 1 minute plus 30 seconds.
    /// </summary>
    private void SetTimeTilNextFreeSpin()
    {
        string timeLeft = string.Empty;
        long timeRemaining = MonoSingleton<SpinWheelPrizeManager>.Instance.GetSpinTimeRemaining();

        if (timeRemaining > 0)
        {
            TimeSpan timeSpan = TimeSpan.FromMilliseconds(timeRemaining);
            // The 60 cases catch exact boundaries where Seconds or Minutes would read 0: exactly
            // 60,000 ms gives seconds 60, which the first branch shows alone; exactly 3,600,000 ms
            // gives minutes 60 and an empty second part.
            int seconds = timeSpan.TotalSeconds == 60 ? 60 : timeSpan.Seconds;
            int minutes = timeSpan.TotalMinutes == 60 ? 60 : timeSpan.Minutes;
            int hours = (int)timeSpan.TotalHours;

            string secondString = seconds == 0 ? string.Empty:string.Format(TextManager.Get("SpinWheelButton.CountDown"), seconds);
            string minuteString = minutes == 0 ? string.Empty : string.Format(TextManager.Get("SpinWheelButton.CountDownm"), minutes);
            string hourString = string.Format(TextManager.Get("SpinWheelButton.CountDownh"), hours);

            if (timeSpan.TotalMinutes <= 1)
            {
                timeLeft = secondString;
            }
            else if (timeSpan.TotalHours <= 1)
            {
                timeLeft = minuteString + secondString;
            }
            else
            {
                timeLeft = hourString + minuteString + secondString;
            }

            m_timeRemaining.text = timeLeft;
        }
    }

    public void OnFreeSpinPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, 2);
        // The popup opens directly in the same cases UpdateButton treats as a spin being
        // available.
        bool canPlayFreeGame = MonoSingleton<SpinWheelPrizeManager>.Instance.GetSpinTimeRemaining() <= 0 || !MonoSingleton<FTUEManager>.Instance.HasSeenSpinWheelFTUE();
        SpinTheWheelPopup popUp = null;

        if (canPlayFreeGame)
        {
            popUp = PopupBase.ShowPopup<SpinTheWheelPopup>(SpinTheWheelPopup.PREFAB_NAME);
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
        else
        {
            MonoSingleton<AdsManager>.Instance.ShowUserRequestedAd((result) =>
            {
                switch (result)
                {
                    case AdsManager.VideoResult.Finished:
                        popUp = PopupBase.ShowPopup<SpinTheWheelPopup>(SpinTheWheelPopup.PREFAB_NAME);
                        break;
                    case AdsManager.VideoResult.Failed:
                        break;
                    case AdsManager.VideoResult.FailedNoInternet:
                        PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
                        break;
                }
            }, "reward_spin_wheel");
        }

        // Config is called only if a popup reference is held when this check runs; the Unity
        // object test is also false for a destroyed popup.
        if (popUp)
        {
            popUp.Config(canPlayFreeGame);
        }

    }
}

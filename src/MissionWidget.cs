/*
 * Shows one quest as a UI widget. The static factory loads the prefab from Resources, places it
 * under a parent and calls Init, which fills the description, progress and reward texts and picks
 * the intro or complete animation. A completed quest sends a completion analytic and a rewarded
 * event. The complete-done event fires once, either when the complete animation ends or when the
 * widget is disabled or destroyed while that animation is still current. The swap button shows a
 * rewarded ad and asks for a mission swap only when the ad finishes. DoOutroAnimation runs the
 * caller's callback and then destroys the widget.
 */
using System;
using System.Collections.Generic;
using Quests;
using Core.Utils;
using UI;
using Core.Ads;
using Core.Audio;
using Core.Analytics;
using Core.Events;
using UI.Popups;
using UnityEngine;
using UnityEngine.UI;

// The widget used by the in game and outgame mission display widgets
public class MissionWidget : BaseBehaviour
{
    private const string REWARD_FOR_SWAP_MISSION = "swap_mission";
    private const string MISSION_WIDGET_PREFAB = "Prefabs/Widgets/MissionWidget";
    private const string ANIM_INTRO = "Intro";
    private const string ANIM_OUTRO = "Outro";
    private const string ANIM_COMPLETE = "Complete";

    private Quest m_quest;

    private UIAnimator m_uiAnimator = null;

    [SerializeField] private Text m_descText = null;
    [SerializeField] private Text m_progressText = null;
    [SerializeField] private Text m_rewardText = null;
    [SerializeField] private Image m_fill = null;

    // ingame cant have percentage stuff showing properly
    [SerializeField] private bool m_clampValues = false;

    private bool m_completeFinished = false;


    #region Init Object

    /// <summary>
    /// Init runs right after Instantiate, so Awake and OnEnable have already run on the new object.
    /// When onlyShowCompleted is set and the quest is incomplete, the returned widget is already
    /// inactive.
    /// </summary>
    public static MissionWidget CreateMissionWidget(Quest quest, Transform parent, bool onlyShowCompleted)
    {
        // Create the mission
        GameObject obj = Resources.Load(MISSION_WIDGET_PREFAB) as GameObject;
        GameObject go = Instantiate(obj, parent);
        MissionWidget missionWidget = go.GetComponent<MissionWidget>();
        missionWidget.Init(quest, onlyShowCompleted);

        // Inform any other widgets
        UIEvents.SendMissionWidgetCreatedEvent();

        return missionWidget;
    }

    #endregion

    #region Unity
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // CheckCompleteAnim reads m_uiAnimator, which Init assigns, so it relies on Init having
        // run.
        this.CheckCompleteAnim();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        this.CheckCompleteAnim();
    }

    private void CheckCompleteAnim()
    {
        // OnDisable and OnDestroy can both reach this check during one teardown.
        // m_completeFinished keeps the complete-done event from being sent twice.
        if (m_uiAnimator.GetCurrentAnim() == ANIM_COMPLETE && !m_completeFinished)
        {
            CompleteFinished();
        }
    }


    #endregion

    #region Analytics
    private void SendMissionCompleteAnalytic()
    {
        string mission_id = m_quest != null ? m_quest.Id : "no quest";
        string mission_name = m_quest != null ? m_quest.Name : "no quest";
        // Only the first reward is reported. A quest with a null or empty reward list reports 0.
        int amount = (m_quest != null && m_quest.Rewards != null && m_quest.Rewards.Length > 0) ? m_quest.Rewards[0].Ammount : 0;

        List<Dispatcher.Param> analyticParams = new List<Dispatcher.Param>();
        analyticParams.Add(new Dispatcher.Param("mission_id", mission_id));
        analyticParams.Add(new Dispatcher.Param("name", mission_name));
        analyticParams.Add(new Dispatcher.Param("amount", amount));
        analyticParams.Add(new Dispatcher.Param("reward_type", "coin"));

        Dispatcher.SendEvent("mission_complete", analyticParams.ToArray());
    }
    #endregion

    #region Init
    /// <summary>
    /// The completed check comes before the onlyShowCompleted check, so a completed quest is always
    /// shown and rewarded even when only completed ones should appear.
    /// </summary>
    public void Init(Quests.Quest quest, bool onlyShowCompleted)
        {

        // Store quest
        m_quest = quest;

        // Init texts in the widget
        m_descText.text = m_quest.Name;

        // Grab animator
        m_uiAnimator = GetComponent<UIAnimator>();

        // Do logic for a completed quest
        if (m_quest.IsComplete)
        {
            // DO COMPLETE ANIM
            DoCompleteAnimation();

            // Get reward ammount
            int rewardAmount = m_quest.Rewards != null && m_quest.Rewards.Length > 0 ? m_quest.Rewards[0].Ammount : 0;

            // The analytic is sent before the rewarded event, so it still reads the quest's Id,
            // Name and Rewards.
            this.SendMissionCompleteAnalytic();
            MissionEvents.SendMissionRewardedEvent(rewardAmount);
        }
        else if (onlyShowCompleted == true)
        {
            // Returning here skips the texts, the IsNew flag and the reward text for the hidden
            // widget.
            gameObject.SetActive(false);
            return;
        }

        // Only do the intro animation on new quests
        if (m_quest.IsNew)
        {
            DoIntroAnimation();

            // Clearing IsNew means a later widget built for the same quest object skips the intro.
            m_quest.IsNew = false;
        }

        // Get the current subquest - very simple/basic quest system
        SubQuest subQuest = m_quest.GetSubQuest(0);
        // Only the first objective of this type on the first subquest drives the progress display.
        ObjectiveTargetValue objective = subQuest.GetFirstObjectiveOfType<ObjectiveTargetValue>();
        if (objective != null && objective.IsAccumulative == true)
        {
            if( m_progressText != null )
            {
                int value = objective.AccumulateValue;
                if (m_clampValues)
                {
                    // Example: with an accumulated value of 12 and a target of 10, the text reads
                    // "10/10" when clamped and "12/10" otherwise.
                    value = Mathf.Clamp(value, 0, objective.TargetValue);
                }

                // This is used for the info widget in the outgame
                m_progressText.text = value + "/" + objective.TargetValue;  
            }
            else
            {
                // This is used for the in ingame 
                m_descText.text += " (" + objective.AccumulateValue + "/" + objective.TargetValue + ")";
            }

            if( m_fill != null )
            {
                m_fill.gameObject.SetActive(true);
                // The fill uses the unclamped value. For example, 3 of 10 gives 0.3.
                m_fill.fillAmount = (float)objective.AccumulateValue / (float)objective.TargetValue;
            }
        }
        else
        {
            // If its not a accumulative objective we need to remove the progress text and the empty progress widget from the in game widget
            if (m_progressText != null)
            {
                // The progress text and fill are hidden only when a progress text exists. A widget
                // without one leaves its fill as it was.
                m_progressText.text = string.Empty;
                m_progressText.gameObject.SetActive(false);

                if (m_fill)
                {
                    m_fill.gameObject.SetActive(false);
                }
            }
        }

        // Get the rewards
        Reward[] rewards = quest.Rewards;
        if (rewards.Length > 0)
        {
            m_rewardText.text = rewards[0].Ammount.ToString();
        }
        else
        {
            m_rewardText.text = string.Empty;
        }

    }

    #endregion

    #region Input
    public void PressedSwapButton()
    {
        // Play audio here because theres no dedicated script that will play it for us
        MonoSingleton<AudioManager>.Instance.PlayOneShot("AUDIO_SFX_CONFIRM", 2, 1f);

        // Any network counts as connected. Whether an ad can actually load is checked separately
        // below.
        bool isConnected = !(Application.internetReachability == NetworkReachability.NotReachable);
        if( isConnected == true )
        {
            AdsManager adsMan = MonoSingleton<AdsManager>.Instance;
            if (adsMan.CanShowUserRequestedAd(REWARD_FOR_SWAP_MISSION) == true)
            {
                // The ad result comes back asynchronously through SwapMissionVideoCallback.
                adsMan.ShowUserRequestedAd( SwapMissionVideoCallback, REWARD_FOR_SWAP_MISSION );
            }
            else
            {
                PopupNoConnection popup = PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
                // The device is online but no ad is available, so the same popup is shown with a
                // no-ad message key.
                popup.Init("PopupNoConnection.NoAdToShow");
            }
        }
        else
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
    }

    private void SwapMissionVideoCallback(AdsManager.VideoResult result)
    {
        // Only a fully watched ad asks for a swap. Any other result leaves the current mission in
        // place.
        if (result == AdsManager.VideoResult.Finished)
        {
            // Swap missions
            MissionEvents.SendSwapMissionRequestEvent();
        }
    }

    #endregion

    #region Animations
    private void DoIntroAnimation()
    {
        m_uiAnimator.PlayAnimation(ANIM_INTRO);
    }

    public void DoOutroAnimation(System.Action callback = null)
    {
        // If the animator's object is inactive, nothing plays, the callback is never invoked and
        // the widget is not destroyed.
        if (m_uiAnimator.gameObject.activeInHierarchy)
        {
            // Play outro anim and call init for next quest
            m_uiAnimator.PlayAnimation(ANIM_OUTRO, delegate ()
            {
                // Method for doing extra stuff after outro is finished, used by outgame
                callback?.Invoke();

                // Do local stuff 
                OutroFinished();
            });
        }
    }

    private void DoCompleteAnimation()
    {
        // CompleteFinished is passed as the end callback, so the complete-done event normally
        // fires when this animation ends.
        m_uiAnimator.PlayAnimation(ANIM_COMPLETE, CompleteFinished);
    }

    #endregion

    #region Handling Anim Events
    private void CompleteFinished()
    {
        // The flag makes CompleteFinished idempotent, whether it is reached from the animation
        // callback or from CheckCompleteAnim.
        if (!m_completeFinished)
        {
            m_completeFinished = true;
            MissionEvents.SendMissionCompleteAnimationDoneEvent();
        }
    }
    private void OutroFinished()
    {
        // Destroying the object also runs OnDisable and OnDestroy, which recheck the complete
        // animation.
        Destroy(gameObject);
    }

    #endregion
}

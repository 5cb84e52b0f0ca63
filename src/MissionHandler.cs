using System.Collections.Generic;
using Quests;
using UnityEngine;
using Evrario;
using EvrarioObjects;
using Core.Utils;
using Core.Analytics;
using Core.Events;

/// <summary>
/// Owns one current quest and the widget that shows it. It rebuilds the widget under the override
/// parent, or under this object, whenever the mission changes.
/// </summary>
public class MissionHandler : BaseBehaviour
{
    private Quest m_currentQuest = null;                    // Holds current active quest
    private MissionWidget m_widget = null;                  // The ui widget
    [SerializeField] private bool m_waitForOutro = false;   // Used when the current quest isnt complete and we swap missions
    [SerializeField] private Transform m_overrideParentTransform = null;
    [SerializeField] private bool m_onlyShowCompleted = false;

    #region Unity

    /// <summary>
    /// The handlers are bound in Awake rather than OnEnable, so swap and reward events still reach
    /// a disabled handler. They are unbound in OnDestroy so the static events stop calling a
    /// destroyed object.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // Bind events
        MissionEvents.MissionCompleteAnimationDone += HandleCurrentMissionCompletedAnimationFinished;
        MissionEvents.RequestedSwapMission += HandleSwapMissions;
        MissionEvents.MissionRewarded += HandleMissionRewarded;

        QuestEvents.QuestSystemActivated += QuestSystemInitialized;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Unbind events
        MissionEvents.MissionCompleteAnimationDone -= HandleCurrentMissionCompletedAnimationFinished;
        MissionEvents.RequestedSwapMission -= HandleSwapMissions;
        MissionEvents.MissionRewarded -= HandleMissionRewarded;

        QuestEvents.QuestSystemActivated -= QuestSystemInitialized;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // If the quest system is not active yet, the widget is built later by
        // QuestSystemInitialized.
        if(QuestSystem.Instance.Active)
        {
            Init();
        }
    }

    /// <summary>
    /// The widget is destroyed on disable, so the next OnEnable builds a fresh one through Init.
    /// </summary>
    protected override void OnDisable()
    {
        if (m_widget != null)
        {
            Destroy(m_widget.gameObject);
            m_widget = null;
        }
    }
    #endregion

    #region Events

    private void QuestSystemInitialized()
    {
        Init();
    }

    #endregion

    #region Init

    /// <summary>
    /// When GetCurrentQuest finds no quest, no widget is created and m_widget stays null.
    /// </summary>
    private void Init()
    {
        if (QuestSystem.AreQuestsEnabled())
        {
            // Get the current quest
            GetCurrentQuest();

            // Instantiate a mission widget
            if (m_currentQuest != null)
            {
                Transform parent = m_overrideParentTransform != null ? m_overrideParentTransform : transform;
                m_widget = MissionWidget.CreateMissionWidget(m_currentQuest, parent, m_onlyShowCompleted);
            }         
        }
    }

    /// <summary>
    /// On first play this starts a quest and marks it new. Otherwise it picks the first active
    /// quest, and failing that the first completed one.
    /// </summary>
    private void GetCurrentQuest()
    {
        // Cache local
        QuestSystem qSystem = QuestSystem.Instance;

        // Do we have completed or active quests? This is the first time player has played
        Quest quest = null;
        if (qSystem.GetActiveQuestCount() <= 0 && qSystem.GetCompletedQuestCount() <= 0)
        {
            // Determine if we should auto randomize the missions
            if (this.ShouldQuestsBeRandom())
            {
                quest = qSystem.StartRandomQuest();
            }
            else
            {
                quest = qSystem.StartQuestByIndex(this.GetCurrentMissionIndex());
            }

            if( quest != null )
            {
                // IsNew makes the widget play its intro. The widget clears the flag itself.
                quest.IsNew = true;
            }
        }
        // Do we have any active quests
        else if (qSystem.GetActiveQuestCount() > 0)
        {
            quest = qSystem.GetActiveQuest(0);
        }
        // Grab completed quest
        else
        {
            quest = qSystem.GetCompletedQuest(0);
        }

        // Set quest
        m_currentQuest = quest;
    }

    #endregion


    #region Handling Events


    // When the player chooses to swap missions
    public void HandleSwapMissions()
    {
        this.SendSwapMissionAnalytic();
        SwapMission();
    }

    // When player has chosen to reward the mission
    private void HandleMissionRewarded(int reward)
    {
        // This runs when a widget shows a completed quest. The quest at the saved index is reset,
        // then the index moves on, so the next StartQuestByIndex starts the following quest.
        QuestSystem.Instance.ResetQuest(m_currentQuest, this.GetCurrentMissionIndex());
        m_currentQuest = null;

        IncreaseCurrentMissionIndex();
    }

    // When the auto outro of the current mission is done
    public void HandleCurrentMissionCompletedAnimationFinished()
    {
        SwapMission();
    }


    #endregion

    #region Mission Stuff

    private bool ShouldQuestsBeRandom()
    {
        GameSettings gameSettings = MonoSingleton<GameSettingsManager>.Instance.GetGameSettings();
        if( gameSettings != null )
        {
            if( gameSettings.questSettings != null )
            {
                if( gameSettings.questSettings.shouldQuestsBeRandom == true )
                {
                    return true;
                }
            }
        }
        return false;
    }


    private int GetCurrentMissionIndex()
    {
        return SaveDataManager.GetInt("current_quest_index", 0);
    }

    private int IncreaseCurrentMissionIndex()
    {
        int newIndex = this.GetCurrentMissionIndex();
        Debug.Log("IncreaseCurrentMissionIndex = " + newIndex + " " + gameObject.name);
        newIndex += 1;
        // The index wraps to the start of the queue. With 5 queued quests, index 4 becomes 0.
        if (newIndex >= QuestSystem.Instance.GetQueuedQuestListCount())
        {
            newIndex = 0;
        }
        SaveDataManager.SetInt("current_quest_index", newIndex);
        return newIndex;
    }

    private void SwapMission()
    {
        // Cache local
        QuestSystem qSystem = QuestSystem.Instance;

        // Determine if we should auto randomize the missions
        Quest newQuest = null;
        // The new quest is started before the current one is reset, so the current one is not
        // picked again.
        if( this.ShouldQuestsBeRandom() == true )
        {
            newQuest = qSystem.StartRandomQuest();
            qSystem.ResetQuest(m_currentQuest);
        }
        else
        {
            // The saved index is only advanced in HandleMissionRewarded.
            newQuest = qSystem.StartQuestByIndex(this.GetCurrentMissionIndex());
            qSystem.ResetQuest(m_currentQuest);
        }
        newQuest.IsNew = true;


        // Set new quest
        m_currentQuest = newQuest;
        
        // With no widget there is no outro. A disabled handler builds its widget in OnEnable.
        if (m_widget == null)
        {
            if (enabled && gameObject.activeInHierarchy)
            {
                Transform parent = m_overrideParentTransform != null ? m_overrideParentTransform : transform;
                m_widget = MissionWidget.CreateMissionWidget(newQuest, parent, m_onlyShowCompleted);
            }
        }
        // Wait for widget to finish outro and then set up new quest and do the appear tween
        else if (m_waitForOutro)
        {
            m_widget.DoOutroAnimation(delegate ()
            {
                Transform parent = m_overrideParentTransform != null ? m_overrideParentTransform : transform;
                m_widget = MissionWidget.CreateMissionWidget(newQuest, parent, m_onlyShowCompleted);
            });
        }
        else
        {
            m_widget.DoOutroAnimation();
            Transform parent = m_overrideParentTransform != null ? m_overrideParentTransform : transform;
            m_widget = MissionWidget.CreateMissionWidget(newQuest, parent, m_onlyShowCompleted);
        }
    }

    private void SendSwapMissionAnalytic()
    {
        // This is sent before SwapMission, so it reports the mission being replaced. A missing
        // quest reports "no quest" with amount 0.
        string mission_id = m_currentQuest != null ? m_currentQuest.Id : "no quest";
        int amount = (m_currentQuest != null && m_currentQuest.Rewards != null && m_currentQuest.Rewards.Length > 0) ? m_currentQuest.Rewards[0].Ammount : 0;

        List<Dispatcher.Param> analyticParams = new List<Dispatcher.Param>();
        analyticParams.Add(new Dispatcher.Param("mission_id", mission_id));
        analyticParams.Add(new Dispatcher.Param("amount", amount));

        Dispatcher.SendEvent("mission_swap", analyticParams.ToArray());
    }
    #endregion
}

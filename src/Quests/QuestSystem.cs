using System;
using System.Collections.Generic;
using System.Linq;
using Core.Utils;
using Evrario;
using EvrarioObjects;
using UnityEngine;

namespace Quests
{
	/// <summary>
	/// The quests of Resources/Quests: a queue of quests not started, in list order, and the started
	/// ones, active until their objectives are met and then completed. Which quests are started, and
	/// their progress, are saved. The system becomes active on its first frame.
	/// </summary>
	public class QuestSystem : MonoSingleton<QuestSystem>
	{
		private const string QUESTS_PATH = "Quests";
		private const string QUEST_STARTED = "quest_started_";
		private const string QUEST_PROGRESS = "quest_progress_";

		[Serializable]
		private class QuestList
		{
			public Quest[] Quests;
		}

		private readonly List<Quest> m_queue = new List<Quest>();
		private readonly List<Quest> m_started = new List<Quest>();

		public bool Active { get; private set; }

		public static bool AreQuestsEnabled()
		{
			GameSettings gameSettings = MonoSingleton<GameSettingsManager>.Instance.GetGameSettings();
			return gameSettings != null && gameSettings.questSettings != null && gameSettings.questSettings.enabled;
		}

		protected override void Init()
		{
			foreach (Quest quest in JsonUtility.FromJson<QuestList>(Resources.Load<TextAsset>(QUESTS_PATH).text).Quests)
			{
				for (int i = 0; i < quest.SubQuests.Length; i++)
				{
					for (int j = 0; j < quest.SubQuests[i].Objectives.Length; j++)
					{
						quest.SubQuests[i].Objectives[j].m_saveKey = QUEST_PROGRESS + quest.Id + "_" + i + "_" + j;
					}
				}
				(SaveDataManager.GetBool(QUEST_STARTED, quest.Id, false) ? m_started : m_queue).Add(quest);
			}
		}

		private void Start()
		{
			Active = true;
			QuestEvents.SendQuestSystemActivatedEvent();
		}

		public int GetActiveQuestCount()
		{
			return m_started.Count(quest => !quest.IsComplete);
		}

		public int GetCompletedQuestCount()
		{
			return m_started.Count(quest => quest.IsComplete);
		}

		public Quest GetActiveQuest(int index)
		{
			return m_started.Where(quest => !quest.IsComplete).ElementAt(index);
		}

		public Quest GetCompletedQuest(int index)
		{
			return m_started.Where(quest => quest.IsComplete).ElementAt(index);
		}

		public int GetQueuedQuestListCount()
		{
			return m_queue.Count;
		}

		public Quest StartRandomQuest()
		{
			return m_queue.Count == 0 ? null : StartQuest(m_queue[UnityEngine.Random.Range(0, m_queue.Count)]);
		}

		/// <summary>
		/// Starts the queued quest at the index, counted round the queue.
		/// </summary>
		public Quest StartQuestByIndex(int index)
		{
			return m_queue.Count == 0 ? null : StartQuest(m_queue[index % m_queue.Count]);
		}

		private Quest StartQuest(Quest quest)
		{
			m_queue.Remove(quest);
			m_started.Add(quest);
			SaveDataManager.SetBool(QUEST_STARTED, quest.Id, true);
			return quest;
		}

		public void ResetQuest(Quest quest)
		{
			ResetQuest(quest, m_queue.Count);
		}

		/// <summary>
		/// A started quest loses its progress and goes back into the queue at the index.
		/// </summary>
		public void ResetQuest(Quest quest, int index)
		{
			if (quest == null || !m_started.Remove(quest))
			{
				return;
			}
			foreach (SubQuest subQuest in quest.SubQuests)
			{
				foreach (ObjectiveTargetValue objective in subQuest.Objectives)
				{
					SaveDataManager.SetInt(objective.m_saveKey, 0);
				}
			}
			SaveDataManager.SetBool(QUEST_STARTED, quest.Id, false);
			m_queue.Insert(Math.Min(index, m_queue.Count), quest);
		}
	}
}

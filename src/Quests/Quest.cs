using System;
using Core.Utils;

namespace Quests
{
	/// <summary>
	/// A quest from the quest list, made of sub-quests whose objectives must all be met.
	/// </summary>
	[Serializable]
	public class Quest
	{
		public string Id;
		public string Name;
		public SubQuest[] SubQuests;
		public Reward[] Rewards;

		/// <summary>
		/// Set when the quest has just started, until a widget has played its intro.
		/// </summary>
		public bool IsNew { get; set; }

		public bool IsComplete
		{
			get { return Array.TrueForAll(SubQuests, subQuest => Array.TrueForAll(subQuest.Objectives, objective => objective.IsComplete)); }
		}

		public SubQuest GetSubQuest(int index)
		{
			return SubQuests[index];
		}
	}

	[Serializable]
	public class SubQuest
	{
		public ObjectiveTargetValue[] Objectives;

		public T GetFirstObjectiveOfType<T>() where T : class
		{
			foreach (object objective in Objectives)
			{
				if (objective is T)
				{
					return (T)objective;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Met once the value reaches the target. The value is the progress that play has saved.
	/// </summary>
	[Serializable]
	public class ObjectiveTargetValue
	{
		public bool IsAccumulative;
		public int TargetValue;

		internal string m_saveKey;

		public int AccumulateValue
		{
			get { return SaveDataManager.GetInt(m_saveKey, 0); }
		}

		public bool IsComplete
		{
			get { return AccumulateValue >= TargetValue; }
		}
	}

	[Serializable]
	public class Reward
	{
		public int Ammount;
	}
}

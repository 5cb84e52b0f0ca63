/*
 * QuestSystem raises this from Start; without subscribers nothing happens.
 */
using System;

namespace Quests
{
	public static class QuestEvents
	{
		public static event Action QuestSystemActivated;

		public static void SendQuestSystemActivatedEvent()
		{
			QuestSystemActivated?.Invoke();
		}
	}
}

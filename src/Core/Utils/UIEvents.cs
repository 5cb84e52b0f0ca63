/*
 * Static UI events; each Send method raises its event and does nothing without subscribers.
 */
using System;

namespace Core.Utils
{
	public static class UIEvents
	{
		public static event Action SubscriptionClosed;
		public static event Action MissionWidgetCreated;

		public static void SendSubscriptionClosedEvent()
		{
			SubscriptionClosed?.Invoke();
		}

		public static void SendMissionWidgetCreatedEvent()
		{
			MissionWidgetCreated?.Invoke();
		}
	}
}

/*
 * Static mission events; each Send method raises its event, and the null-conditional invoke makes
 * it do nothing when no handler is subscribed.
 */
using System;

namespace Core.Events
{
	public static class MissionEvents
	{
		public static event Action MissionCompleteAnimationDone;
		public static event Action RequestedSwapMission;
		public static event Action<int> MissionRewarded;

		public static void SendMissionCompleteAnimationDoneEvent()
		{
			MissionCompleteAnimationDone?.Invoke();
		}

		public static void SendSwapMissionRequestEvent()
		{
			RequestedSwapMission?.Invoke();
		}

		/// <summary>
		/// The reward number goes unchanged to each MissionRewarded handler.
		/// </summary>
		public static void SendMissionRewardedEvent(int reward)
		{
			MissionRewarded?.Invoke(reward);
		}
	}
}

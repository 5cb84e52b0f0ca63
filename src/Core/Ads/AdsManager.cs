using System;
using Core.Utils;
using UnityEngine;

namespace Core.Ads
{
	/// <summary>
	/// Rewarded videos that the player asks for, from the ad network. Offline it answers
	/// FailedNoInternet without asking the network.
	/// </summary>
	public class AdsManager : MonoSingleton<AdsManager>
	{
		public enum VideoResult { Finished, Failed, FailedNoInternet }

		public bool CanShowUserRequestedAd(string placement)
		{
			return Application.internetReachability != NetworkReachability.NotReachable && AdNetwork.HasRewardedVideo(placement);
		}

		public void ShowUserRequestedAd(Action<VideoResult> onDone, string placement)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				onDone(VideoResult.FailedNoInternet);
			}
			else if (!AdNetwork.HasRewardedVideo(placement))
			{
				onDone(VideoResult.Failed);
			}
			else
			{
				AdNetwork.ShowRewardedVideo(placement, () => onDone(VideoResult.Finished));
			}
		}
	}
}

// Stand-in for the ad network's SDK. No ad can be fetched here: it has a rewarded video or none, as
// the host sets, and a video it shows is watched to the end.
using System;
using UnityEngine;

public static class AdNetwork
{
    public static bool RewardedVideoAvailable = true;

    public static bool HasRewardedVideo(string placement)
    {
        return RewardedVideoAvailable;
    }

    public static void ShowRewardedVideo(string placement, Action onWatched)
    {
        Debug.Log("[ads] rewarded video " + placement);
        onWatched();
    }
}

/*
 * Registers six analytics counter keys plus a timestamps key with this bucket, so a shared
 * key-to-bucket dictionary routes each key to this instance; GetAllowsCloudSave returns false for
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BucketAnalyticsUAEvents : BucketBase {
    private const string BUCKET_KEY = "ANALYTICS_UA_EVENTS_PROMOTION";
    public const string ANALYTICS_UA_EVENTS_TIMESTAMPS = "analytics_UA_events_timeStamps";

    public BucketAnalyticsUAEvents() {}

    public override string GetBucketKey() {
        return BUCKET_KEY;
    }

    public override bool GetAllowsCloudSave() {
        return false;
    }

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict) {
        base.AddKeys(keyBucketDict);
        // Dictionary.Add throws on a duplicate key, so each name here must be unique across every
        // bucket added to the same dictionary.
        keyBucketDict.Add(ANALYTICS_UA_EVENTS_TIMESTAMPS, this);

        keyBucketDict.Add("_Y_SessionsIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_TimeSpentIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_AdsWatchedIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_InterAdsWatchedIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_RewardAdsWatchedIn_X_Milliseconds", this);
        keyBucketDict.Add("_Y_AdsClickedIn_X_Milliseconds", this);
    }
}

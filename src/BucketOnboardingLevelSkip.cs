/*
 * Routes the difficulty-adjusted level offset and current-level fail count keys to this bucket;
 * GetAllowsCloudSave is not overridden, so BucketBase supplies that flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class BucketOnboardingLevelSkip : BucketBase {

    private const string BUCKET_KEY = "BUCKET_ONBOARDING_LEVEL_SKIP";
    public const string DIFFICULTY_ADJUSTED_LEVEL_OFFSET = "DIFFICULTY_ADJUSTED_LEVEL_OFFSET";
    public const string CURRENT_LEVEL_FAILS = "CURRENT_LEVEL_FAILS";

    public BucketOnboardingLevelSkip() { }

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict) {
        // Add throws if either key below is already registered.
        base.AddKeys(keyBucketDict);
        keyBucketDict.Add(DIFFICULTY_ADJUSTED_LEVEL_OFFSET, this);
        keyBucketDict.Add(CURRENT_LEVEL_FAILS, this);
    }

    public override string GetBucketKey() { return BUCKET_KEY; }

}

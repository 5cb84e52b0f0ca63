/*
 * Maps the cross-promotion interstitial, banner and promotion-rotation keys to this bucket through
 * AddKeys, under the bucket key below, and GetAllowsCloudSave returns false for it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BucketCrossPromotion : BucketBase {

    private const string BUCKET_KEY = "BUCKET_CROSS_PROMOTION";
    public const string CROSSPROMO_BOOT_COUNTER = "interstitial_boot_counter";
    public const string CROSSPROMO_BOOT_FIRST = "interstitial_boot_first";
    public const string INTERSTITITAL_SHOWN_TIMESTAMP = "interstitial_shown_timestamp";
    public const string INTERSTITITAL_SHOWN_THIS_SESSION = "interstitial_shown_this_session";
    public const string CROSSPROMO_ADD_COUNTER = "banner_counter";
    public const string CROSSPROMO_ADD_FIRST = "banner_first";

    public const string PROMOTION_HASH = "CrossPromotionLocHash"; // make sure we are still in the same list
    public const string PROMOTION_INDEX = "CrossPromotionLocIndex"; // which one of the promos we are offering, works like an auto incremental
    public const string PROMOTION_DAY = "CrossPromotionLocDay"; // to reset the index daily

    public BucketCrossPromotion() { }

    public override string GetBucketKey() { return BUCKET_KEY; }

    public override bool GetAllowsCloudSave() { return false; }

    /// <summary>
    /// The base registration runs first, then all nine public keys are added; a key already
    /// registered by the base or by another bucket makes Dictionary.Add throw, so a new constant
    /// above must be added here exactly once.
    /// </summary>
    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict) {
        base.AddKeys(keyBucketDict);
        keyBucketDict.Add(CROSSPROMO_BOOT_COUNTER, this);
        keyBucketDict.Add(CROSSPROMO_BOOT_FIRST, this);
        keyBucketDict.Add(INTERSTITITAL_SHOWN_TIMESTAMP, this);
        keyBucketDict.Add(INTERSTITITAL_SHOWN_THIS_SESSION, this);
        keyBucketDict.Add(CROSSPROMO_ADD_FIRST, this);
        keyBucketDict.Add(CROSSPROMO_ADD_COUNTER, this);
        keyBucketDict.Add(PROMOTION_HASH, this);
        keyBucketDict.Add(PROMOTION_INDEX, this);
        keyBucketDict.Add(PROMOTION_DAY, this);
    }
}

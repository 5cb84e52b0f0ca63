/*
 * Registers four subscription-prompt keys with this bucket and, with no GetAllowsCloudSave
 * override, leaves the cloud-save flag to BucketBase.
 */
using System.Collections.Generic;
using UnityEngine;

public class BucketSubscriptions : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_SUBSCRIPTIONS";

    public BucketSubscriptions() { }

    public override string GetBucketKey() { return BUCKET_KEY; }

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        base.AddKeys(keyBucketDict);
        keyBucketDict.Add(SHOWN_ON_BOOT, this);
        keyBucketDict.Add(TIMES_SHOWN_AUTO, this);
        keyBucketDict.Add(FULL_SCREEN_X_BOOTS_MET, this);
        keyBucketDict.Add(FULL_SCREEN_LAST_SHOWN_TIME, this);
    }


    public const string SHOWN_ON_BOOT = "shown_on_boot";
    /// <summary>
    /// These three are static fields rather than constants, so AddKeys reads whatever value they
    /// hold when it runs, not one fixed at compile time.
    /// </summary>
    public static string TIMES_SHOWN_AUTO = "times_shown_auto";
    public static string FULL_SCREEN_X_BOOTS_MET = "FULL_SCREEN_X_BOOTS_MET";
    public static string FULL_SCREEN_LAST_SHOWN_TIME = "FULL_SCREEN_LAST_SHOWN_TIME";
}

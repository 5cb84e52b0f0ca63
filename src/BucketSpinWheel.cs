/*
 * Declares the spin wheel's save bucket, with its bucket key and the four data keys it owns, and
 * registers each of those keys in a shared key-to-bucket lookup.
 */
using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

//-----The data bucket for the Spinwheel------//
public class BucketSpinWheel : BucketBase
{
    private const string BUCKET_KEY = "Spinwheel";

    public static string DAY_LAST_USED = "day_last_used";
    public static string PRIZE_START_TIME = "prize_start_time";
    public static string ACTIVE_PRIZE = "active_prize";
    public static string NUMBER_OF_PRIZES_USED = "number_of_prizes_used";

    public BucketSpinWheel()
    {
    }

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        // Base keys go in first; Dictionary.Add throws if another bucket has already registered
        // any of these keys.
        base.AddKeys(keyBucketDict);

        keyBucketDict.Add(DAY_LAST_USED, this);
        keyBucketDict.Add(PRIZE_START_TIME, this);
        keyBucketDict.Add(ACTIVE_PRIZE, this);
        keyBucketDict.Add(NUMBER_OF_PRIZES_USED, this);
    }
}

using System.Collections.Generic;

public class BucketGoFishSubscription : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_GO_FISH_SUBSCRIPTION";

    /// <summary>
    /// Casts made since the subscription popup last showed by itself.
    /// </summary>
    public const string TOTAL_CASTS_SINCE_LAST_SHOWN_AUTO = "total_casts_since_last_shown_auto";

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        base.AddKeys(keyBucketDict);
        keyBucketDict.Add(TOTAL_CASTS_SINCE_LAST_SHOWN_AUTO, this);
    }
}

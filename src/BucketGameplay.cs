using System.Collections.Generic;

public class BucketGameplay : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_GAMEPLAY";

    /// <summary>
    /// The new-fish flag; saved per world with the world's client ID as sub-key.
    /// </summary>
    public const string FISH_NEW = "fish_new";

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        base.AddKeys(keyBucketDict);
        keyBucketDict.Add(FISH_NEW, this);
    }
}

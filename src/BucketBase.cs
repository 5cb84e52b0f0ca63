using System.Collections.Generic;

/// <summary>
/// A group of save keys. AddKeys registers each key with its bucket; Dictionary.Add throws when a key
/// is registered twice.
/// </summary>
public abstract class BucketBase
{
    public abstract string GetBucketKey();

    public virtual bool GetAllowsCloudSave()
    {
        return true;
    }

    public virtual void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
    }
}

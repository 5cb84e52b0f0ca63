/*
 * Sets up the game's save data by adding the gameplay and spin wheel buckets after the base
 * buckets, and moves an old new-fish flag while processing upgrade data.
 */
using UnityEngine;
using Evrario.Utils;

public class FishSaveManager : EvrarioSaveDataManager
{
    public static FishSaveManager Instance
    {
        get
        {
            return Core.Utils.SaveDataManager.GetTypedInstance<FishSaveManager>();
        }
    }

    protected override void CreateBuckets()
    {
        base.CreateBuckets();
        AddBucket(new BucketGameplay(), false);
        AddBucket(new BucketSpinWheel(), false);
    }

    protected override void ProcessUpgradeData()
    {
        if (Core.Utils.SaveDataManager.GetBool(BucketGameplay.FISH_NEW, false))
        {
            Core.Utils.SaveDataManager.SetBool(BucketGameplay.FISH_NEW, false);
            // The global flag is cleared first, then set again only for the "sunny_bay" entry.
            Core.Utils.SaveDataManager.SetBool(BucketGameplay.FISH_NEW, "sunny_bay", true);
        }

    }
}

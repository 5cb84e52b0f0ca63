using Core.Utils;

namespace Evrario.Utils
{
	/// <summary>
	/// The framework's save manager: it registers the framework's own buckets.
	/// </summary>
	public class EvrarioSaveDataManager : SaveDataManager
	{
		protected override void CreateBuckets()
		{
			base.CreateBuckets();
			AddBucket(new BucketSubscriptions(), true);
			AddBucket(new BucketCrossPromotion(), true);
			AddBucket(new BucketAnalyticsUAEvents(), true);
			AddBucket(new BucketOnboardingLevelSkip(), true);
		}
	}
}

/*
 * Pairs an ad placement name with a reward name and amount, all set once by the constructor and
 * read back through getters.
 */
using UnityEngine;

namespace Core.Ads
{
	public class AdPlacement
	{
		private string rewardName;
		private int rewardAmount = 0;
    
		private string placementName;

		public AdPlacement(string placementName, string rewardName, int rewardAmount)
		{
			this.placementName = placementName;
			this.rewardName = rewardName;
			this.rewardAmount = rewardAmount;
		}
    
		public string getRewardName()
		{
			return rewardName;
		}

		public int getRewardAmount()
		{
			return rewardAmount;
		}

		public string getPlacementName()
		{
			return placementName;
		}

		/// <summary>
		/// Placement "p", reward "coins" and amount 5 give "p : coins : 5".
		/// </summary>
		public override string ToString()
		{
			return placementName + " : " + rewardName + " : " + rewardAmount;
		}
	}
}

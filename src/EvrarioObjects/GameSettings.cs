using System;

namespace EvrarioObjects
{
	/// <summary>
	/// The settings the game's server sends; here they ship as Resources/GameSettings.json.
	/// </summary>
	[Serializable]
	public class GameSettings
	{
		public Links links;
		public QuestSettings questSettings;
		public SubscriptionSettings subscriptionSettings;

		[Serializable]
		public class Links
		{
			public string publishWithEllavioLink;
		}

		[Serializable]
		public class QuestSettings
		{
			public bool enabled;
			public bool shouldQuestsBeRandom;
		}

		[Serializable]
		public class SubscriptionSettings
		{
			public bool enabled;

			/// <summary>
			/// The subscription button shows from this day after install on; the install day is 0.
			/// </summary>
			public int showSubscriptionButtonAfterXDays;
		}
	}
}

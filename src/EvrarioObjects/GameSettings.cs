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
	}
}

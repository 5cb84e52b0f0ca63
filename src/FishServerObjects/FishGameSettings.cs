using System;
using System.Collections.Generic;
using EvrarioObjects;

namespace FishServerObjects
{
	/// <summary>
	/// The game's own blocks of the settings.
	/// </summary>
	[Serializable]
	public class FishGameSettings : GameSettings
	{
		public CharacterSettings characterSettings;

		[Serializable]
		public class CharacterSettings
		{
			public bool enabled;
			public List<CharacterSaveDistance> characterSaveDistances;

			/// <summary>
			/// The depth at which the character with this client ID is saved; 0 never.
			/// </summary>
			[Serializable]
			public class CharacterSaveDistance
			{
				public float distance;
				public string clientID;
			}
		}
	}
}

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
		public SpinWheelSettings spinWheelSettings;
		public FishSubscriptionSettings fishSubscriptionSettings;

		/// <summary>
		/// When the subscription popup shows by itself, counted in casts.
		/// </summary>
		[Serializable]
		public class FishSubscriptionSettings
		{
			public int totalTimesToShow;
			public int castsUntilFirstShow;
			public int castsForRepeatShow;
		}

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

		[Serializable]
		public class SpinWheelSettings
		{
			public bool enabled;
			public bool alwaysRewardAdForSpin;
			public bool firstSpinOfDayFree;

			/// <summary>
			/// Both tables hold one entry per SpinTheWheelPopup.Prize, in its order.
			/// </summary>
			public Prize[] prizes;
			public Prize[] prizesForFirstUnlock;

			[Serializable]
			public class Prize
			{
				/// <summary>
				/// The weight of the prize against the others of its table.
				/// </summary>
				public int probability;

				/// <summary>
				/// How long the prize runs, in seconds; read from the prizes table.
				/// </summary>
				public int duration;
			}
		}
	}
}

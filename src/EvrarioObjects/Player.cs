using System;

namespace EvrarioObjects
{
	/// <summary>
	/// The player's profile.
	/// </summary>
	[Serializable]
	public class Player
	{
		public Acquisition acquisition;

		/// <summary>
		/// Where the player came from, as the attribution SDK reports it.
		/// </summary>
		[Serializable]
		public class Acquisition
		{
			public string status;
			public string campaign;
			public string source;
		}
	}
}

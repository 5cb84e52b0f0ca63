using System;
using EvrarioObjects;

namespace FishServerObjects
{
	/// <summary>
	/// The game's own blocks of the settings.
	/// </summary>
	[Serializable]
	public class FishGameSettings : GameSettings
	{
	}
}

/*
 * Asset that holds a time value and a success percentage for each reel level.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "ReelData")]
public class ReelData : ScriptableObject
{
	[Serializable]
	public struct Level
	{
		public float Time;

		public float SucessPercentage;
	}

	public Level[] ReelLevels;
}

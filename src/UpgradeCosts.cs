/*
 * Asset that holds an integer cost for each upgrade level.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "UpgradeCost")]
public class UpgradeCosts : ScriptableObject
{
	public int[] CostLevels;
}

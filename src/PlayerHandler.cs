/*
 * Keeps one Player in memory, read once from saved JSON on Init or made new when none was saved,
 * and writes the whole profile back whenever acquisition data arrives.
 */
using Core.Utils;
using EvrarioObjects;
using UnityEngine;

/// <summary>
/// Keeps the player's profile in the saved data.
/// </summary>
public class PlayerHandler : MonoSingleton<PlayerHandler>
{
    private const string PLAYER_PROFILE = "player_profile";

    private Player m_player;

    protected override void Init()
    {
        string profile = SaveDataManager.GetString(PLAYER_PROFILE, null);
        m_player = profile == null ? new Player() : JsonUtility.FromJson<Player>(profile);
    }

    public void HandleConversionData(Player.Acquisition acquisition)
    {
        // Needs Init to have run first, since the field is null before it.
        m_player.acquisition = acquisition;
        SaveDataManager.SetString(PLAYER_PROFILE, JsonUtility.ToJson(m_player));
    }
}

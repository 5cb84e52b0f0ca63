using Evrario;
using EvrarioObjects;
using FishServerObjects;
using UnityEngine;

/// <summary>
/// The game's settings manager: it reads the settings as FishGameSettings, so that it and
/// GameSettingsManager serve the one settings object.
/// </summary>
public class FishGameSettingsManager : GameSettingsManager
{
    public static new FishGameSettingsManager Instance
    {
        get { return (FishGameSettingsManager)GameSettingsManager.Instance; }
    }

    protected override GameSettings ReadSettings(string json)
    {
        return JsonUtility.FromJson<FishGameSettings>(json);
    }

    public new FishGameSettings GetGameSettings()
    {
        return (FishGameSettings)base.GetGameSettings();
    }
}

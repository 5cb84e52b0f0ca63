/*
 * Shows or hides the serialized spin wheel objects from the server game settings and the wheel
 * tutorial state, re-checking every time the settings update event fires. ForceShow and ForceHide
 * override the state directly until the next settings update resets it.
 */
using Evrario.Utils;
using UnityEngine;

public class SpinWheelEnabler : MonoBehaviour 
{
    [SerializeField]
    private GameObject[] m_gameObjects;

    private void Awake()
    {
        EvrarioEvents.GameSettingsUpdated += GameSettingsReceived;
        // Hidden while settings are missing. They may already be loaded before this object wakes,
        // so they are checked once now.
        ForceHide();
        GameSettingsReceived();
    }

    private void OnDestroy()
    {
        EvrarioEvents.GameSettingsUpdated -= GameSettingsReceived;
    }

    private void GameSettingsReceived()
    {
        bool isEnabled = IsEnabled();

        foreach (GameObject gameObject in m_gameObjects)
        {
            gameObject.SetActive(isEnabled);
        }
    }

    public void ForceShow()
    {
        foreach (GameObject gameObject in m_gameObjects)
        {
            gameObject.SetActive(true);
        }
    }

    public void ForceHide()
    {
        foreach (GameObject gameObject in m_gameObjects)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// True only when settings and their spin wheel section exist with the wheel enabled, and
    /// either the wheel tutorial has been seen or that tutorial is turned off; missing settings
    /// keep everything hidden.
    /// </summary>
    private bool IsEnabled()
    {
        bool isEnabled = false;
        FishServerObjects.FishGameSettings settings = FishGameSettingsManager.Instance.GetGameSettings();

        bool seenFTUE = Core.Utils.MonoSingleton<FTUEManager>.Instance.HasSeenSpinWheelFTUE();
        bool isFTUEEnabled = Core.Utils.MonoSingleton<FTUEManager>.Instance.IsSpinWheelFTUEEnabled();

        if (settings != null && settings.spinWheelSettings != null && settings.spinWheelSettings.enabled)
        {
            if (seenFTUE)
            {
                isEnabled = true;
            }

            // If we have disabled FTUE then set spin still as available
            if (!isFTUEEnabled)
            {
                isEnabled = true;
            }
        }

        return isEnabled;
    }
}

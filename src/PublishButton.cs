/*
 * Hides its own GameObject at start when game settings give no publish link. Otherwise pressing it
 * sends an analytics event and opens the link read in Start.
 */
using Core.Utils;
using Evrario;
using UnityEngine;

public class PublishButton : MonoBehaviour
{
    private string m_url;

    private void Start()
    {
        m_url = GetURL();

        if (string.IsNullOrEmpty(m_url))
        {
            gameObject.SetActive(false);
        }
    }

    private string GetURL()
    {
        EvrarioObjects.GameSettings gameSettings = MonoSingleton<GameSettingsManager>.Instance.GetGameSettings();
        return gameSettings.links.publishWithEllavioLink;
    }

    public void OnPublishPressed()
    {
        Core.Analytics.Dispatcher.SendEvent("world_unlocked");
        
        Application.OpenURL(m_url);
    }
}

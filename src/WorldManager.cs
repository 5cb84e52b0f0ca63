using Core.Utils;
using UnityEngine;

public class WorldManager : MonoSingleton<WorldManager>
{
    /// <summary>
    /// "sunny_bay" is the first world.
    /// </summary>
    [SerializeField] private string m_currentWorldClientID = "sunny_bay";

    public string GetCurrentWorldClientID()
    {
        return m_currentWorldClientID;
    }
}

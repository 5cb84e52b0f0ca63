using UnityEngine;

/// <summary>
/// A fisherman the player can play as.
/// </summary>
[CreateAssetMenu(menuName = "Character")]
public class Character : ScriptableObject
{
    public string m_clientID;
    public Sprite m_sprite;
    public Sprite m_displayImage;

    /// <summary>
    /// A TextManager key.
    /// </summary>
    public string fishermanName;
}

/*
 * Shows a popup with a newly obtained character's image and localised name. Config must run first,
 * since claiming saves the stored character and depth, tries the character FTUE, then closes.
 */
using Core.Audio;
using Core.Localisation;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class PopUpNewCharacter : PopupBase
{
    public const string PREFAB_NAME = "Prefabs/Popups/PopUpNewCharacter";

    [SerializeField] private Image m_displayImage = default;
    [SerializeField] private Text m_fishermanName = default;

    private Character m_data = default;
    private float m_depth = default;

    /// <summary>
    /// The empty override never calls base.Awake, so PopupBase's Awake logic is skipped.
    /// </summary>
    protected override void Awake()
    {
    }

    public void Config(Character data, float depth)
    {
        m_depth = depth;
        m_data = data;

        m_displayImage.sprite = data.m_displayImage;
        m_fishermanName.text = TextManager.Get(data.fishermanName);

        // Sizing must follow the sprite assignment, because it takes the pixel size of the current
        // sprite.
        m_displayImage.SetNativeSize();
    }

    public void OnClaimPressed()
    {
        AudioManager.Instance.PlayOneShot(AudioClips.CLICK_IN, 2, 1f);
        bool unlockFTUE = FTUEManager.Instance.HasSeenCharacterFTUE();
        //Check whether the character unlock FTUE is enabled. If it's not enabled, set the unlockFTUE to true so that the FTUE is not shown.
        if (!FTUEManager.Instance.IsCharacterFTUEEnabled())
        {
            unlockFTUE = true;
        }
        // Passes true when the FTUE was already seen or is disabled.
        CharacterManager.Instance.CharacterSaved(m_data, m_depth, unlockFTUE);
        FTUEManager.Instance.TryShowCharacterFTUE(m_data, m_depth);
        Close();
    }
}

/*
 * Shows the swap-character button only when characters are enabled and more than one is unlocked.
 * When pressed, it plays a click sound and sends a swap event. Visibility is recomputed on Start,
 * on later enables, when game settings update and when a VIP character is swapped.
 */
using Core.Audio;
using Core.Utils;
using Evrario.Utils;
using UnityEngine;


public class SwapCharacterButton : MonoBehaviour
{
    [SerializeField] GameObject m_visuals = null;
    bool m_firstTime = true;

    private void Awake()
    {
        GameEvents.CharacterVIPSwapped += GameEvents_CharacterVIPSwapped;
        GameEvents.ShowCharacterUnlockButton += GameEvents_ShowCharacterUnlockButton;
        EvrarioEvents.GameSettingsUpdated += HandleGameSettingsUpdated;
    }

    void HandleGameSettingsUpdated()
    {
        Config();
    }
    
    void GameEvents_ShowCharacterUnlockButton()
    {
        // This turns the visuals on without checking the unlock count; the next Config call can
        // hide them again.
        m_visuals.SetActive(true);

    }

    void GameEvents_CharacterVIPSwapped()
    {
        Config();
    }

    private void OnDestroy()
    {
        GameEvents.ShowCharacterUnlockButton -= GameEvents_ShowCharacterUnlockButton;
        GameEvents.CharacterVIPSwapped -= GameEvents_CharacterVIPSwapped;
        EvrarioEvents.GameSettingsUpdated -= HandleGameSettingsUpdated;
    }

    void Start()
    {
        Config();
        m_firstTime = false;
    }
    
    void OnEnable()
    {
        // On the first activation OnEnable runs before Start, and Start does the first check, so
        // only later re-enables check here.
        if (!m_firstTime)
        {
            Config();
        }
    }

    void Config()
    {
        var isEnabled = MonoSingleton<CharacterManager>.Instance.AreCharactersEnabled();
        var hasUnlockedMoreThanOne = MonoSingleton<CharacterManager>.Instance.GetUnlockedCharactersCount() > 1;
        if (!isEnabled || !hasUnlockedMoreThanOne)
        {
            m_visuals.SetActive(false);
        }
        else
        {
            m_visuals.SetActive(true);
        }
    }

    public void OnButtonPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.CLICK_IN, 2, 1f);
        GameEvents.SendSwapCharacterEvent();
    }
}

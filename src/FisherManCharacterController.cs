/*
 * Keeps a sprite in step with the equipped character. It sets the sprite on Start and re-reads
 * CharacterManager's equipped character on equip and VIP-swap events. On a swap event it moves to
 * the next unlocked character itself and saves that choice.
 */
using UnityEngine;

public class FisherManCharacterController : MonoBehaviour 
{
	[SerializeField] SpriteRenderer m_characterSprite = null;

    private void Awake()
    {
        GameEvents.SwapCharacter += HandleSwapCharacter;
        GameEvents.CharacterVIPSwapped += HandleCharacterVIPSwapped;
        GameEvents.CharacterEquipped += GameEvents_CharacterEquipped;
    }

    /// <summary>
    /// The ID argument is ignored; the sprite comes from the saved equipped ID, which
    /// CharacterSaved writes before sending the event.
    /// </summary>
    private void GameEvents_CharacterEquipped(string charID)
    {
        Character data = Core.Utils.MonoSingleton<CharacterManager>.Instance.GetEquippedCharacter();
        m_characterSprite.sprite = data.m_sprite;
    }

    void Start()
    {
        Character data = Core.Utils.MonoSingleton<CharacterManager>.Instance.GetEquippedCharacter();
        m_characterSprite.sprite = data.m_sprite;
    }

    private void OnDestroy()
    {
        GameEvents.SwapCharacter -= HandleSwapCharacter;
        GameEvents.CharacterVIPSwapped -= HandleCharacterVIPSwapped;
        GameEvents.CharacterEquipped -= GameEvents_CharacterEquipped;
    }

    private void HandleCharacterVIPSwapped()
    {
        Character data = Core.Utils.MonoSingleton<CharacterManager>.Instance.GetEquippedCharacter();
        m_characterSprite.sprite = data.m_sprite;
    }

    private void HandleSwapCharacter()
    {
        Character data = Core.Utils.MonoSingleton<CharacterManager>.Instance.GetNextUnlockedCharacter();
        // The choice must be saved here because GetNextUnlockedCharacter only returns it, and no
        // CharacterEquipped event is raised for other listeners.
        Core.Utils.SaveDataManager.SetString("equipped_character_", data.m_clientID);
        m_characterSprite.sprite = data.m_sprite;
    }
}

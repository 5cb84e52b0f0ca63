/*
 * Tracks which characters the player has unlocked and which one is equipped, keeping both in
 * SaveDataManager: an equipped ID string, a per-ID unlocked flag and a running unlock count. The
 * in-memory unlocked list is rebuilt from save data and the subscription purchase whenever it
 * matters. It holds the default character first, then the VIP character if the subscription was
 * bought, then flagged entries of the serialized array in array order. Depth unlocks read distance
 * thresholds from server game settings. Settings updates and the subscription screen closing
 * re-sync the equipped and VIP state, and a per-run swap flag is set by cycling and cleared when
 * fish counting finishes.
 */
using Evrario.Market;
using Evrario.Utils;
using System.Collections.Generic;
using UnityEngine;
using Core.Utils;

public class CharacterManager : MonoSingleton<CharacterManager>
{
    [SerializeField] Character m_defaultCharacter = null;
    [SerializeField] Character m_vipCharacter = null;
    /// <summary>
    /// Characters other than default and VIP are found by ID here, and their array order sets where
    /// they fall in the cycling order.
    /// </summary>
    [SerializeField] Character[] m_characterData = null;

    /// <summary>
    /// Set by GetNextUnlockedCharacter and cleared by the FinishedCountingFish event, so it covers
    /// one run.
    /// </summary>
    private bool m_swappedCharThisRun = false;
    /// <summary>
    /// Order matters because GetNextUnlockedCharacter walks this list as a ring, and Contains
    /// checks in the rebuild keep it free of duplicates.
    /// </summary>
    List<Character> m_charactersUnlocked = new List<Character>();

    /// <summary>
    /// Builds the list once at startup; later changes to save data or purchases need another
    /// SetupUnlockedCharactersList call to show up here.
    /// </summary>
    protected override void Init()
    {
        SetupUnlockedCharactersList();
    }

    public int TotalCharsInGame()
    {
        return m_characterData.Length;
    }

    protected override void Awake()
    {
        // These three subscriptions are removed in OnDestroy, so add or remove handlers in both
        // places together.
        UIEvents.SubscriptionClosed += UIEvents_SubscriptionClosed;
        GameEvents.FinishedCountingFish += GameEvents_FinishedCountingFish;
        EvrarioEvents.GameSettingsUpdated += HandleGameSettingsUpdated;
    }

    private void HandleGameSettingsUpdated()
    {
        bool areEnabled = AreCharactersEnabled();
        // Acts only when settings disable characters. A subscriber is forced onto VIP, and the
        // event is sent even if VIP was already equipped; anyone else is moved to the default only
        // if something else was equipped.
        if (!areEnabled)
        {
            Character equippedCharacter = GetEquippedCharacter();
            string defaultClientID = m_defaultCharacter.m_clientID;
            string vipClientID = m_vipCharacter.m_clientID;

            EvrarioObjects.Product product = ProductManager.Instance.GetProduct(ProductManager.Instance.GetSubscriptionProductID());
            bool hasVip = InventoryItemManager.Instance.HasPurchasedProduct(product);
            if (hasVip)
            {
                SaveDataManager.SetString("equipped_character_", vipClientID);
                GameEvents.SendCharacterEquipped(vipClientID);
            }
            else if (equippedCharacter.m_clientID != defaultClientID)
            {
                SaveDataManager.SetString("equipped_character_", defaultClientID);
                GameEvents.SendCharacterEquipped(defaultClientID);
            }
        }
    }

    private void SwappedCharThisRun()
    {
        m_swappedCharThisRun = true;
    }

    public bool DidSwapCharsThisRun()
    {
        return m_swappedCharThisRun;
    }

    /// <summary>
    /// The amount is ignored; the event only marks the end of a run.
    /// </summary>
    private void GameEvents_FinishedCountingFish(ulong moneyEarned)
    {
        m_swappedCharThisRun = false;
    }

    protected override void OnDestroy()
    {
        UIEvents.SubscriptionClosed -= UIEvents_SubscriptionClosed;
        GameEvents.FinishedCountingFish -= GameEvents_FinishedCountingFish;
        EvrarioEvents.GameSettingsUpdated -= HandleGameSettingsUpdated;
    }

    private void UIEvents_SubscriptionClosed()
    {
        bool hasInventory = InventoryItemManager.Instance.HasInventory();
        bool hasProducts = ProductManager.Instance.HasProducts();
        // If either inventory or products are not loaded yet, nothing changes.
        if (hasInventory && hasProducts)
        {
            EvrarioObjects.Product product = ProductManager.Instance.GetProduct(ProductManager.Instance.GetSubscriptionProductID());
            bool hasVip = InventoryItemManager.Instance.HasPurchasedProduct(product);
            if (hasVip)
            {
                CharacterManager.Instance.UnlockVIPCharacter();
            }
            else
            {
                // The swap event goes out before the lock so that a handler calling
                // GetNextUnlockedCharacter still finds VIP in the unlocked list and moves past it;
                // after the rebuild, VIP would be missing and the lookup would return VIP itself.
                if (CharacterManager.Instance.IsVIPCharacterEquipped())
                {
                    GameEvents.SendSwapCharacterEvent();
                }
                CharacterManager.Instance.LockVIPCharacter();
            }
        }
    }

    public bool AreCharactersEnabled()
    {
        FishServerObjects.FishGameSettings settings = FishGameSettingsManager.Instance.GetGameSettings();
        // Missing settings or a missing characterSettings block count as disabled.
        if (settings != null && settings.characterSettings != null && settings.characterSettings.enabled)
        {
            return true;
        }
        return false;
    }

    private void SetupUnlockedCharactersList()
    {
        // The default is always unlocked and always first. VIP enters only through the purchase
        // check or through its flag if it is also in the array.
        m_charactersUnlocked.Clear();
        m_charactersUnlocked.Add(m_defaultCharacter);

        string equippedCharacter = SaveDataManager.GetString("equipped_character_", string.Empty);
        // On a first run with no saved choice, the default becomes equipped.
        if (string.IsNullOrEmpty(equippedCharacter))
        {
            SaveDataManager.SetString("equipped_character_", m_defaultCharacter.m_clientID);
        }

        EvrarioObjects.Product product = ProductManager.Instance.GetProduct(ProductManager.Instance.GetSubscriptionProductID());
        bool hasVip = InventoryItemManager.Instance.HasPurchasedProduct(product);
        if (hasVip)
        {
            m_charactersUnlocked.Add(m_vipCharacter);
        }

        foreach (Character data in m_characterData)
        {
            bool isUnlocked = SaveDataManager.GetBool("unlocked_char_", data.m_clientID, false);
            // The Contains check stops the default or VIP from being added twice if it also
            // appears in the array.
            if (isUnlocked && m_charactersUnlocked.Contains(data) == false)
            {
                m_charactersUnlocked.Add(data);
            }
        }
    }

    public int GetUnlockedCharactersCount()
    {
        // Rebuilds first, so the count reflects the current save data and purchase state.
        SetupUnlockedCharactersList();
        return m_charactersUnlocked.Count;
    }

	/// <summary>
	/// Depth unlocks run before the list is rebuilt, so characters unlocked here are included. The
	/// saved character is unlocked last, unless the depth unlocks already did.
	/// </summary>
	public void CharacterSaved(Character character, float depth, bool equip = true)
    {
        UnlockCharactersRecursively(depth);
        SetupUnlockedCharactersList();
        // The equipped ID is saved even when equip is false; only the event is skipped.
        SaveDataManager.SetString("equipped_character_", character.m_clientID);
		if(equip)
		{
			GameEvents.SendCharacterEquipped(character.m_clientID);
		}
        if (!SaveDataManager.GetBool("unlocked_char_", character.m_clientID, false))
        {
            UnlockCharacter(character, depth);
        }
    }

    /// <summary>
    /// Sets the flag and logs analytics but does not rebuild the unlocked list; callers rebuild
    /// when they need to.
    /// </summary>
    void UnlockCharacter(Character character, float depth)
    {
        SaveDataManager.SetBool("unlocked_char_", character.m_clientID, true);

        int numChars = SaveDataManager.GetInt("number_of_chars_unlocked", 0);

        List<Core.Analytics.Dispatcher.Param> args = new List<Core.Analytics.Dispatcher.Param>();
        // The stored count is read before the increment, so the first unlock sends id "0" and then
        // stores 1.
        args.Add(new Core.Analytics.Dispatcher.Param("id", numChars.ToString()));
        // Depth is rounded to whole units for analytics, for example 12.4 becomes 12.
        args.Add(new Core.Analytics.Dispatcher.Param("depth", Mathf.RoundToInt(depth)));
        args.Add(new Core.Analytics.Dispatcher.Param("character_id", character.m_clientID));
        args.Add(new Core.Analytics.Dispatcher.Param("world_id", Core.Utils.MonoSingleton<WorldManager>.Instance.GetCurrentWorldClientID()));
        Core.Analytics.Dispatcher.SendEvent("character_unlocked", args.ToArray());

        numChars++;
        SaveDataManager.SetInt("number_of_chars_unlocked", numChars);

    }

    public Character GetEquippedCharacter()
    {
        // An empty or unknown saved ID gives null.
        return GetCharacterDataForKey(SaveDataManager.GetString("equipped_character_", string.Empty));
    }

    public bool IsVIPCharacterEquipped()
    {
        return GetEquippedCharacter().m_clientID == m_vipCharacter.m_clientID;
    }


    public Character GetCharacterDataForKey(string key)
    {
        // Default and VIP are checked before the array, and the first array entry with a matching
        // ID wins.
        if (key == m_defaultCharacter.m_clientID)
        {
            return m_defaultCharacter;
        }
        else if (key == m_vipCharacter.m_clientID)
        {
            return m_vipCharacter;
        }
        else
        {
            foreach (Character data in m_characterData)
            {
                if (data.m_clientID == key)
                {
                    return data;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Returns the first entry in settings order whose distance is reached, not the deepest.
    /// Entries with a distance of zero or less, or an unknown ID, never unlock.
    /// </summary>
    public Character CanUnlockCharacterAtDepth(float depth)
    {
        if (AreCharactersEnabled())
        {
            FishServerObjects.FishGameSettings settings = FishGameSettingsManager.Instance.GetGameSettings();
            if (settings != null && settings.characterSettings != null)
            {
                List<FishServerObjects.FishGameSettings.CharacterSettings.CharacterSaveDistance> saveDistances = settings.characterSettings.characterSaveDistances;
                for (int i = 0; i < saveDistances.Count; i++)
                {
                    FishServerObjects.FishGameSettings.CharacterSettings.CharacterSaveDistance saveDistance = saveDistances[i];
                    Character character = GetCharacterDataForKey(saveDistance.clientID);
                    // With settings [A at 50, B at 20] and depth 60, A is returned even though B
                    // also qualifies. This test is repeated in UnlockCharactersRecursively, so
                    // keep the two in step.
                    if (depth >= saveDistance.distance && saveDistance.distance > 0 && !SaveDataManager.GetBool("unlocked_char_", saveDistance.clientID, false) && character != null)
                    {
                        return character;
                    }
                }
            }
        }
        return null;
    }

    public void UnlockCharactersRecursively(float depth)
    {
        List<Character> charactersToUnlock = new List<Character>();

        if (AreCharactersEnabled())
        {
            FishServerObjects.FishGameSettings settings = FishGameSettingsManager.Instance.GetGameSettings();
            if (settings != null && settings.characterSettings != null)
            {
                List<FishServerObjects.FishGameSettings.CharacterSettings.CharacterSaveDistance> saveDistances = settings.characterSettings.characterSaveDistances;
                for (int i = 0; i < saveDistances.Count; i++)
                {
                    FishServerObjects.FishGameSettings.CharacterSettings.CharacterSaveDistance saveDistance = saveDistances[i];
                    Character character = GetCharacterDataForKey(saveDistance.clientID);
                    // The test matches CanUnlockCharacterAtDepth, but every qualifying entry is
                    // collected. With A at 50, B at 20 and depth 60, both unlock, A first. Flags
                    // are read before any unlock, so an ID listed twice in settings is collected
                    // twice.
                    if (depth >= saveDistance.distance && saveDistance.distance > 0 && !SaveDataManager.GetBool("unlocked_char_", saveDistance.clientID, false) && character != null)
                    {
                        charactersToUnlock.Add(character);
                    }
                }
            }
        }

        // Unlocking happens after the scan so the saved flags are not changed mid-iteration.
        // Entries for unknown IDs are skipped.
        foreach(Character character in charactersToUnlock)
        {
            UnlockCharacter(character, depth);
        }
    }

    /// <summary>
    /// The flag and equipped ID are written before the rebuild, but no CharacterEquipped event is
    /// sent. Listeners refresh from the VIP-swapped event, or the unlock-button event when the
    /// tutorial popup was shown.
    /// </summary>
    public void UnlockVIPCharacter()
    {
        SaveDataManager.SetBool("unlocked_char_", m_vipCharacter.m_clientID, true);
        SaveDataManager.SetString("equipped_character_", m_vipCharacter.m_clientID);
        SetupUnlockedCharactersList();
        bool didTryPopupChar = Core.Utils.MonoSingleton<FTUEManager>.Instance.TryShowCharacterFTUE(m_vipCharacter, 0f);
        if (didTryPopupChar == false)
        {
            GameEvents.SendCharacterVIPSwappedEvent();
        }
        else
        {
            GameEvents.SendShowCharacterUnlockButton();
        }
    }

    public void LockVIPCharacter()
    {
        // The equipped ID is left as it is; UIEvents_SubscriptionClosed swaps away from VIP before
        // calling this. The rebuild drops VIP because the purchase check now fails and its flag is
        // cleared.
        SaveDataManager.SetBool("unlocked_char_", m_vipCharacter.m_clientID, false);
        SetupUnlockedCharactersList();
        GameEvents.SendCharacterVIPSwappedEvent();
    }

    public Character GetNextUnlockedCharacter()
    {
        SwappedCharThisRun();
        // Falls back to the default ID when nothing is saved.
        string charKey = SaveDataManager.GetString("equipped_character_", m_defaultCharacter.m_clientID);
        Character returnChar = GetCharacterDataForKey(charKey);
        // With only one unlocked character, or if the equipped one is not in the list, the
        // equipped character comes back unchanged.
        if (m_charactersUnlocked.Count > 1)
        {
            for (int i = 0; i < m_charactersUnlocked.Count; i++)
            {
                if (m_charactersUnlocked[i] == returnChar)
                {
                    // Wraps around: with [Default, VIP, A] and A equipped, Default is returned.
                    // Nothing is saved here; the caller must store the result.
                    if (i < m_charactersUnlocked.Count - 1)
                    {
                        returnChar = m_charactersUnlocked[i + 1];
                    }
                    else
                    {
                        returnChar = m_charactersUnlocked[0];
                    }
                    break;
                }
            }
        }
        return returnChar;
    }
}

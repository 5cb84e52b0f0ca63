using Core.Utils;
using UnityEngine;

/// <summary>
/// The first-time tutorials. Each can be switched off; a tutorial that has started is saved as seen.
/// </summary>
public class FTUEManager : MonoSingleton<FTUEManager>
{
    private const string CHARACTER_FTUE = "character_ftue";
    /// <summary>
    /// Set by SpinTheWheelPopup when it opens.
    /// </summary>
    private const string SPIN_WHEEL_FTUE = "spin_wheel_ftue";

    [SerializeField] private bool m_characterFTUEEnabled = true;
    [SerializeField] private bool m_spinWheelFTUEEnabled = true;

    public bool IsSpinWheelFTUEEnabled()
    {
        return m_spinWheelFTUEEnabled;
    }

    public bool HasSeenSpinWheelFTUE()
    {
        return SaveDataManager.GetBool(SPIN_WHEEL_FTUE, false);
    }

    public bool IsCharacterFTUEEnabled()
    {
        return m_characterFTUEEnabled;
    }

    public bool HasSeenCharacterFTUE()
    {
        return SaveDataManager.GetBool(CHARACTER_FTUE, false);
    }

    /// <summary>
    /// Starts the character tutorial when it is on and not yet seen, and says whether it did.
    /// </summary>
    public bool TryShowCharacterFTUE(Character character, float depth)
    {
        if (!IsCharacterFTUEEnabled() || HasSeenCharacterFTUE())
        {
            return false;
        }
        SaveDataManager.SetBool(CHARACTER_FTUE, true);
        return true;
    }
}

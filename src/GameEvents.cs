/*
 * Static events through which parts of the game signal each other without holding references: a
 * caller uses the matching Send method, which raises the event only when a handler is subscribed,
 * so sending with none does nothing.
 */
using System;

public static class GameEvents
{
    /// <summary>
    /// Being static, each event keeps its handlers, and the objects behind them, alive until they
    /// unsubscribe.
    /// </summary>
    public static event Action<ulong> FinishedCountingFish;
    public static event Action SwapCharacter;
    public static event Action CharacterVIPSwapped;
    public static event Action<string> CharacterEquipped;
    public static event Action ShowCharacterUnlockButton;
    public static event Action PrizeAwarded;
    public static event Action SpinWheelPress;

    public static void SendFinishedCountingFishEvent(ulong moneyEarned)
    {
        FinishedCountingFish?.Invoke(moneyEarned);
    }

    public static void SendSwapCharacterEvent()
    {
        SwapCharacter?.Invoke();
    }

    public static void SendCharacterVIPSwappedEvent()
    {
        CharacterVIPSwapped?.Invoke();
    }

    public static void SendCharacterEquipped(string charID)
    {
        CharacterEquipped?.Invoke(charID);
    }

    public static void SendShowCharacterUnlockButton()
    {
        ShowCharacterUnlockButton?.Invoke();
    }

    public static void SendPrizeAwardedEvent()
    {
        PrizeAwarded?.Invoke();
    }
}

using Core.Utils;
using Evrario.Market;

/// <summary>
/// Offers the VIP subscription. Closing it raises UIEvents.SubscriptionClosed.
/// </summary>
public class PopUpSubscription : PopupBase
{
    public const string PREFAB_NAME = "Prefabs/PopUps/PopUpSubscription";

    protected static bool s_shownThisSession = false;

    /// <summary>
    /// The popup may show by itself when subscriptions are on, the player has none and it has not
    /// shown by itself this session.
    /// </summary>
    public static bool CheckCanShowRequirement()
    {
        return !s_shownThisSession && SubscriptionManager.Instance.GetSubscriptionEnabled() && !ProductManager.Instance.HasPurchasedSubscription();
    }

    /// <summary>
    /// The automatic show, counted in TIMES_SHOWN_AUTO.
    /// </summary>
    public static void ShowSubPopup()
    {
        s_shownThisSession = true;
        SaveDataManager.SetInt(BucketSubscriptions.TIMES_SHOWN_AUTO, SaveDataManager.GetInt(BucketSubscriptions.TIMES_SHOWN_AUTO, 0) + 1);
        ShowPopup<PopUpSubscription>(PREFAB_NAME);
    }

    protected override void Close()
    {
        base.Close();
        UIEvents.SendSubscriptionClosedEvent();
    }
}

// Stand-in for the platform's app store and its billing. No payment can be made here: it offers the
// products asked for and holds no purchase, unless a test records one.
using System.Collections.Generic;

public static class AppStore
{
    private static readonly HashSet<string> s_purchases = new HashSet<string>();

    public static IEnumerable<string> FetchProducts(IEnumerable<string> productIDs)
    {
        return productIDs;
    }

    public static bool IsPurchased(string productID)
    {
        return s_purchases.Contains(productID);
    }

    /// <summary>For tests only: a purchase as the store would confirm it.</summary>
    public static void RecordPurchase(string productID)
    {
        s_purchases.Add(productID);
    }

    public static void ClearPurchases()
    {
        s_purchases.Clear();
    }
}

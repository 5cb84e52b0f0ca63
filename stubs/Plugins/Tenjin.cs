// Stand-in for the Tenjin attribution SDK. Nothing is sent anywhere: it prints what it is told to the
// log, which keeps it.
using System.Globalization;
using UnityEngine;

public class BaseTenjin
{
    public void Connect()
    {
        Debug.Log("[tenjin] connect");
    }

    public void Transaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature)
    {
        Debug.Log("[tenjin] transaction " + productId + " " + currencyCode + " " + quantity + " " + unitPrice.ToString(CultureInfo.InvariantCulture));
    }
}

public static class Tenjin
{
    private static readonly BaseTenjin s_instance = new BaseTenjin();

    public static BaseTenjin getInstance(string apiKey)
    {
        return s_instance;
    }
}

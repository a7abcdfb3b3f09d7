// Stand-in for the in-app billing plug-in (not the billing service): billing is reported
// supported, and every purchase answers unpaid unless a test's own call to PayForTest made it pay.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
    public string productId;
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;

    internal static void Supported() { if (billingSupportedEvent != null) billingSupportedEvent(); }

    internal static void Purchased(string productId, bool paid)
    {
        if (paid) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = productId }); }
        else if (purchaseFailedEvent != null) purchaseFailedEvent("unpaid: billing stand-in");
    }
}

public static class GoogleIAB
{
    static bool pays;
    /// <summary>The products consumed, in order.</summary>
    public static readonly List<string> Consumed = new List<string>();

    /// <summary>For tests only: makes the next purchases pay.</summary>
    public static void PayForTest(bool pay) { pays = pay; }

    public static void init(string key) { GoogleIABManager.Supported(); }
    public static void purchaseProduct(string productId, string payload) { GoogleIABManager.Purchased(productId, pays); }
    public static void consumeProduct(string productId) { Consumed.Add(productId); }
}

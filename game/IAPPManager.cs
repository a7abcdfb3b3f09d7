/*
 * Wraps Google Play billing in static state: Init hooks the billing callbacks once and starts the
 * library, the support callbacks set the flag PurchaseProduct checks, and a successful purchase
 * sets an ad flag for one product before consuming it.
 */
using UnityEngine;

public static class IAPPManager
{

    private static bool isInit = false;
    private static bool payment_enabel = false;
    private static string APP_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";	

    public static void Init ()
    {
        // The guard stops repeated Init calls from subscribing the handlers again, which would run
        // each callback several times.
        if (!isInit) {
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIAB.init(APP_KEY);			
		}
        isInit = true;
    }

    public static void PurchaseProduct (string pur_id)
    {
        // Requests are dropped silently until billingSupportedEvent fires, so calls before Init or
        // after billingNotSupportedEvent do nothing.
        if (payment_enabel) {
            GoogleIAB.purchaseProduct (pur_id, string.Empty);		
        }
    }	

    static void billingSupportedEvent ()
    {
        payment_enabel = true;
    }

    static void billingNotSupportedEvent (string error)
    {
        payment_enabel = false;
    }

    static void purchaseSucceededEvent (GooglePurchase purchase)
    {	
        if (purchase.productId == "ua.com.elsanor.cb.remove_ad") {

            AdMobBanerShow.IsBannerOn = 1;
			
        }
        // Every purchased product is consumed, the ad-removal one included.
        GoogleIAB.consumeProduct (purchase.productId);
    }

    static void purchaseFailedEvent (string error)
    {
        Debug.Log ("NO PAYMENT WORK !!");
    }
	
    static void consumePurchaseSucceededEvent (GooglePurchase purchase)
    {		
    }
	
    static void consumePurchaseFailedEvent (string error)
    {			
    }
}

// Stand-in for ads, analytics, billing and social plugins: each prints what it is asked
using System;
using UnityEngine;

public static class GooglePlus2x
{
    public static void showGooglePlus(string package)
    {
        Debug.Log("GooglePlus: showGooglePlus " + package);
    }
}

namespace RenbeDor
{
    public static class BF
    {
        public static void InviteFB()
        {
            Debug.Log("Facebook: InviteFB");
        }
    }
}

namespace Rooster
{
    public class AdmobManager : Singleton<AdmobManager>
    {
        public void HideBanner() { Debug.Log("Admob: HideBanner"); }
        public void ShowBanner() { Debug.Log("Admob: ShowBanner"); }
        public void RequestInterstitial() { Debug.Log("Admob: RequestInterstitial"); }
        public void ShowInterstitial() { Debug.Log("Admob: ShowInterstitial"); }
    }

    public class GoogleAnalyticManager : Singleton<GoogleAnalyticManager>
    {
        public void Init() { Debug.Log("Analytics: Init"); }
        public void LogScreen(string screen) { Debug.Log("Analytics: LogScreen " + screen); }

        public void ReportEvent(EventCategory category, string text)
        {
            Debug.Log("Analytics: " + category + " " + text);
        }
    }

    public class PurchaseCallBack
    {
        public bool success;
    }

    public class InAppManager : Singleton<InAppManager>
    {
        // only a test's own code sets this: then purchases succeed
        public bool paysForTest;

        public void PurchaseProduct(string sku, Action<PurchaseCallBack> callback)
        {
            Debug.Log("Billing: PurchaseProduct " + sku + (paysForTest ? " -> paid" : " -> unpaid"));
            PurchaseCallBack result = new PurchaseCallBack();
            result.success = paysForTest;
            if (callback != null) callback(result);
        }
    }
}

// Stand-ins for the ad SDK (AdsUtility, ConsoliDLL), the in-app store (Stores) and analytics
// (CustomAnalytics): each prints what it is asked; the store answers unpaid.
using System;

public static class AdsUtility
{
    public static void showBanner() => Console.WriteLine("ads: show banner");

    public static void hideBigBanner() => Console.WriteLine("ads: hide big banner");

    public static void showBigBanner(ConsoliDLL.BigBannerPosition position) => Console.WriteLine("ads: show big banner " + position);
}

public static class CustomAnalytics
{
    public static void logDesignEvent(string eventName) => Console.WriteLine("analytics: " + eventName);
}

namespace ConsoliDLL
{
    public enum BigBannerPosition { Left, Right }
}

namespace Stores
{
    public interface IGSSInAppPurchases
    {
        void PurchaseSuccessful(string id);
        void PurchaseFailed(string sku);
    }

    public class SKU
    {
        public string ID;
    }

    public class PELDERIXInAppPurchases
    {
        public static PELDERIXInAppPurchases instance = new PELDERIXInAppPurchases();
        // Unpaid: only a test's own call may set this.
        public static bool paid;
        const string product = "com.pelderix.police.bike.extreme.gangster.chase.";

        // The handlers ask for SKUS[2] (all guns), [3] (all levels), [10] (levels of mode 2) and [11] (chapters).
        public SKU[] SKUS = Array.ConvertAll(
            new[] { "", "", "allguns", "alllevels", "", "", "", "", "", "", "levels2", "chapters" },
            name => new SKU { ID = name == "" ? "" : product + name });

        public static void PurchaseItem(string id, IGSSInAppPurchases listener)
        {
            Console.WriteLine("store: " + id + (paid ? " paid" : " unpaid"));
            if (paid) listener.PurchaseSuccessful(id);
            else listener.PurchaseFailed(id);
        }
    }
}

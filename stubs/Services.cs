// Plain stand-in for Unity's scene loading, in-app purchase and ad services: only the members this game calls.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers each scene's builder; Host.Frame carries out the pending load.
        public static Action[] builders;
        public static int pending = -1;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}

namespace UnityEngine.Purchasing
{
    public class Product { }

    public enum PurchaseFailureReason { PurchasingUnavailable }

    // No store here: a purchase answers unpaid unless a test sets paid.
    public class IAPButton : MonoBehaviour
    {
        public static bool paid;
        public Action<Product> onPurchaseComplete;
        public Action<Product, PurchaseFailureReason> onPurchaseFailed;

        public void Purchase()
        {
            if (paid)
                onPurchaseComplete(new Product());
            else
                onPurchaseFailed(new Product(), PurchaseFailureReason.PurchasingUnavailable);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    // No ad network here: an ad prints its placement and counts as watched to the end.
    public static class Advertisement
    {
        public static void Show(string placementId) => Show(placementId, new ShowOptions());

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad " + placementId);
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

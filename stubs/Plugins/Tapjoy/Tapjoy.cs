// Stand-in for the Tapjoy SDK for Unity (TapjoyUnity.Tapjoy, TJPlacement). There is no Tapjoy
// service: the SDK never connects, a content request fails with "no content", and no content is
// ever ready to show. (No namespace named Tapjoy: it would hide the Tapjoy class.)
using System;

namespace TapjoyUnity
{
    public class Tapjoy
    {
        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;

        public static void SetUserID(string userId)
        {
        }

        public static void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId)
        {
        }
    }

    public class TJPlacement
    {
        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;

        readonly string name;

        TJPlacement(string name)
        {
            this.name = name;
        }

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement(placementName);
        }

        public string GetName()
        {
            return name;
        }

        public void RequestContent()
        {
            Action<TJPlacement, string> failure = OnRequestFailure;
            if (failure != null)
            {
                failure(this, "No content available");
            }
        }

        public bool IsContentReady()
        {
            return false;
        }

        public void ShowContent()
        {
        }
    }
}

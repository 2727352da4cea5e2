// Stand-in for the LormeTix ad / billing / leaderboard / share bridge. A rewarded ad is shown at once
// and pays its reward; an interstitial, the leaderboard and share only print a line. A purchase
// answers unpaid (prints the refusal, never calls the listener), unless a test's own call sets it paid.
using UnityEngine;
using UnityEngine.Events;

namespace LormeTix.Bridge
{
    public class UnityStringEvent : UnityEvent<string> { }

    public class BridgeController : MonoBehaviour
    {
        public static BridgeController instance;
        bool paid;

        void Awake()
        {
            if (instance != null && instance != this) { Destroy(gameObject); return; }
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>For tests only: the store answers paid from now on.</summary>
        public void SetPaidForTest(bool value) { paid = value; }

        public void ShowRewardedAd(UnityEvent onReward)
        {
            Debug.Log("[bridge] rewarded ad shown");
            onReward.Invoke();
        }

        public void ShowIntersitialAd() { Debug.Log("[bridge] interstitial ad"); }
        public void ShowLeaderBoard() { Debug.Log("[bridge] leaderboard"); }
        public void ShareGame() { Debug.Log("[bridge] share"); }

        public void PurchaseProduct(string productId, UnityStringEvent onPurchased)
        {
            if (!paid) { Debug.Log("[bridge] purchase of " + productId + " refused: not paid"); return; }
            Debug.Log("[bridge] purchase of " + productId + " paid");
            onPurchased.Invoke(productId);
        }
    }
}

// Stand-in for the in-app purchase plug-in (AdvancedInAppPurchaseSystem), which is not here. No
// store is reached: every purchase is refused as unpaid. OnPurchaseSuccess is what the game
// listens to; only tests call it, standing for a paid purchase.
using System;
using UnityEngine;

namespace AdvancedInAppPurchaseSystem
{
    public class InAppManager : MonoBehaviour
    {
        public static Action<string, string> OnPurchaseSuccess;

        void Start() => gameObject.SendMessage("onInitialized");

        public void BuyProduct(string productId)
        {
            Debug.Log("[store] " + productId + " not paid: there is no store here");
            gameObject.SendMessage("onFailure");
        }
    }
}

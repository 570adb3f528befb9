using System;
using UnityEngine;

namespace Og
{
    /// <summary>
    /// Buys products from the app store. A paid product is kept as PlayerPrefs[productID] = 1,
    /// which SceneSelectionButton reads to unlock its scene.
    /// </summary>
    public class Purchaser : Singleton<Purchaser>
    {
        /// <summary>
        /// Asks the store to buy the product; onDone gets whether it was paid.
        /// </summary>
        public void BuyProductID(string productID, Action<bool> onDone)
        {
            AppStore.Buy(productID, paid =>
            {
                Debug.Log("Purchase of " + productID + (paid ? " paid" : " not paid"));
                if (paid)
                {
                    PlayerPrefs.SetInt(productID, 1);
                    PlayerPrefs.Save();
                }
                onDone(paid);
            });
        }
    }
}

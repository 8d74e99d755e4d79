/*
 * Wraps an Android Java purchase object, reading the product id and recording a resolution through
 * JNI method calls on it.
 */
using GoogleMobileAds.Api;

using UnityEngine;

namespace GoogleMobileAds.Android
{
    internal class CustomInAppPurchase : ICustomInAppPurchase
    {
        private AndroidJavaObject purchase;

        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        public string ProductId
        {
            get
            {
                return this.purchase.Call<string>("getProductId");
            }
        }

        public void RecordResolution(PurchaseResolutionType resolution)
        {
            // The enum is passed to Java as its integer value.
            this.purchase.Call("recordResolution", (int) resolution);
        }
    }
}

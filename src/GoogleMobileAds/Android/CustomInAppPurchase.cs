/*
 * Exposes an Android Java purchase object through the ICustomInAppPurchase interface, passing each
 * member on as a call to a Java method by name.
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
                return purchase.Call<string>("getProductId");
            }
        }

        public void RecordResolution(PurchaseResolutionType resolution)
        {
            // The enum goes across as its int value.
            purchase.Call("recordResolution", (int)resolution);
        }
    }
}

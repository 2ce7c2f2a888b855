/*
 * Outcomes passed to ICustomInAppPurchase.RecordResolution; Failure is value 0, the default.
 */
namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}

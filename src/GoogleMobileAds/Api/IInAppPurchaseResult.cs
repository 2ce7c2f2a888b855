/*
 * A completed purchase result that gives its product id and has a FinishPurchase step.
 */
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        void FinishPurchase();
    }
}

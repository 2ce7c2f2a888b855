/*
 * Native ad kinds; CustomTemplate is the only member, so it is the default.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}

/*
 * Names the native ad types; only a custom template is defined.
 */
namespace GoogleMobileAds.Api
{
	public enum NativeAdType
	{
		CustomTemplate
	}
}

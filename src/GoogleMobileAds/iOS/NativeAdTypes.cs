/*
 * A struct of three flags, one for each native ad kind.
 */
using GoogleMobileAds.iOS;

namespace GoogleMobileAds.iOS
{
	public struct NativeAdTypes
	{
		public bool customTemplateAd;
		public bool appInstallAd;
		public bool contentAd;
	}
}

namespace GoogleMobileAds.Api
{
	// Defines a processor for custom in-app purchases	
	public interface ICustomInAppPurchaseProcessor
	{
		// Process a in-app purchase for a custom product
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}
}

namespace GoogleMobileAds.Api
{
	// Processes in-app purchases made with a default product
	public interface IDefaultInAppPurchaseProcessor
    {
		// The Android public key, when using Google Play; acquired from the developer console.
        string AndroidPublicKey { get; }

		// Process the completion of an in-app purchase
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

		// Validate the product id of an in-app purchase
		bool IsValidPurchase(string sku);
    }
}

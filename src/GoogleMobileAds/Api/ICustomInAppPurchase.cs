namespace GoogleMobileAds.Api
{
	// Represents an in app purchase for a custom product
	public interface ICustomInAppPurchase {

		// Gets the product id of the purchase
		string ProductId { get; }

		// Records that there was a transaction resolution for this purchase
		void RecordResolution(PurchaseResolutionType resolution);
	}
}

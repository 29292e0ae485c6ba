namespace GoogleMobileAds.Api
{
	// Represents an in-App Purchase
	public interface IInAppPurchaseResult
	{
		// Gets the purchased product's identifier
		string ProductId { get; }

		// Completes this purchase
		void FinishPurchase ();
	}    
}

namespace GoogleMobileAds.Api
{
	// The resolution type of an in-App purchase
	public enum PurchaseResolutionType
	{
		Failure, 
		Success, 
		Cancelled, 
		InvalidProduct
	}
}

/*
 * Wraps Unity IAP. Start registers each product id from ZGameMgr.instance and initializes
 * purchasing with this object as the store listener. OnInitialized keeps the controller and
 * extensions, and the purchase and restore calls depend on them. ProcessPurchase matches the
 * bought id against the configured ids and grants it by writing PlayerPrefs and updating the ads
 * or bottle state.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class ZIAPMgr : ZSingleton<ZIAPMgr>, IStoreListener
{
	private IStoreController m_StoreController;

	private IExtensionProvider m_StoreExtensionProvider;

	private void Start()
	{
		StandardPurchasingModule standardPurchasingModule = StandardPurchasingModule.Instance();
		ConfigurationBuilder configurationBuilder = ConfigurationBuilder.Instance(standardPurchasingModule);
		// Remove-ads and the five bottle collections are NonConsumable, so the store tracks
		// ownership of them; the six coin packs are Consumable and can be bought repeatedly.
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_REMOVEADS, ProductType.NonConsumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_COIN1, ProductType.Consumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_COIN2, ProductType.Consumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_COIN3, ProductType.Consumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_COIN4, ProductType.Consumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_COIN5, ProductType.Consumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_COIN6, ProductType.Consumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_CLASSICBOTTLES, ProductType.NonConsumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_FOODBOTTLES, ProductType.NonConsumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_GAMERBOTTLES, ProductType.NonConsumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_MANMADEBOTTLES, ProductType.NonConsumable);
		configurationBuilder.AddProduct(ZGameMgr.instance.IAP_ID_FANTASYBOTTLES, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, configurationBuilder);
	}

	public void InitInAppPurchase(string _getID)
	{
		// Does nothing before OnInitialized has run, or when the id is unknown or unavailable. The
		// outcome arrives later in ProcessPurchase or OnPurchaseFailed.
		if (m_StoreController != null)
		{
			Product product = m_StoreController.products.WithID(_getID);
			Debug.Log(product);
			if (product != null && product.availableToPurchase)
			{
				m_StoreController.InitiatePurchase(product);
			}
		}
	}

	public void RestorePurchases()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
			// Needs the extension provider stored by OnInitialized; restored items are granted
			// through ProcessPurchase.
			IAppleExtensions extension = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			extension.RestoreTransactions(delegate(bool result)
			{
				UnityEngine.Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
            //Purchasing has initialized successfully
            //Store the controller and extensions
            m_StoreController = controller;

            m_StoreExtensionProvider = extensions;
      
	}

	/// <summary>
	/// With no controller stored, InitInAppPurchase returns without starting a purchase.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
	}

      public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
      string id = e.purchasedProduct.definition.id;
      if (id == ZGameMgr.instance.IAP_ID_REMOVEADS)
		{
			PlayerPrefs.SetInt("Removeads", 1);
			ZSingleton<ZAdsMgr>.Instance.removeAds = 1;
			ZSingleton<ZAdsMgr>.Instance.HideBannerAd();
		}
		else if (id == ZGameMgr.instance.IAP_ID_COIN1)
		{
			// Coin pack amounts: COIN1 400, COIN2 1000, COIN3 1600, COIN4 4000, COIN5 10000, COIN6
			// 20000.
			IAPAddCoins(400);
		}
		else if (id == ZGameMgr.instance.IAP_ID_COIN2)
		{
			IAPAddCoins(1000);
		}
		else if (id == ZGameMgr.instance.IAP_ID_COIN3)
		{
			IAPAddCoins(1600);
		}
		else if (id == ZGameMgr.instance.IAP_ID_COIN4)
		{
			IAPAddCoins(4000);
		}
		else if (id == ZGameMgr.instance.IAP_ID_COIN5)
		{
			IAPAddCoins(10000);
		}
		else if (id == ZGameMgr.instance.IAP_ID_COIN6)
		{
			IAPAddCoins(20000);
		}
		else if (id == ZGameMgr.instance.IAP_ID_CLASSICBOTTLES || id == ZGameMgr.instance.IAP_ID_FOODBOTTLES || id == ZGameMgr.instance.IAP_ID_GAMERBOTTLES || id == ZGameMgr.instance.IAP_ID_MANMADEBOTTLES || id == ZGameMgr.instance.IAP_ID_FANTASYBOTTLES)
		{
			initBottleCollectionBought(id);
		}
		// Saved to disk before Complete is returned, which tells the store the grant is finished.
		// An id that matches none of the branches is also reported Complete, with nothing granted.
		PlayerPrefs.Save();
		return PurchaseProcessingResult.Complete;
	}

	private void initBottleCollectionBought(string _getID)
	{
		// The product id itself is the PlayerPrefs key, so each collection is recorded separately,
		// while isBottleCollectionBought is a single shared flag.
		PlayerPrefs.SetInt(_getID, 1);
		ZSingleton<IapController>.Instance.isBottleCollectionBought = true;
	}

	private void IAPAddCoins(int _Amount)
	{
		GameScene instance = GameScene.instance;
		int _ShopID = 0;
		bool _Skipped = true;
		int _BonusAmount = _Amount;
		// Passes shop id 0, skipped true, false, and the pack size last; GameScene.AddCoins
		// decides how these are applied.
		instance.AddCoins(_ShopID, _Skipped, false, _BonusAmount);
	}

	public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
	{
	}
}

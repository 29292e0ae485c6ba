/*
 * The start, scene 1, the in-app purchases part: the IAP shop panel (IapController with its five
 * bottle collection buttons), the coin packs in the coins popup window, the in-game buttons panel
 * and the cross-promotion panel. The ads, billing and platform managers need nothing here:
 * ZSingleton creates them on demand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameStart
{
	static partial void BuildIap()
	{
		// The IAP shop starts inactive: enabling it freezes time.
		GameObject l_shopObj = UIObj("IapShop", s_canvas);
		l_shopObj.SetActive(false);
		IapController l_shop = l_shopObj.AddComponent<IapController>();
		Set(l_shop, "m_ScrollRect", Comp<ScrollRect>("Scroll", l_shopObj.transform));

		// One button per collection, in BottleIapButton's index order (classic, food, gamer,
		// man-made, fantasy); the product id is the purchase record, the keys are the bottles it
		// unlocks (one of the scene's own bottles each).
		string[] l_ids = {
			s_gameMgr.IAP_ID_CLASSICBOTTLES, s_gameMgr.IAP_ID_FOODBOTTLES, s_gameMgr.IAP_ID_GAMERBOTTLES,
			s_gameMgr.IAP_ID_MANMADEBOTTLES, s_gameMgr.IAP_ID_FANTASYBOTTLES
		};
		string[] l_bottles = { "birdbought1", "birdbought2", "birdbought3", "rareBottle0", "rareBottle1" };
		List<IapBuyButtonObj> l_buttons = new List<IapBuyButtonObj>();
		for (int i = 0; i < l_ids.Length; i++)
		{
			l_buttons.Add(IapBottleButton("Collection" + i, l_shopObj.transform, l_ids[i], new string[] { l_bottles[i] }));
		}
		Set(l_shop, "m_bottlesIapButtons", l_buttons);
		Set(s_gameScene, "m_IapObject", l_shop);

		// The coin packs of the coins popup (window 1, built by the rewards part).
		s_coinsPopupWindow.gameObject.AddComponent<CoinsIAPController>();

		// The in-game buttons panel, shown during play (the core sets the share button itself).
		s_gameScene.m_MasterFlipSharePanel = UIObj("MasterFlipSharePanel", s_canvas);

		// The cross-promotion panel: its own canvas, child 0 the panel, the panel's child 0 the ad
		// image. It does not freeze time, so the game runs on while it is shown.
		GameObject l_promoObj = UIObj("CrossPromotion", s_canvas);
		Canvas l_promoCanvas = l_promoObj.AddComponent<Canvas>();
		l_promoCanvas.worldCamera = s_camera;
		GraphicRaycaster l_raycaster = l_promoObj.AddComponent<GraphicRaycaster>();
		ZCrossPromotionManager l_promo = l_promoObj.AddComponent<ZCrossPromotionManager>();
		GameObject l_promoPanel = UIObj("Panel", l_promoObj.transform);
		l_promoPanel.SetActive(false);
		Set(l_promo, "m_CanvasGroup", l_promoPanel.AddComponent<CanvasGroup>());
		Set(l_promo, "m_CanvasComponent", l_promoCanvas);
		Set(l_promo, "m_ImageComponent", Img("AdImage", l_promoPanel.transform));
		Set(l_promo, "m_GraphicRaycaster", l_raycaster);
		Set(l_promo, "m_CrossPromoPanel", l_promoPanel);
		Set(l_promo, "m_isUnscaledDeltatime", true);
	}

	// A bottle collection button: the button body (Image, Button), its price Text with a Shadow and
	// the rays shown once bought.
	static IapBuyButtonObj IapBottleButton(string name, Transform parent, string productId, string[] bottlePrefs)
	{
		GameObject l_obj = UIObj(name, parent);
		IapBuyButtonObj l_button = l_obj.AddComponent<IapBuyButtonObj>();
		Set(l_button, "m_inAppIdBasis", productId);
		Set(l_button, "m_bottlePlayerPrefs", bottlePrefs);
		Text l_price = Txt("Price", l_obj.transform);
		Set(l_button, "m_TextComponent", l_price);
		Set(l_button, "m_ShadowComponent", l_price.gameObject.AddComponent<Shadow>());
		Set(l_button, "m_buttonBodyComponent", l_obj.AddComponent<Image>());
		Set(l_button, "m_ButtonComponent", l_obj.AddComponent<Button>());
		Set(l_button, "m_boughtRays", UIObj("Rays", l_obj.transform));
		return l_button;
	}
}

/*
 * The start, scene 1, the shop part: the bottle shop (ShopScene on GameScene's shop object, one
 * ShopItemScript per bottle id, the spinning preview with its three rarity groups, the main button
 * and the collection strips), the chest unlock (ZLootBoxUnlock with its room, chest, bottle groups,
 * particles and screen), BottleDataMgr's names and ad lists, GameScene's price list and the chest
 * icon. The bottles: common_0 is owned from the start; common_1, common_2 and rare_0 come from
 * chests; common_3 and rare_1 from ads; specials 0..4 from badges and 5..7 from milestones, and
 * special_7 also from its promo link.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameStart
{
	// The ad bottles and how many finished ads each needs, and the shop's ad allowance per day.
	const int ShopAdCommon = 3;
	const int ShopAdCommonCount = 3;
	const int ShopAdRare = 1;
	const int ShopAdRareCount = 2;
	const int ShopAdsPerDay = 4;
	// The special bottle that also unlocks by opening its promo link.
	const int ShopPromoSpecial = 7;

	static partial void BuildShop()
	{
		// Names by id; the ad bottles stay out of chests, so a chest can be bought for each other
		// common and rare: the commons less common_0 (owned from the start) and the ad one, and the
		// rares less the ad one.
		BottleDataMgr l_data = Obj("BottleDataMgr", s_root.transform).AddComponent<BottleDataMgr>();
		l_data.m_BottleCommonNames = ShopNames("COMMON", CommonBottles);
		l_data.m_BottleRareNames = ShopNames("RARE", RareBottles);
		l_data.m_BottleSpecialNames = ShopNames("SPECIAL", SpecialBottles);
		l_data.m_CommonBottleWithAds = new List<int> { ShopAdCommon };
		l_data.m_RareBottleWithAds = new List<int> { ShopAdRare };
		l_data.bottlesToUnlockCount = (CommonBottles - 1 - 1) + (RareBottles - 1);

		// One price per chest, and one more that the coin counter shows after the last chest.
		s_gameScene.m_listPrices = new List<int>();
		for (int i = 0; i <= l_data.bottlesToUnlockCount; i++)
		{
			s_gameScene.m_listPrices.Add(50 * (i + 1));
		}
		// The lists of chest bottles left, filled by CheckPurchasableBottles (serialized, so
		// Unity's scene gave them empty).
		s_gameScene.m_listItemsToUnlock = new List<int>();
		s_gameScene.m_listRareItemsToUnlock = new List<int>();

		// The chest icon beside the coin counter.
		s_gameScene.m_imgChestHolder = Img("ChestIcon", s_gameScene.m_objCoinGroup.transform);
		s_gameScene.m_sprCommonChest = Spr("commonChest");
		s_gameScene.m_sprRareChest = Spr("rareChest");

		ShopScreen();
		ShopLootBox();
	}

	static void ShopScreen()
	{
		GameObject l_shopObj = UIObj("Shop", s_canvas);
		l_shopObj.SetActive(false);
		ShopScene l_shop = l_shopObj.AddComponent<ShopScene>();
		s_gameScene.m_objectShop = l_shopObj;
		Set(l_shop, "m_audioButton", Clip("shopButton"));
		Set(l_shop, "m_adsLimitation", ShopAdsPerDay);
		Set(l_shop, "m_BottleNameTxt", Txt("BottleName", l_shopObj.transform));
		Set(l_shop, "m_RarityTxt", Txt("Rarity", l_shopObj.transform));
		Set(l_shop, "m_txtTotalBottlesCollected", Txt("Collected", l_shopObj.transform));
		Set(l_shop, "m_itemStatsColors", new Color[] { Color.white, Color.yellow });

		// The grid of items in its scroll view.
		ScrollRect l_scroll = Comp<ScrollRect>("Scroll", l_shopObj.transform);
		RectTransform l_items = Rect("Items", l_scroll.transform);
		Set(l_shop, "m_ItemsScrollRect", l_scroll);
		Set(l_shop, "m_ItemsRectBasis", (RectTransform)l_scroll.transform);
		Set(l_shop, "m_ItemsRectTransform", l_items);
		Set(l_shop, "m_ItemsGridLayoutGroup", l_items.gameObject.AddComponent<GridLayoutGroup>());
		Set(l_shop, "m_itemRectLimit", new Vector2(480f, 1000f));

		// The main button: [0] the ad button, [1] the play graphic whose sprite is play (0) or
		// locked (1).
		GameObject l_button = UIObj("MainButton", l_shopObj.transform);
		Image l_play = Img("Play", l_button.transform);
		Set(l_shop, "m_PlayButtonGfx", new GameObject[] { UIObj("WatchAd", l_button.transform), l_play.gameObject });
		Set(l_shop, "m_buttonIconComponent", l_play);
		Set(l_shop, "m_buttonSprites", new Sprite[] { Spr("shopPlay"), Spr("shopLocked") });

		// The spinning preview in the shop room, one group per rarity in bottleRarity order.
		GameObject l_preview = Obj("ShopPreview", s_world, -453.4f, 461.7f);
		l_preview.SetActive(false);
		Transform l_spin = Obj("Bottle", l_preview.transform).transform;
		Set(l_shop, "m_PreviewObj", l_preview);
		Set(l_shop, "m_PreviewBottleTrans", l_spin);
		Set(l_shop, "m_bottleRarityTransform", System.Array.ConvertAll(BottleGroups(l_spin), g => g.transform));

		// One item per bottle, and a collection strip per rarity counting its items.
		List<ShopItemScript> l_all = new List<ShopItemScript>();
		List<BottleCollectionObj> l_strips = new List<BottleCollectionObj>();
		int[] l_counts = { CommonBottles, RareBottles, SpecialBottles };
		for (int r = 0; r < l_counts.Length; r++)
		{
			bottleRarity l_rarity = (bottleRarity)r;
			BottleCollectionObj l_strip = UIObj(l_rarity + "Strip", l_shopObj.transform).AddComponent<BottleCollectionObj>();
			l_strip.m_QuantityText = Txt("Count", l_strip.transform);
			l_strip.m_ShopItemsToCheck = new List<ShopItemScript>();
			for (int i = 0; i < l_counts[r]; i++)
			{
				int l_ads = (l_rarity == bottleRarity.common && i == ShopAdCommon) ? ShopAdCommonCount : ((l_rarity == bottleRarity.rare && i == ShopAdRare) ? ShopAdRareCount : 0);
				ShopItemScript l_item = ShopItem(l_items, l_rarity, i, l_all.Count, l_ads);
				l_all.Add(l_item);
				l_strip.m_ShopItemsToCheck.Add(l_item);
			}
			l_strips.Add(l_strip);
		}
		Set(l_shop, "m_FlippyStyleShopButtons", l_all);
		l_shop.m_BottleCollectionStrips = l_strips;
	}

	// A grid item: its tint image, lock symbol, ad counter and, for specials, the promo pieces.
	static ShopItemScript ShopItem(Transform p_parent, bottleRarity p_rarity, int p_id, int p_sortedId, int p_ads)
	{
		string l_code = p_rarity + "_" + p_id;
		GameObject l_go = UIObj(l_code, p_parent);
		ShopItemScript l_item = l_go.AddComponent<ShopItemScript>();
		Set(l_item, "m_itemCode", l_code);
		Set(l_item, "m_Rarity", p_rarity);
		Set(l_item, "m_DatabaseId", p_id);
		l_item.m_sortedId = p_sortedId;
		l_item.m_adsAmount = p_ads;
		Set(l_item, "m_ItemButtonImage", l_go.AddComponent<Image>());
		Set(l_item, "m_lockedSymbol", UIObj("Locked", l_go.transform));
		ShopItemWatchAd l_watch = UIObj("WatchAd", l_go.transform).AddComponent<ShopItemWatchAd>();
		Set(l_watch, "m_adsCountText", Txt("Count", l_watch.transform));
		l_item.m_watchAdComponent = l_watch;
		Set(l_item, "m_AdAmountRect", (RectTransform)l_watch.transform);
		if (p_rarity == bottleRarity.special)
		{
			Set(l_item, "m_DownloadTextObj", UIObj("Download", l_go.transform));
			Image l_promo = Img("Promo", l_go.transform);
			Set(l_item, "m_CrossPromoImg", l_promo);
			if (p_id == ShopPromoSpecial)
			{
				l_promo.sprite = Spr("promo");
				Set(l_item, "m_GameLinks", new string[] { "https://example.com/promo-game" });
			}
		}
		return l_item;
	}

	static void ShopLootBox()
	{
		ZLootBoxUnlock l_loot = Obj("LootBoxUnlock", s_root.transform).AddComponent<ZLootBoxUnlock>();
		GameObject l_blocker = UIObj("UnlockRaycastBlocker", s_canvas);
		l_blocker.SetActive(false);
		l_loot.m_RaycastBlockerObj = l_blocker;
		l_loot.m_mainUI = s_gameScene.m_rootMain;
		l_loot.m_scoreUI = s_gameScene.m_rootUIScore;

		// The unlock room: the chest (lid, top and bottom halves: [0] rare, [1] common) and the
		// bottle that flies out of it, showing the unlocked id of its rarity, and the particles.
		GameObject l_room = Obj("UnlockRoom", s_world, -388f, 388f);
		l_room.SetActive(false);
		Shape("Water", l_room.transform).AddComponent<ZWaterMover>();
		l_loot.m_objUnlockScene = l_room;
		l_loot.m_objLootBox = Obj("Chest", l_room.transform);
		l_loot.m_objLootBox.AddComponent<ZRotator>();
		l_loot.m_lootBoxJoint = Obj("Lid", l_loot.m_objLootBox.transform);
		l_loot.m_objUnlockTopBox = ShopChestHalf("Top", l_loot.m_lootBoxJoint.transform);
		l_loot.m_objUnlockBottomBox = ShopChestHalf("Bottom", l_loot.m_objLootBox.transform);
		l_loot.m_objToUnlock = Obj("NewBottle", l_room.transform);
		l_loot.m_objToUnlock.AddComponent<ZRotator>();
		l_loot.m_objToUnlockTrail = Obj("Trail", l_loot.m_objToUnlock.transform);
		l_loot.m_objCommonGrp = BottleGroup("common", CommonBottles, l_loot.m_objToUnlock.transform);
		l_loot.m_objRareGrp = BottleGroup("rare", RareBottles, l_loot.m_objToUnlock.transform);
		l_loot.m_objParticleDust = Particles("Dust", l_room.transform).gameObject;
		l_loot.m_particleImpact = Particles("Impact", l_room.transform).gameObject;
		l_loot.m_objExplosion = Particles("Explosion", l_room.transform).gameObject;
		l_loot.m_objExplosion2 = Particles("Explosion2", l_room.transform).gameObject;
		l_loot.m_particleExplosion = Particles("ChestExplosion", l_room.transform).gameObject;
		l_loot.m_particleCharge = Particles("Charge", l_room.transform).gameObject;
		l_loot.m_objParticle = Particles("Sparkle", l_room.transform).gameObject;
		l_loot.m_objParticleRare = Particles("RareSparkle", l_room.transform).gameObject;

		// The unlock screen: the sliding bar, the banner with its text, the chest button and price.
		GameObject l_ui = UIObj("UnlockScreen", s_canvas);
		l_ui.SetActive(false);
		l_loot.m_rootUnlockObject = l_ui;
		l_loot.m_objYellowBar = UIObj("Bar", l_ui.transform);
		l_loot.m_objShineOverlay = UIObj("Shine", l_loot.m_objYellowBar.transform);
		l_loot.m_txtLootBoxSlide = UIObj("Slide", l_loot.m_objYellowBar.transform);
		l_loot.m_objShopBanner = UIObj("Banner", l_ui.transform);
		l_loot.m_textUnlock = Txt("Text", l_loot.m_objShopBanner.transform);
		l_loot.m_objRareBanner = UIObj("RareBanner", l_loot.m_objShopBanner.transform);
		l_loot.m_textRarity = UIObj("RareTag", l_loot.m_objShopBanner.transform);
		l_loot.m_objButtonToUnlock = UIObj("UnlockButton", l_ui.transform);
		l_loot.m_txtUnlockPrice = Txt("Price", l_loot.m_objButtonToUnlock.transform);
		l_loot.m_objShopButton = UIObj("ShopButton", l_ui.transform);
		l_loot.m_objRareTxt = Txt("RareText", l_ui.transform).gameObject;
		l_loot.m_whiteFlash = UIObj("WhiteFlash", l_ui.transform);

		l_loot.m_audioButton = Clip("unlockButton");
		l_loot.m_audioSlide = Clip("unlockSlide");
		l_loot.m_audioDrop = Clip("unlockDrop");
		l_loot.m_audioIterate = Clip("unlockIterate");
		l_loot.m_audioCelebrate = Clip("unlockCelebrate");
		l_loot.m_audioOpenLock = Clip("unlockOpenLock");
		l_loot.m_audioShine = Clip("unlockShine");
		l_loot.m_audioOpenChest = Clip("unlockOpenChest");
		l_loot.m_audioLights = Clip("unlockLights");
		l_loot.m_audioRareOpenChest = Clip("unlockRareOpenChest");
	}

	// A chest half with its rare look (child 0) and its common look (child 1).
	static GameObject ShopChestHalf(string p_name, Transform p_parent)
	{
		GameObject l_half = Obj(p_name, p_parent);
		Obj("Rare", l_half.transform);
		Obj("Common", l_half.transform);
		return l_half;
	}

	static string[] ShopNames(string p_rarity, int p_count)
	{
		string[] l_names = new string[p_count];
		for (int i = 0; i < p_count; i++)
		{
			l_names[i] = p_rarity + " " + i;
		}
		return l_names;
	}
}

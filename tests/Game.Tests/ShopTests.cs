// The bottle shop, the chest unlock and the bottle collection, driven through the start's scene as
// a player would, then the rules they rest on: the chest price, what a purchase spends and marks,
// the daily ad allowance and the rare/common order of chests.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTestBase
{
	/// <summary>
	/// Choose both equips an owned bottle and, for a locked one, counts as watching an ad (see
	/// WatchAd).
	/// </summary>
	const int Choose = (int)ShopButtonsOption.Choose;

	static GameScene Game
	{
		get { return GameScene.instance; }
	}

	static ShopScene Shop
	{
		get { return ShopScene.instance; }
	}

	static ZLootBoxUnlock Loot
	{
		// Looked up again on every read, so it is null whenever no ZLootBoxUnlock exists.
		get { return UnityEngine.Object.FindObjectOfType<ZLootBoxUnlock>(); }
	}

	static void OpenShop()
	{
		Game.ShowShopScreen(true);
		Wait(0.5f);
	}

	static PopupScript Popup
	{
		get
		{
			// Returns the first PopupScript the host yields, or null when there is none.
			foreach (PopupScript p in Host.All<PopupScript>())
			{
				return p;
			}
			return null;
		}
	}

	static ShopItemScript Item(string p_code)
	{
		return Shop.FlippyStyleShopButtons.Find(i => i.itemCode == p_code);
	}

	// The text of the active Text whose path ends with p_path.
	static string Shown(string p_path)
	{
		// A suffix such as Shop/BottleName matches the active text under that parent; if several
		// match, the first in the host's order wins.
		foreach (Text t in Host.All<Text>())
		{
			if (t.isActiveAndEnabled && Path(t.transform).EndsWith(p_path))
			{
				return t.text;
			}
		}
		return null;
	}

	static string Path(Transform t)
	{
		// Recurses up to the root and joins names with slashes, for example Shop/BottleName for a
		// BottleName under a root named Shop.
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	// The chest a death (or the shop's button) offers, then UNLOCK CHEST and the reveal, which
	// ends in the shop; returns the unlocked bottle's code.
	static string BuyChest()
	{
		Game.CheckUnlockItem();
		Wait(5.5f);
		// The banner reads RARE CHEST or CHEST depending on the chest's rarity.
		Assert.Equal("UNLOCK <color=#FFE86BFF>" + (Loot.m_itemRarity == "rare" ? "RARE CHEST" : "CHEST") + "</color>", Shown("UnlockScreen/Banner/Text"));
		Loot.LootUnlock_Seq6();
		Wait(7.5f);
		return Loot.m_bottleItemID;
	}

	static void WatchAd()
	{
		Shop.ButtonCallback(Choose);
		// Leaves 2.5 s for the ad to finish before the next step.
		Wait(2.5f);
	}

	[Fact]
	public void ChestBoughtWithCoinsUnlocksAndEquipsABottle()
	{
		// Fifty coins is exactly the chest price, so the unlock spends all of them.
		Start(("Hit", 50));
		Game.CheckUnlockItem();
		Wait(5.5f);
		Assert.Equal("UNLOCK <color=#FFE86BFF>CHEST</color>", Shown("UnlockScreen/Banner/Text"));
		Assert.Equal("50", Shown("UnlockScreen/UnlockButton/Price"));
		Loot.LootUnlock_Seq6();
		Wait(7.5f);

		int l_bird = PlayerPrefs.GetInt("currentBird");
		// A common chest gives bottle 1 or 2; it is saved as currentBird with its birdbought key,
		// and the purchase count becomes 1.
		Assert.Contains(l_bird, new[] { 1, 2 });
		Assert.Equal("common", PlayerPrefs.GetString("currentRarity"));
		Assert.Equal(1, PlayerPrefs.GetInt("birdbought" + l_bird));
		Assert.Equal(1, PlayerPrefs.GetInt("currentPurchaseCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("Hit"));
		Assert.True(Shop.gameObject.activeInHierarchy);
		Assert.Equal("COMMON " + l_bird, Shown("Shop/BottleName"));
		NoErrors();
	}

	[Fact]
	public void ShopUnlockButtonAsksForCoinsThenStartsTheChest()
	{
		Start(("Hit", 20));
		OpenShop();
		Shop.ButtonCallback((int)ShopButtonsOption.SpecialBottle);
		// Twenty coins is 50 − 20 = 30 short; button 0 of this window opens the coins IAP popup.
		Assert.Equal("YOU NEED 30 MORE COINS TO UNLOCK A BOTTLE. DO YOU WANT TO BUY SOME COINS?", Shown("NotEnoughCoinsWindow/Text"));
		UnityEngine.Object.FindObjectOfType<BottleNotEnoughCoinsObj>().buttonCallback(0);
		Assert.True(Popup.m_PopupWindows[(int)PopUps.CoinsIAP].activeInHierarchy);
		Popup.ClosePopup();

		// Setting the live field, not the pref, is what lets the same button start the unlock.
		Game.m_currentHits = 50;
		Shop.ButtonCallback((int)ShopButtonsOption.SpecialBottle);
		Wait(5.5f);
		Assert.Equal(GAME_STATE.UNLOCK, Game.m_eState);
		Assert.Equal("UNLOCK <color=#FFE86BFF>CHEST</color>", Shown("UnlockScreen/Banner/Text"));
		NoErrors();
	}

	[Fact]
	public void OpeningTheShopShowsTheCollectionAndTheEquippedBottle()
	{
		Start(("rareBottle0", 1));
		OpenShop();
		Assert.Equal(GAME_STATE.SHOP, Game.m_eState);
		Assert.Equal("SHOP", Game.m_textModeBanner.text);
		// The one owned rare plus the starting common 0 makes 2 of 4 + 2 + 8 = 14; common_3 needs
		// 3 ads.
		Assert.Equal("2/14", Shown("Shop/Collected"));
		Assert.Equal("1 / 4", Shown("commonStrip/Count"));
		Assert.Equal("1 / 2", Shown("rareStrip/Count"));
		Assert.Equal("0 / 8", Shown("specialStrip/Count"));
		Assert.Equal("COMMON 0", Shown("Shop/BottleName"));
		Assert.Equal("3", Shown("common_3/WatchAd/Count"));
		Assert.True(GameObject.Find("ShopPreview").transform.Find("Bottle/common/common_0").gameObject.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void SelectingALockedBottlePreviewsIt()
	{
		Start();
		OpenShop();
		Item("rare_0").UseBottleItem();
		// Locked bottles show ??? and their rarity, and only common_3 offers the watch-ad button;
		// merely selecting one leaves currentBird at 0.
		Assert.Equal("???", Shown("Shop/BottleName"));
		Assert.Equal("RARE", Shown("Shop/Rarity"));
		Assert.False(Shop.transform.Find("MainButton/WatchAd").gameObject.activeSelf);
		Item("common_3").UseBottleItem();
		Assert.Equal("???", Shown("Shop/BottleName"));
		Assert.True(Shop.transform.Find("MainButton/WatchAd").gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("currentBird"));
		NoErrors();
	}

	[Fact]
	public void EquippingAnOwnedBottleAppliesItWhenLeaving()
	{
		Start(("birdbought1", 1));
		OpenShop();
		Item("common_1").UseBottleItem();
		Assert.Equal("COMMON 1", Shown("Shop/BottleName"));
		// Selecting an owned bottle saves it at once; Choose then leaves the shop and swaps the
		// bottle model.
		Assert.Equal(1, PlayerPrefs.GetInt("currentBird"));
		Assert.Equal("common", PlayerPrefs.GetString("currentRarity"));
		Shop.ButtonCallback(Choose);
		Assert.False(Shop.gameObject.activeInHierarchy);
		Assert.True(WaterBottle.Instance.transform.Find("BottleHolder/Bottle/common/common_1").gameObject.activeSelf);
		Assert.False(WaterBottle.Instance.transform.Find("BottleHolder/Bottle/common/common_0").gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void WatchingAdsUnlocksTheAdBottle()
	{
		Start();
		OpenShop();
		Item("common_3").UseBottleItem();
		WatchAd();
		WatchAd();
		// Each ad lowers ads_common_3 from 3, so two ads leave 1; the third unlocks and equips the
		// bottle and resets the count to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("ads_common_3"));
		Assert.Equal("1", Shown("common_3/WatchAd/Count"));
		Assert.Equal(0, PlayerPrefs.GetInt("birdbought3"));
		WatchAd();
		Assert.Equal(0, PlayerPrefs.GetInt("ads_common_3"));
		Assert.Equal(1, PlayerPrefs.GetInt("birdbought3"));
		Assert.Equal(3, PlayerPrefs.GetInt("currentBird"));
		Assert.True(Item("common_3").isUnlocked);
		Assert.Equal("COMMON 3", Shown("Shop/BottleName"));
		NoErrors();
	}

	[Fact]
	public void PromoLinkUnlocksItsSpecialBottle()
	{
		Start();
		OpenShop();
		// Selecting special_7 logs an OpenURL call and unlocks it, while special_0 stays locked
		// with no key written.
		string l_log = Logged(() =>
		{
			Item("special_7").UseBottleItem();
			Item("special_0").UseBottleItem();
		});
		Assert.Contains("OpenURL https://example.com/promo-game", l_log);
		Assert.Equal(1, PlayerPrefs.GetInt("specialBottle7"));
		Assert.False(PlayerPrefs.HasKey("specialBottle0"));
		Assert.Equal("1 / 8", Shown("specialStrip/Count"));
		NoErrors();
	}

	[Fact]
	public void LeavingTheShopReturnsWhereItWasOpened()
	{
		Start();
		OpenShop();
		Shop.Back();
		Assert.Equal(GAME_STATE.START, Game.m_eState);
		Assert.False(Shop.gameObject.activeInHierarchy);

		Game.Play();
		Wait(1f);
		OpenShop();
		Shop.Back();
		Assert.Equal(GAME_STATE.IDLE, Game.m_eState);
		Assert.False(Shop.gameObject.activeInHierarchy);
		Assert.NotEqual("SHOP", Game.m_textModeBanner.text);
		NoErrors();
	}

	[Fact]
	public void NoChestIsOfferedBelowThePrice()
	{
		Start(("Hit", 49));
		Game.CheckUnlockItem();
		Wait(3f);
		// Forty-nine coins is one below the price, so no unlock starts, and setting 50 makes
		// CanUnlockNextBottle true.
		Assert.False(Loot.m_isCurrentlyUnlocking);
		Assert.Equal(GAME_STATE.START, Game.m_eState);
		Assert.Equal(49, PlayerPrefs.GetInt("Hit"));
		Game.m_currentHits = 50;
		Assert.True(Game.CanUnlockNextBottle);
		NoErrors();
	}

	[Fact]
	public void AdAllowanceRunsOutAndComesBackAfterItsDate()
	{
		Start();
		OpenShop();
		Item("rare_1").UseBottleItem();
		WatchAd();
		// The first ad sets the recovery date more than 23 hours ahead.
		Assert.True(Convert.ToDateTime(PlayerPrefs.GetString("dateTimeRecoverShopAds")) > DateTime.Now.AddHours(23));
		WatchAd();
		Assert.Equal(1, PlayerPrefs.GetInt("rareBottle1"));
		Item("common_3").UseBottleItem();
		WatchAd();
		WatchAd();
		// Four ads (two for rare_1, two for common_3) spend the allowance; a fifth attempt opens
		// NoAdsAvailable and leaves ads_common_3 at 1.
		Assert.Equal(0, PlayerPrefs.GetInt("ShopAdsWatchCount"));
		Shop.ButtonCallback(Choose);
		Assert.True(Popup.m_PopupWindows[(int)PopUps.NoAdsAvailable].activeInHierarchy);
		Wait(2.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("ads_common_3"));
		Popup.ClosePopup();

		// Still spent on reopening before the date; back after it.
		Shop.Back();
		OpenShop();
		Item("common_3").UseBottleItem();
		Shop.ButtonCallback(Choose);
		Assert.True(Popup.m_PopupWindows[(int)PopUps.NoAdsAvailable].activeInHierarchy);
		Popup.ClosePopup();
		// Moving the date a minute into the past lets the next shop opening restore the allowance:
		// one ad then finishes common_3 and leaves 3, that is 4 − 1.
		PlayerPrefs.SetString("dateTimeRecoverShopAds", DateTime.Now.AddMinutes(-1).ToString());
		Shop.Back();
		OpenShop();
		Item("common_3").UseBottleItem();
		WatchAd();
		Assert.Equal(1, PlayerPrefs.GetInt("birdbought3"));
		Assert.Equal(3, PlayerPrefs.GetInt("ShopAdsWatchCount"));
		NoErrors();
	}

	// The purchase count picks the chest's rarity (rare on the 2nd of every 7), a rarity with no
	// bottle left gives way to the other, and no chest follows the last one.
	[Theory]
	[InlineData(1, "", "rare_0")]
	[InlineData(2, "birdbought2", "common_1")]
	[InlineData(0, "birdbought1 birdbought2", "rare_0")]
	[InlineData(1, "rareBottle0 birdbought2", "common_1")]
	[InlineData(3, "birdbought1 birdbought2 rareBottle0", null)]
	public void ChestRarityFollowsThePurchaseCount(int p_count, string p_owned, string p_chest)
	{
		// 1000 coins is well above the price, so every case reaches the chest choice; the count
		// and the owned keys are written before Start so the scene reads them. For example, count
		// 2 with birdbought2 owned gives common_1.
		PlayerPrefs.SetInt("Hit", 1000);
		PlayerPrefs.SetInt("currentPurchaseCount", p_count);
		// RemoveEmptyEntries turns an empty owned list into no keys at all.
		foreach (string l_key in p_owned.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			PlayerPrefs.SetInt(l_key, 1);
		}
		Start();
		Game.CheckUnlockItem();
		Wait(2f);
		Assert.Equal(p_chest, Loot.m_bottleItemID);
		NoErrors();
	}
}

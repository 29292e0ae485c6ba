// Ads, in-app purchases and platform services, each driven through the start's scene as a player
// (or the phone) would. The billing stand-in answers every purchase as unpaid; the paid path is
// checked with a store that this file puts in place and takes away again.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests reach the shop and ad flows from Home, with the privacy policy accepted. They check log
/// lines captured with Logged together with prefs and UI text.
/// </summary>
public class IapTests : GameTestBase
{
	// A store that pays for every purchase: only tests put it in place.
	sealed class PaidStore : IStandInStore
	{
		public bool Pay(Product product)
		{
			// Returns true for every product, so any purchase made while this store is in place
			// succeeds.
			return true;
		}
	}

	static GameScene Scene
	{
		get { return GameScene.instance; }
	}

	// A swipe straight up that drops the bottle back on its own platform, and the wait for the retry.
	static void Miss()
	{
		// The 3 s wait covers both the fall and the automatic retry.
		Swipe(540, 400, 540, 600);
		Wait(3f);
	}

	static void Paid(Action p_action)
	{
		// The store is in place only while the action runs. The finally resets it to null even
		// when an assertion inside throws, so the rest of the test does not see it.
		UnityPurchasing.Store = new PaidStore();
		try
		{
			p_action();
		}
		finally
		{
			UnityPurchasing.Store = null;
		}
	}

	static IapController Shop
	{
		// Looked up afresh on each use.
		get { return Find<IapController>(); }
	}

	static string Price(int p_collection)
	{
		// Each collection's price label is a child named Price under CollectionN.
		return Shop.transform.Find("Collection" + p_collection + "/Price").GetComponent<Text>().text;
	}

	[Fact]
	public void RemoveAdsPaidSetsRemoveadsAndDestroysTheBanner()
	{
		// Home runs inside Logged so the log catches the banner being shown at start-up.
		string l_start = Logged(Home);
		Assert.Contains("Ads: banner banner-unit shown", l_start);
		Paid(() =>
		{
			string l_log = Logged(() =>
			{
				Scene.RemoveAds();
				Wait(0.1f);
			});
			Assert.Contains("Ads: banner banner-unit destroyed", l_log);
		});
		// After the paid purchase, the pref and ZAdsMgr's flag are both 1 and no interstitial is
		// available.
		Assert.Equal(1, PlayerPrefs.GetInt("Removeads"));
		Assert.Equal(1, ZAdsMgr.Instance.removeAds);
		Assert.False(ZAdsMgr.Instance.IsInterstitialAvailable());
		NoErrors();
	}

	[Fact]
	public void CoinPackPaidAddsExactlyItsCoins()
	{
		Home();
		int l_coins = PlayerPrefs.GetInt("Hit");
		Paid(() =>
		{
			Scene.OpenIAPWindow();
			// Button 3 is the pack checked here. It adds exactly 4000 coins, and the coin label
			// starts with the new total followed by a slash.
			Find<CoinsIAPController>().ButtonCallback(3);
			Wait(0.1f);
		});
		Assert.Equal(l_coins + 4000, PlayerPrefs.GetInt("Hit"));
		Assert.StartsWith((l_coins + 4000) + "/", Scene.m_textHit.text);
		NoErrors();
	}

	[Fact]
	public void BottleCollectionPaidUnlocksItsBottlesAndShowsSold()
	{
		Home();
		// Menu button 2 opens the bottle shop.
		Scene.menuButtonCallback(2);
		Assert.Equal("$5.00", Price(1));
		Paid(() =>
		{
			// Buying collection 1 records its IAP id and sets birdbought2. Its label turns to SOLD
			// and its button stops responding. Collection 0 keeps its price and birdbought1 stays
			// 0.
			Shop.BottleIapButton(1);
			Wait(0.1f);
		});
		Assert.Equal(1, PlayerPrefs.GetInt(ZGameMgr.instance.IAP_ID_FOODBOTTLES));
		Assert.Equal(1, PlayerPrefs.GetInt("birdbought2"));
		Assert.Equal("SOLD", Price(1));
		Assert.False(Shop.transform.Find("Collection1").GetComponent<Button>().interactable);
		Assert.Equal("$5.00", Price(0));
		Assert.Equal(0, PlayerPrefs.GetInt("birdbought1"));
		NoErrors();
	}

	[Fact]
	public void UnpaidPurchasesAndRestoreChangeNothing()
	{
		Home();
		int l_coins = PlayerPrefs.GetInt("Hit");
		// Four purchases from four different places plus a restore are made while every purchase
		// comes back unpaid, and each one logs its failure.
		string l_log = Logged(() =>
		{
			Scene.RemoveAds();
			Scene.BuyCoins();
			Scene.menuButtonCallback(2);
			Shop.BottleIapButton(0);
			Shop.CoinIapButton(5);
			Wait(0.1f);
			Scene.RestoreAds();
		});
		Assert.Contains("Billing: purchase of iap.removeads failed", l_log);
		Assert.Contains("Billing: purchase of iap.coin2 failed", l_log);
		Assert.Contains("Billing: purchase of iap.classicbottles failed", l_log);
		Assert.Contains("Billing: purchase of iap.coin6 failed", l_log);
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", l_log);
		Assert.DoesNotContain("banner-unit destroyed", l_log);
		Assert.Equal(0, PlayerPrefs.GetInt("Removeads"));
		Assert.Equal(l_coins, PlayerPrefs.GetInt("Hit"));
		// HasKey is false, which shows that a failed purchase does not even store a 0.
		Assert.False(PlayerPrefs.HasKey(ZGameMgr.instance.IAP_ID_CLASSICBOTTLES));
		Assert.Equal(0, PlayerPrefs.GetInt("birdbought1"));
		Assert.Equal("$5.00", Price(0));
		NoErrors();
	}

	[Fact]
	public void IapShopOpensFreezingTimeAndClosesRestoringTheHomeScreen()
	{
		Home();
		// Opening the shop sets Time.timeScale to 0 and the banner. Escape with one frame closes
		// it, restores a timeScale of 1 and returns to START.
		Scene.menuButtonCallback(2);
		Assert.True(Shop.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("IAP SHOP", Scene.m_textModeBanner.text);
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.False(Shop.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(string.Empty, Scene.m_textModeBanner.text);
		Assert.Equal(GAME_STATE.START, Scene.m_eState);
		NoErrors();
	}

	[Fact]
	public void CrossPromotionShowsOnTheHomeScreenAndCloses()
	{
		string l_log = Logged(() =>
		{
			Home();
			Wait(1f);
		});
		Assert.Contains("Ads: Tapdaq native ad for crosspromo shown", l_log);
		ZCrossPromotionManager l_promo = Find<ZCrossPromotionManager>();
		Assert.True(l_promo.isCrossPromoVisible);
		// Passing false closes the promo, and a second later it is no longer visible.
		l_promo.CrossPromoButtonCallback(false);
		Wait(1f);
		Assert.False(l_promo.isCrossPromoVisible);
		NoErrors();
	}

	[Fact]
	public void TheInterstitialWaitsForSevenDeathsAndAMinuteOfPlayThenAMissOffersTheRewardedVideo()
	{
		Home();
		// One step to the right selects mode 1 before play.
		Scene.SwitchMode(true);
		Wait(0.5f);
		Scene.Play();
		// Seven deaths raise the ad counter (it starts at 2) past 7, but a minute has not passed yet.
		string l_early = Logged(() =>
		{
			for (int i = 0; i < 7; i++)
			{
				Miss();
			}
		});
		Assert.Equal(7, PlayerPrefs.GetInt("attempts"));
		Assert.DoesNotContain("interstitial-unit shown", l_early);
		// The seven misses took 21 s of waits. With these 45 s, 66 s have passed, so the eighth
		// miss shows the interstitial.
		Wait(45f);
		Assert.Contains("Ads: interstitial interstitial-unit shown", Logged(Miss));
		// The ninth miss offers the rewarded video. Its button plays the video to the end, and the
		// coin total reaches 20.
		Miss();
		Assert.Equal("WATCH VIDEO", Find<ZRewardsMgr>().m_textDisplay.text);
		string l_video = Logged(() =>
		{
			Find<ZRewardsMgr>().ActionButton();
			Wait(3.5f);
		});
		Assert.Contains("Ads: video rewardedVideo Finished", l_video);
		Assert.Equal(20, PlayerPrefs.GetInt("Hit"));
		NoErrors();
	}

	[Fact]
	public void TheSupportPopupAnsweredNoPlaysNoVideo()
	{
		Home();
		// The dialog answer is set before the popup opens, so the popup is answered No at once and
		// no video follows.
		Host.DialogAnswer = "No";
		string l_log = Logged(() =>
		{
			ZAdsMgr.Instance.ShowAdPopup();
			Wait(1f);
		});
		Assert.Contains("answered No", l_log);
		Assert.DoesNotContain("rewardedVideo shown", l_log);
		NoErrors();
	}

	[Fact]
	public void SignInThenScoresAndAchievementsArePostedAndTheirBoardsOpen()
	{
		string l_start = Logged(Home);
		Assert.Contains("PlayGames: signed in as local player", l_start);
		Assert.Contains("PlayGames: score 0 reported to LEADERBOARD_ID_TOTAL_TROPHIES", l_start);
		Scene.Play();
		Wait(0.5f);
		string l_land = Logged(() =>
		{
			LandingSwipe();
			Wait(3f);
		});
		Assert.Contains("PlayGames: achievement ACHIEVEMENT_ID_24 progress", l_land);
		// The board name comes from the current mode, so the assertion follows whichever mode is
		// selected. A miss after reaching level 2 reports a score of 2.
		string l_board = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_AndroidLb;
		Assert.Contains("PlayGames: score 2 reported to " + l_board, Logged(Miss));
		string l_open = Logged(() =>
		{
			Scene.OpenLeaderboard();
			Scene.OpenAchievements();
		});
		Assert.Contains("PlayGames: leaderboard " + l_board + " shown", l_open);
		Assert.Contains("PlayGames: achievements shown", l_open);
		NoErrors();
	}

	[Fact]
	public void AnalyticsLogsThePlayTheLevelStartAndTheFailure()
	{
		string l_log = Logged(() =>
		{
			Home();
			Scene.Play();
			Wait(0.5f);
			Miss();
		});
		Assert.Contains("Analytics: SetUserId flippybottle", l_log);
		Assert.Contains("Analytics: LogEvent level_start level_1 = 0", l_log);
		Assert.Contains("Analytics: LogEvent mode_play_count level = 1", l_log);
		Assert.Contains("Analytics: LogEvent level_failed level_1 = 1", l_log);
		NoErrors();
	}

	[Fact]
	public void NotificationsAreScheduledOnPauseAndClearedOnResume()
	{
		Home();
		string l_paused = Logged(() =>
		{
			Host.Pause(true);
			Host.Frame();
		});
		// Splitting on the call text gives one more piece than there are calls, hence the −1.
		// Pausing must set seven notifications and cancel none.
		Assert.Equal(7, l_paused.Split("UnityNotificationManager.SetNotification(").Length - 1);
		Assert.Contains("SetNotification(1, 7200000, Flippy Bottle Extreme!, " + ZGameMgr.instance.INSTANT_NOTIFICATION_MESSAGE, l_paused);
		Assert.DoesNotContain("CancelNotification", l_paused);
		string l_resumed = Logged(() =>
		{
			Host.Pause(false);
			Host.Frame();
		});
		// Resuming cancels notification 1.
		Assert.Contains("UnityNotificationManager.CancelNotification(1)", l_resumed);
		NoErrors();
	}

	[Fact]
	public void AMasterFlipShowsTheShareButtonAndSharingSendsTheScreenshot()
	{
		Home();
		Scene.Play();
		Wait(0.5f);
		Assert.False(Scene.m_btnInGameShare.activeSelf);
		// The landing in this flow shows the share button. Sharing writes the screenshot under
		// persistentDataPath and passes that file, with the subject, to the share call.
		LandingSwipe();
		Wait(3f);
		Assert.True(Scene.m_btnInGameShare.activeSelf);
		string l_log = Logged(() =>
		{
			Scene.SharePhoto();
			Wait(0.1f);
		});
		string l_file = Path.Combine(Application.persistentDataPath, "archereagle_screenshot.png");
		Assert.True(File.Exists(l_file));
		Assert.Contains("Share: \"\" file " + l_file + " url  subject #bottleflip (image/png)", l_log);
		NoErrors();
	}

	[Fact]
	public void RateUsFollowLikeAndMoreGamesOpenTheirPages()
	{
		Home();
		// Each of the four buttons logs one OpenURL.
		string l_log = Logged(() =>
		{
			Scene.RateUs();
			Scene.FollowUs();
			Scene.LikeUs();
			Scene.MoreGames();
		});
		Assert.Contains("OpenURL https://store.example/android/rate", l_log);
		Assert.Contains("OpenURL https://social.example/follow", l_log);
		Assert.Contains("OpenURL https://social.example/like", l_log);
		Assert.Contains("OpenURL https://store.example/developer", l_log);
		NoErrors();
	}

	[Fact]
	public void TheGetGameOfferOpensTheOtherGamesPageOnce()
	{
		Home();
		Scene.SwitchMode(true);
		Wait(0.5f);
		Scene.Play();
		// Zeroing m_currentCrossPromoTime makes this miss offer the other game (GET GAME), where
		// the earlier test was offered the video. Taking the offer opens that page and stores 1
		// under m_gamesPref + "0".
		Find<ZRewardsMgr>().m_currentCrossPromoTime = 0f;
		Swipe(540, 400, 540, 600);
		WaitFor(() => Scene.m_objectMiss.activeSelf, 3f);
		Assert.Equal("GET GAME", Find<ZRewardsMgr>().m_text.text);
		Assert.Equal("OUR OTHER GAME", Find<ZRewardsMgr>().m_textDisplay.text);
		Assert.Contains("OpenURL https://store.example/android/other-game", Logged(() => Find<ZRewardsMgr>().ActionButton()));
		Assert.Equal(1, PlayerPrefs.GetInt(ZRewardsMgr.m_gamesPref + "0"));
		NoErrors();
	}
}

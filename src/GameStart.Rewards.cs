/*
 * The start, scene 1, the rewards part: trophies, badges, the rewards button and the daily
 * reward. It builds the badge button and its trophy counter, the next-trophy panel, the popup with
 * its five windows (the badges window first), the trophy and badge animation with its coins, the
 * pooled bonus coins, ZRewardsMgr with its 17 offers and the rewards button, and the daily piggy
 * bank over the Bounds floor it breaks on.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameStart
{
	// Popup window 1 (PopUps.CoinsIAP); the IAP part adds CoinsIAPController to it.
	internal static GameObject s_coinsPopupWindow;

	// The total trophies each badge needs, BRONZE to DIAMOND, as RewardsCoinAnimation awards them.
	static readonly int[] s_badgeTrophies = { 5, 50, 100, 150, 200 };

	static partial void BuildRewards()
	{
		BadgeMenuUIScript l_badgeButton = RewardsBadgeButton();
		RewardsNextTrophyPanel();
		RewardsPopup();
		RewardsCoinAnimationPanel(l_badgeButton);
		RewardsSingleCoins();
		RewardsManager();
		RewardsDaily();

		// Counts the seconds played towards specialBottle5.
		Obj("TotalTimeChecker", s_root.transform).AddComponent<totalTimeChecker>();
	}

	// The top-bar badge button (BadgeMenuUIScript), the trophy counter it moves, and the badge hint.
	static BadgeMenuUIScript RewardsBadgeButton()
	{
		GameObject l_button = UIObj("BadgeButton", s_canvas);
		BadgeMenuUIScript l_badge = l_button.AddComponent<BadgeMenuUIScript>();
		Set(l_badge, "m_highlightImg", Img("Highlight", l_button.transform));
		Set(l_badge, "m_BadgeImage", Img("Badge", l_button.transform));
		Set(l_badge, "m_lineDivisions", new GameObject[] { UIObj("Line0", l_button.transform), UIObj("Line1", l_button.transform) });
		Sprite[] l_badges = new Sprite[6];
		for (int i = 0; i < l_badges.Length; i++)
		{
			l_badges[i] = Spr("Badge" + i);
		}
		Set(l_badge, "m_BadgesImg", l_badges);

		RectTransform l_trophies = Rect("Trophies", l_button.transform);
		Img("TrophyIcon", l_trophies).gameObject.AddComponent<StarScaler>();
		Set(l_badge, "m_totalTrophiesTxt", Txt("Total", l_trophies));
		s_gameScene.m_BadgesTrophyRect = l_trophies;
		Set(s_gameScene, "m_BadgeButtonUI", l_badge);

		GameObject l_hint = UIObj("BadgeHint", s_canvas);
		Txt("Text", l_hint.transform).text = "SEE YOUR BADGES";
		l_hint.SetActive(false);
		s_gameScene.m_TrophyBadgeTutorialObj = l_hint;
		return l_badge;
	}

	// "score / next threshold", a fill bar and the trophy number.
	static void RewardsNextTrophyPanel()
	{
		GameObject l_panelObj = UIObj("NextTrophyPanel", s_canvas);
		NextTrophyPanel l_panel = l_panelObj.AddComponent<NextTrophyPanel>();
		Set(l_panel, "m_barColors", new Color[] { new Color(1f, 0.8f, 0.2f, 1f), new Color(0.3f, 0.9f, 0.3f, 1f) });
		Set(l_panel, "m_RectTransform", (RectTransform)l_panelObj.transform);
		Set(l_panel, "m_TrophiesCountText", Txt("Count", l_panelObj.transform));
		Set(l_panel, "m_TrophyNumberText", Txt("Number", l_panelObj.transform));
		Set(l_panel, "m_TrophyBarImage", Img("Bar", l_panelObj.transform));
		Set(s_gameScene, "m_NextTrophyPanel", l_panel);
	}

	// The popup (inactive) and its windows, indexed by PopUps; each window starts hidden.
	static void RewardsPopup()
	{
		GameObject l_popupObj = UIObj("Popup", s_canvas);
		PopupScript l_popup = l_popupObj.AddComponent<PopupScript>();
		Transform l_parent = l_popupObj.transform;

		GameObject l_notEnough = UIObj("NotEnoughCoinsWindow", l_parent);
		Set(l_notEnough.AddComponent<BottleNotEnoughCoinsObj>(), "m_bodyText", Txt("Text", l_notEnough.transform));
		GameObject l_noAds = UIObj("NoAdsWindow", l_parent);
		Txt("Text", l_noAds.transform).text = "NO ADS AVAILABLE";
		GameObject l_changeLog = UIObj("ChangeLogWindow", l_parent);
		Txt("Text", l_changeLog.transform).text = "CHANGE LOG";
		s_coinsPopupWindow = UIObj("CoinsWindow", l_parent);

		l_popup.m_PopupWindows = new GameObject[] { RewardsBadgesWindow(l_parent), s_coinsPopupWindow, l_notEnough, l_noAds, l_changeLog };
		foreach (GameObject l_window in l_popup.m_PopupWindows)
		{
			l_window.SetActive(false);
		}
		l_popupObj.SetActive(false);
		Set(s_gameScene, "m_PopupObject", l_popup);
	}

	// Popup window 0: five badge bars and the next award.
	static GameObject RewardsBadgesWindow(Transform p_parent)
	{
		GameObject l_windowObj = UIObj("BadgesWindow", p_parent);
		FlippyBadgesWindow l_window = l_windowObj.AddComponent<FlippyBadgesWindow>();

		// The bar type is private to FlippyBadgesWindow, as in the scene file.
		System.Type l_barType = typeof(FlippyBadgesWindow).GetNestedType("BadgeBarStatus", BindingFlags.NonPublic);
		System.Array l_bars = System.Array.CreateInstance(l_barType, s_badgeTrophies.Length);
		for (int i = 0; i < s_badgeTrophies.Length; i++)
		{
			CanvasGroup l_group = Comp<CanvasGroup>("Bar" + i, l_windowObj.transform);
			object l_bar = System.Activator.CreateInstance(l_barType);
			Set(l_bar, "m_BadgeGroup", l_group);
			Set(l_bar, "m_glowObject", UIObj("Glow", l_group.transform));
			Set(l_bar, "m_BarImage", Img("BarBack", l_group.transform));
			Set(l_bar, "m_ReqText", Txt("Required", l_group.transform));
			Set(l_bar, "m_BadgeImage", Img("Badge", l_group.transform));
			Set(l_bar, "m_TrophiesBar", Img("Fill", l_group.transform));
			Set(l_bar, "m_badgePoints", s_badgeTrophies[i]);
			Set(l_bar, "m_trophiesMax", s_badgeTrophies[i]);
			l_bars.SetValue(l_bar, i);
		}
		Set(l_window, "m_BadgeBars", l_bars);
		// Text: current, complete, locked. Fill: locked, complete.
		Color l_grey = new Color(0.5f, 0.5f, 0.5f, 1f), l_green = new Color(0.3f, 0.9f, 0.3f, 1f);
		Set(l_window, "m_textColors", new Color[] { Color.white, l_green, l_grey });
		Set(l_window, "m_fillColors", new Color[] { l_grey, l_green });

		Set(l_window, "m_BadgeAwardsTxt", Txt("AwardsTitle", l_windowObj.transform));
		CanvasGroup l_awards = Comp<CanvasGroup>("NextAwards", l_windowObj.transform);
		Set(l_window, "m_NextBadgeAwardsCgroup", l_awards);
		Set(l_window, "m_MultiplierTxt", Txt("Multiplier", l_awards.transform));
		Set(l_window, "m_PlusCoinsTxt", Txt("Coins", l_awards.transform));
		GameObject l_more = UIObj("MoreBadges", l_windowObj.transform);
		Txt("Text", l_more.transform).text = "MORE BADGES SOON";
		Set(l_window, "m_MoreBadgesTxt", l_more);

		Set(s_gameScene, "m_FlippyBadgesWindow", l_window);
		return l_windowObj;
	}

	// The trophy window, the badge window (BadgeRewardWindow) and the reward coin burst.
	static void RewardsCoinAnimationPanel(BadgeMenuUIScript p_badgeButton)
	{
		GameObject l_animObj = UIObj("RewardsCoinAnimation", s_canvas);
		Transform l_parent = l_animObj.transform;
		RewardsCoinAnimation l_anim = l_animObj.AddComponent<RewardsCoinAnimation>();
		Set(l_anim, "m_audioCoinGroup", Clip("CoinGroup"));
		Set(l_anim, "m_audioCelebrate", Clip("Celebrate"));
		Set(l_anim, "m_PlunkSound", Clip("Plunk"));

		Set(l_anim, "m_RaycastBlocker", Img("RaycastBlocker", l_parent));
		Image l_dark = Img("DarkOverlay", l_parent);
		l_dark.gameObject.SetActive(false);
		Set(l_anim, "m_objDarkOverlay", l_dark);
		Image l_white = Img("WhiteOverlay", l_parent);
		l_white.gameObject.SetActive(false);
		Set(l_anim, "m_objWhiteOverlay", l_white);
		ParticleSystem l_fx = Particles("Fx", l_parent);
		l_fx.gameObject.SetActive(false);
		Set(l_anim, "m_objParticleSystemFx", l_fx);
		Text l_coinsText = Txt("CoinsText", l_parent);
		l_coinsText.gameObject.SetActive(false);
		Set(l_anim, "m_getCoinsText", l_coinsText);
		GameObject l_desc = UIObj("RewardDesc", l_parent);
		Set(l_anim, "m_RewardDesc", l_desc.AddComponent<RewardDescScript>());
		l_desc.SetActive(false);

		// Its 13-entry direction list places at most 13 coins.
		CoinParticle[] l_coins = new CoinParticle[5];
		for (int i = 0; i < l_coins.Length; i++)
		{
			l_coins[i] = RewardsCoin(UIObj("Coin" + i, l_parent));
		}
		Set(l_anim, "m_CoinObjects", l_coins);

		// Trophy: the window fades in, the trophy drops, then flies to the top-bar trophy icon.
		CanvasGroup l_trophyWindow = Comp<CanvasGroup>("TrophyWindow", l_parent);
		Set(l_anim, "m_NewTrophyWindow", l_trophyWindow);
		Set(l_anim, "m_TrophyNumText", Txt("TrophyNumber", l_trophyWindow.transform));
		Set(l_anim, "m_TrophyLights", Rect("TrophyLights", l_trophyWindow.transform));
		l_trophyWindow.gameObject.SetActive(false);
		Image l_trophy = Img("Trophy", l_parent);
		l_trophy.gameObject.SetActive(false);
		Set(l_anim, "m_trophyTransform", l_trophy.transform);
		Set(l_anim, "m_referenceUITrophy", s_gameScene.m_BadgesTrophyRect.Find("TrophyIcon"));

		// Badge: the window (BadgeRewardWindow) with its buttons, and the badge that flies to the
		// badge button.
		GameObject l_badgeWindow = UIObj("BadgeWindow", l_parent);
		Set(l_anim, "m_BadgeWindowObj", l_badgeWindow.transform);
		Set(l_anim, "m_badgeCanvasGroup", l_badgeWindow.AddComponent<CanvasGroup>());
		BadgeRewardWindow l_reward = l_badgeWindow.AddComponent<BadgeRewardWindow>();
		Set(l_reward, "m_BadgeGotTxt", Txt("Title", l_badgeWindow.transform));
		Set(l_reward, "m_CoinsTxt", Txt("Coins", l_badgeWindow.transform));
		Set(l_anim, "m_badgeButtonsGroup", Comp<CanvasGroup>("Buttons", l_badgeWindow.transform));
		l_badgeWindow.SetActive(false);
		Image l_badge = Img("BadgeGet", l_parent);
		Set(l_anim, "m_BadgeGetRect", l_badge.transform);
		Set(l_anim, "m_BadgeImageComponent", l_badge);
		Set(l_anim, "m_BadgeLights", Rect("BadgeLights", l_badge.transform));
		l_badge.gameObject.SetActive(false);
		Set(l_anim, "m_BadgeReferenceRect", p_badgeButton.transform.Find("Badge"));
	}

	// A pooled coin (inactive) with its trail.
	static CoinParticle RewardsCoin(GameObject p_coinObj)
	{
		CoinParticle l_coin = p_coinObj.AddComponent<CoinParticle>();
		Set(l_coin, "m_TrailRenderer", p_coinObj.AddComponent<TrailRenderer>());
		p_coinObj.SetActive(false);
		return l_coin;
	}

	// The coins a score or the bonus coin sends flying to the counter.
	static void RewardsSingleCoins()
	{
		GameObject l_groupObj = Obj("SingleCoinGroup", s_world);
		List<CoinParticle> l_coins = new List<CoinParticle>();
		for (int i = 0; i < 5; i++)
		{
			l_coins.Add(RewardsCoin(Obj("Coin" + i, l_groupObj.transform)));
		}
		Set(l_groupObj.AddComponent<SingleCoinGroup>(), "m_listOfCoins", l_coins);
	}

	// ZRewardsMgr: the 17 offers, the mode suggestions and the rewards button (inactive).
	static void RewardsManager()
	{
		GameObject l_mgrObj = UIObj("Rewards", s_canvas);
		ZRewardsMgr l_mgr = l_mgrObj.AddComponent<ZRewardsMgr>();

		// Times in seconds of play. SHARE, SHOP, CHANGEMODE and LEADERBOARD are never offered.
		Color l_blue = new Color(0.2f, 0.5f, 1f, 1f), l_green = new Color(0.2f, 0.8f, 0.3f, 1f), l_orange = new Color(1f, 0.6f, 0.1f, 1f), l_purple = new Color(0.6f, 0.3f, 0.9f, 1f);
		l_mgr.m_rewardNewChar = RewardsData(REWARD_TYPES.SHOP, "NEW BOTTLE", 0, 600, 600, l_orange);
		l_mgr.m_rewardShop = RewardsData(REWARD_TYPES.SHOP, "SHOP", 0, 600, 600, l_orange);
		l_mgr.m_rewardShare = RewardsData(REWARD_TYPES.SHARE, "SHARE", 0, 600, 600, l_blue);
		l_mgr.m_rewardLeaderboard = RewardsData(REWARD_TYPES.LEADERBOARD, "LEADERBOARD", 0, 600, 600, l_blue);
		l_mgr.m_rewardChangeMode = RewardsData(REWARD_TYPES.CHANGEMODE, "CHANGE MODE", 0, 600, 600, l_purple);
		l_mgr.m_rewardWatchVideo = RewardsData(REWARD_TYPES.WATCHVIDEO, "WATCH VIDEO", 20, 60, 120, l_green);
		l_mgr.m_rewardShowDailyRewards = RewardsData(REWARD_TYPES.SHOW_DAILY_REWARDS, "DAILY REWARDS", 0, 60, 300, l_orange);
		l_mgr.m_rewardCheckOtherModes = RewardsData(REWARD_TYPES.CHECK_OTHER_MODES, "CHECK MODES", 0, 120, 300, l_purple);
		l_mgr.m_rewardRateUs = RewardsData(REWARD_TYPES.RATEUS, "RATE US", 50, 180, 300, l_orange);
		l_mgr.m_rewardLikeUs = RewardsData(REWARD_TYPES.LIKEUS, "LIKE US", 50, 240, 300, l_blue);
		l_mgr.m_rewardSubscribe = RewardsData(REWARD_TYPES.SUBSCRIBE, "SUBSCRIBE", 50, 300, 300, l_blue);
		l_mgr.m_rewardFollowTwitch = RewardsData(REWARD_TYPES.FOLLOW_TWITCH, "FOLLOW US ON TWITCH", 50, 360, 300, l_purple);
		l_mgr.m_rewardMoreGames = RewardsData(REWARD_TYPES.MOREGAMES, "MORE GAMES", 0, 420, 300, l_green);
		l_mgr.m_rewardFollowUs = RewardsData(REWARD_TYPES.FOLLOWUS, "FOLLOW US", 50, 480, 300, l_blue);
		l_mgr.m_rewardLikeFlippyBottleFb = RewardsData(REWARD_TYPES.LIKEFLIPPYPAGE, "LIKE OUR PAGE", 50, 540, 300, l_blue);
		l_mgr.m_rewardInApp = RewardsData(REWARD_TYPES.INAPP, "BUY COINS", 0, 600, 600, l_green);
		l_mgr.m_rewardDownloadForBottle = RewardsData(REWARD_TYPES.DOWNLOADGAMEBOTTLE, "GET GAME", 0, 300, 600, l_orange);

		// One game of the studio to offer with GET GAME.
		DownloadGameStruct l_game = new DownloadGameStruct();
		l_game.m_GameName = "OUR OTHER GAME";
		l_game.m_gameIcon = Spr("OtherGameIcon");
		l_game.m_AndroidLink = "https://store.example/android/other-game";
		l_game.m_AppleLink = "https://store.example/ios/other-game";
		Set(l_mgr, "m_DownloadGamesList", new DownloadGameStruct[] { l_game });
		Set(l_mgr, "listOfModesToPrioritize", new List<GameModes> { GameModes.Endless, GameModes.Free });
		Set(l_mgr, "listOfModesSecondPriority", new List<GameModes> { GameModes.Zen, GameModes.Space });
		l_mgr.m_objectShop = s_gameScene.m_objectShop;
		l_mgr.m_audioButton = Clip("RewardsButton");

		GameObject l_button = UIObj("RewardsButton", l_mgrObj.transform);
		Image l_outer = l_button.AddComponent<Image>();
		Set(l_mgr, "m_RewardsOuterImg", l_outer);
		Set(l_mgr, "m_RewardsInnerImg", Img("Inner", l_button.transform));
		l_mgr.m_imageIcon = Img("Icon", l_button.transform);
		l_mgr.m_text = Txt("Text", l_button.transform);
		l_mgr.m_textDisplay = Txt("Display", l_button.transform);
		NotificationScaler l_notification = Img("Notification", l_button.transform).gameObject.AddComponent<NotificationScaler>();
		l_notification.m_time = 0.5f;
		l_notification.m_scale = new Vector3(0.2f, 0.2f, 0f);
		l_mgr.m_objectButtons = l_button;
		l_button.SetActive(false);
		s_gameScene.m_RewardsButtonRect = (RectTransform)l_button.transform;
	}

	static ZRewardData RewardsData(REWARD_TYPES p_type, string p_name, int p_value, int p_initial, int p_recurring, Color p_color)
	{
		ZRewardData l_data = new ZRewardData();
		l_data.types = p_type;
		l_data.displayName = p_name;
		l_data.icon = Spr("Reward" + p_type);
		l_data.rewardValue = p_value;
		l_data.timeInitial = p_initial;
		l_data.timeReccuring = p_recurring;
		l_data.baseColor = p_color;
		l_data.highlightColor = Color.white;
		l_data.m_innerColors = new Color[] { Color.white, p_color };
		return l_data;
	}

	// The DailyRewards singleton (active, so that Instance finds it), its piggy bank (hidden until
	// Initialize) and the Bounds floor below the pig, away from the play area.
	static void RewardsDaily()
	{
		GameObject l_dailyObj = Obj("DailyRewards", s_world, 0f, -200f);
		DailyRewards l_daily = l_dailyObj.AddComponent<DailyRewards>();

		GameObject l_pigObj = Obj("Pig", l_dailyObj.transform);
		l_pigObj.AddComponent<Rigidbody2D>();
		Box(l_pigObj, 4f, 4f);
		DailyRewardPig l_pig = l_pigObj.AddComponent<DailyRewardPig>();
		ParticleSystem l_hit = Particles("PigHit", l_dailyObj.transform);
		l_hit.gameObject.SetActive(false);
		Set(l_pig, "m_particleHit", l_hit);
		ParticleSystem l_shake = Particles("PigShake", l_dailyObj.transform);
		l_shake.gameObject.SetActive(false);
		Set(l_pig, "m_particleShake", l_shake);
		Set(l_pig, "m_dailyRewardInstance", l_daily);
		Set(l_pig, "m_audioFlip", Clip("PigFlip"));
		Set(l_pig, "m_audioBreak", Clip("PigBreak"));
		Set(l_pig, "m_audioCelebrate", Clip("PigCelebrate"));
		Set(l_pig, "m_audioShakeCoin", Clip("PigShakeCoin"));
		l_pigObj.SetActive(false);
		Set(l_daily, "m_piggyBank", l_pig);

		// The pig waits at local y -10 (DailyRewardPig.Reset), 4 units above this floor.
		GameObject l_floor = Obj("PigFloor", l_dailyObj.transform, 0f, -17f);
		l_floor.tag = "Bounds";
		Box(l_floor, 40f, 2f);
	}
}

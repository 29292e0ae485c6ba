// Trophies, badges, the rewards button and the daily reward, driven through the start's scene as a
// player would, then the rules they rest on: the trophy index past the last threshold, a badge paid
// once, the offer order of the rewards button and the daily reward due once a day.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A newly added reward is best checked in the player flow, through Start, Play and the swipes, and
/// then, where timing matters, in the rule tests further down that set timers or call the managers
/// directly.
/// </summary>
public class RewardsTests : GameTestBase
{
	static GameScene Game
	{
		get { return GameScene.instance; }
	}

	/// <summary>
	/// Each of these accessors reads the singleton at every access, so it always refers to the
	/// scene that the current test's Start created.
	/// </summary>
	static ZRewardsMgr Rewards
	{
		get { return ZRewardsMgr.instance; }
	}

	static RewardsCoinAnimation Anim
	{
		get { return RewardsCoinAnimation.Instance; }
	}

	/// <summary>
	/// Starts a run and leaves half a second before the first swipe.
	/// </summary>
	static void Play()
	{
		Game.Play();
		Wait(0.5f);
	}

	// A flick that lands on the next platform; a short one that misses (see CoreTests).
	static void Land()
	{
		LandingSwipe();
		Wait(3f);
	}

	/// <summary>
	/// A swipe from (540,500) to (570,620) is too short to reach the platform; waiting up to three
	/// seconds for the miss object means callers see the state that follows the miss.
	/// </summary>
	static void Miss()
	{
		Swipe(540, 500, 570, 620);
		WaitFor(() => Game.m_objectMiss.activeSelf, 3f);
	}

	/// <summary>
	/// Searches inactive children too, because of the true argument, and returns the first Text
	/// whose object name matches exactly, or null when none does; with duplicate names the first in
	/// hierarchy order wins.
	/// </summary>
	static Text Named(string p_name, Transform p_root)
	{
		foreach (Text l_text in p_root.GetComponentsInChildren<Text>(true))
		{
			if (l_text.name == p_name)
			{
				return l_text;
			}
		}
		return null;
	}

	/// <summary>
	/// Finds a text under the coin animation's object by name, even while that object is hidden.
	/// </summary>
	static Text AnimText(string p_name)
	{
		return Named(p_name, Anim.transform);
	}

	static GameObject RewardsButton
	{
		get { return Rewards.m_objectButtons; }
	}

	// The daily reward's saved date set to the day before today.
	static void DailyRewardPaidYesterday()
	{
		DateTimeOffset l_yesterday = DateTimeOffset.Now.AddDays(-1);
		// The saved value is a comma-separated triple: a 1, then yesterday's Unix seconds, then
		// yesterday's day of year, so the daily reward can come due today.
		PlayerPrefs.SetString("dailyRewardDate", "1," + l_yesterday.ToUnixTimeSeconds() + "," + l_yesterday.DayOfYear);
	}

	[Fact]
	public void TheBonusCoinTouchedByTheBottlePaysACoinThatFliesToTheCounter()
	{
		Start();
		Play();
		Game.m_objectCoin.transform.position = WaterBottle.Instance.transform.position;
		Game.m_objectCoin.SetActive(true);
		Wait(0.1f);
		// The saved Hit count changes as soon as the coin is touched, but the counter text only
		// reads 1/50 once the flying coin arrives, which is why the test waits 1.5 s.
		Assert.False(Game.m_objectCoin.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Hit"));
		Wait(1.5f);
		Assert.Equal("1/50", Game.m_textHit.text);

		// Six more in quick succession, more than the coins in flight at once: each pays.
		for (int i = 0; i < 6; i++)
		{
			Game.m_objectCoin.transform.position = WaterBottle.Instance.transform.position;
			Game.m_objectCoin.SetActive(true);
			Wait(0.05f);
		}
		Assert.Equal(7, PlayerPrefs.GetInt("Hit"));
		Wait(1.5f);
		Assert.Equal("7/50", Game.m_textHit.text);
		NoErrors();
	}

	[Fact]
	public void ALevelModeTrophyIsWonAtItsThresholdAtOnce()
	{
		// Level 2 resumed: the landing reaches level 3, Level's first threshold.
		Start(("BestLevel", 2));
		Play();
		Land();
		// The trophy count and the animation's number both change on the landing itself, before
		// any miss ends the run.
		Assert.Equal(1, PlayerPrefs.GetInt("Trophy0Count"));
		Assert.Equal("1", AnimText("TrophyNumber").text);
		Assert.True(Anim.IsAnimating);
		WaitFor(() => !Anim.IsAnimating, 8f);
		// Once the animation ends, the total in the badges panel reads 1, and one trophy is too
		// few for a badge, so BadgeIndex stays 0.
		Assert.Equal("1", Named("Total", Game.m_BadgesTrophyRect).text);
		Assert.Equal(0, PlayerPrefs.GetInt("BadgeIndex"));
		NoErrors();
	}

	[Fact]
	public void AHighScoreTrophyIsShownWhenTheRunEnds()
	{
		Start(("Mode", (int)GameModes.Free));
		Play();
		for (int i = 0; i < 3; i++)
		{
			Swipe(540, 500, 540, 720);
			Wait(3f);
		}
		// After three landings the Trophy6Count trophy is counted but flagged not to interrupt
		// play: no animation runs until the miss, and the flag clears once it has been shown.
		Assert.Equal(1, PlayerPrefs.GetInt("Trophy6Count"));
		Assert.True(Game.m_winTrophyNoInterrupt);
		Assert.False(Anim.IsAnimating);
		Miss();
		WaitFor(() => Anim.IsAnimating, 3f);
		Assert.Equal("1", AnimText("TrophyNumber").text);
		WaitFor(() => !Anim.IsAnimating, 8f);
		Assert.False(Game.m_winTrophyNoInterrupt);
		NoErrors();
	}

	[Fact]
	public void TheFifthTrophyWinsTheBronzeBadgeAndItsRewards()
	{
		// Four saved trophies plus the one this landing earns (level 3) make 4 + 1 = 5, enough for
		// the first badge.
		Start(("Trophy6Count", 4), ("BestLevel", 2));
		Play();
		Land();
		WaitFor(() => AnimText("Title").gameObject.activeInHierarchy, 8f);
		Assert.Equal("YOU WIN BRONZE BADGE!", AnimText("Title").text);
		Assert.Equal("+100", AnimText("Coins").text);
		// The rewards are saved as soon as the title shows: badge index 1, special bottle 0, coin
		// multiplier 2 and 100 coins.
		Assert.Equal(1, PlayerPrefs.GetInt("BadgeIndex"));
		Assert.Equal(1, PlayerPrefs.GetInt("specialBottle0"));
		Assert.Equal(2, PlayerPrefs.GetInt("CoinMultiplier"));
		Assert.Equal(100, PlayerPrefs.GetInt("Hit"));

		Wait(3f);
		Anim.ButtonCallback(0);
		WaitFor(() => !Anim.IsAnimating, 4f);
		Assert.False(AnimText("Title").gameObject.activeInHierarchy);
		// The counter text reaches 100/50 only after button 0 dismisses the title and the
		// animation finishes.
		Assert.Equal("100/50", Game.m_textHit.text);
		NoErrors();
	}

	[Fact]
	public void TheBadgesWindowShowsEachBadgeAndTheNextAward()
	{
		// With seven trophies and the first badge already paid, bar 0 reads COMPLETE, bar 1 counts
		// 7 toward 50, and the next award is +200 coins with a 3X multiplier, one above the saved
		// 2.
		Start(("Trophy6Count", 7), ("BadgeIndex", 1), ("CoinMultiplier", 2));
		Game.BadgeButtonUI.buttonCallback(0);
		Transform l_window = Game.PopupObject.m_PopupWindows[0].transform;
		Assert.True(l_window.gameObject.activeInHierarchy);
		// Opening the window stops game time; button 2 closes the popup and sets the scale back to
		// 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("COMPLETE", Named("Required", l_window.Find("Bar0")).text);
		Assert.Equal("7 / 50", Named("Required", l_window.Find("Bar1")).text);
		Assert.Equal("+200", Named("Coins", l_window).text);
		Assert.Equal("3X COIN", Named("Multiplier", l_window).text);
		Assert.Equal(1, PlayerPrefs.GetInt("badgeTutorial"));

		l_window.GetComponent<FlippyBadgesWindow>().ButtonCallback(2);
		Assert.False(Game.PopupObject.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void MilestoneSpecialBottlesComeWithTimeAndFailures()
	{
		// These values sit one below 50·60·60·100 = 18,000,000 seconds and one below 1,000,000
		// failures; the test expects the 1.1 s wait to unlock specialBottle5 and the single miss
		// to unlock specialBottle6.
		Start(("totalSecondsPlayed", 50 * 60 * 60 * 100 - 1), ("UniversalFailures", 999999));
		Wait(1.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("specialBottle5"));
		Play();
		Miss();
		Assert.Equal(1, PlayerPrefs.GetInt("specialBottle6"));
		NoErrors();
	}

	[Fact]
	public void TheRewardsButtonAfterARunPaysAWatchedVideoWhenOnline()
	{
		Start(("BestLevel", 3));
		Play();
		// A minute of play before the miss makes the video offer due; the offline test zeroes its
		// timer instead.
		Wait(60f);
		Miss();
		Assert.True(RewardsButton.activeSelf);
		Assert.Equal("EARN +20", Rewards.m_text.text);
		Assert.Equal("WATCH VIDEO", Rewards.m_textDisplay.text);
		Rewards.ActionButton();
		// ActionButton hides the button at once, but the 20 coins only land a second later, with
		// the animation.
		Assert.False(RewardsButton.activeSelf);
		Wait(1f);
		Assert.Equal(20, PlayerPrefs.GetInt("Hit"));
		Assert.Equal("+20", AnimText("CoinsText").text);
		Assert.False(Game.m_objectNoInternet.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheRewardsButtonShowsTheNoInternetNoticeWhenOffline()
	{
		// Reachability is set before Start so the scene starts offline; the button then shows the
		// notice and pays nothing.
		Host.InternetReachable = false;
		Start(("BestLevel", 3));
		Play();
		// The video offer is due (the online test waits for it).
		Rewards.m_currentIncentifiedAdsTime = 0f;
		Miss();
		Rewards.ActionButton();
		Wait(1f);
		Assert.True(Game.m_objectNoInternet.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Hit"));
		NoErrors();
	}

	[Fact]
	public void TheDailyRewardPiggyBankBreaksOnTheFloorAndPays()
	{
		DailyRewardPaidYesterday();
		Start(("BestLevel", 3), ("rewardShowDailyRewards", 1));
		Play();
		// Due with the video offer, which it comes before.
		Rewards.m_currentShowDailyRewardsTime = 0f;
		Rewards.m_currentIncentifiedAdsTime = 0f;
		Miss();
		Assert.Equal(REWARD_TYPES.SHOW_DAILY_REWARDS, Rewards.m_currentRewardType);
		Assert.Equal("EARN COINS", Rewards.m_text.text);
		Assert.Equal("DAILY REWARDS", Rewards.m_textDisplay.text);
		Rewards.ActionButton();
		DailyRewardPig l_pig = Find<DailyRewardPig>();
		Assert.True(l_pig.gameObject.activeSelf);
		// Flipping the pig breaks it, and by the time it hides 100 coins are saved.
		l_pig.Flip();
		WaitFor(() => !l_pig.gameObject.activeSelf, 3f);
		Assert.Equal(100, PlayerPrefs.GetInt("Hit"));
		// Not due twice in one day: once the coins have flown, with both offers due again, the
		// video comes up.
		Wait(3f);
		Rewards.m_currentShowDailyRewardsTime = 0f;
		Rewards.m_currentIncentifiedAdsTime = 0f;
		Miss();
		Assert.Equal(REWARD_TYPES.WATCHVIDEO, Rewards.m_currentRewardType);
		NoErrors();
	}

	[Fact]
	public void AfterManyTriesTheRewardsButtonSuggestsAnotherMode()
	{
		Start(("BestLevel", 3), ("Attempts0", 25));
		Play();
		// The suggestion is due; the video offer, which comes first, was taken a moment ago.
		Rewards.m_currentCheckOtherModesTime = 0f;
		Rewards.m_currentIncentifiedAdsTime = 180f;
		Miss();
		Assert.Equal(REWARD_TYPES.CHECK_OTHER_MODES, Rewards.m_currentRewardType);
		// The first text decides which branch is checked: CHECK MODES opens mode select; otherwise
		// ActionButton is expected to switch to one of Endless, Free, Zen or Space and name that
		// mode in the second text.
		bool l_modeSelect = Rewards.m_text.text == "CHECK MODES";
		Rewards.ActionButton();
		Wait(0.5f);
		if (l_modeSelect)
		{
			Assert.True(Game.m_ModeSelectController.gameObject.activeSelf);
		}
		else
		{
			Assert.Equal("TOO HARD?", Rewards.m_text.text);
			Assert.Contains(Game.GetCurrentMode(), new[] { (int)GameModes.Endless, (int)GameModes.Free, (int)GameModes.Zen, (int)GameModes.Space });
			Assert.Equal("TRY " + ((GameModes)Game.GetCurrentMode()).ToString().ToUpper() + " MODE", Rewards.m_textDisplay.text);
		}
		NoErrors();
	}

	[Fact]
	public void TheBadgeHintShowsAtHomeAndTheBadgeButtonHidesIt()
	{
		Start(("Trophy6Count", 1));
		Play();
		// Escape returns to the start screen, where one trophy is enough to show the badge hint.
		Host.Key(KeyCode.Escape);
		Wait(0.5f);
		Assert.Equal(GAME_STATE.START, Game.m_eState);
		Assert.True(Game.m_TrophyBadgeTutorialObj.activeSelf);
		Game.BadgeButtonUI.buttonCallback(0);
		Assert.False(Game.m_TrophyBadgeTutorialObj.activeSelf);
		NoErrors();
	}

	[Fact]
	public void NoTrophyIsSoughtPastTheLastThreshold()
	{
		Start(("Trophy0Count", 8));
		Play();
		Land();
		// Eight Level trophies is past the last threshold: a landing scores 2 but adds no trophy,
		// shows no next-trophy panel and runs no animation.
		Assert.Equal("2", Game.m_textScore.text);
		Assert.Equal(8, PlayerPrefs.GetInt("Trophy0Count"));
		Assert.False(Game.NextTrophyPanel.gameObject.activeSelf);
		Assert.False(Anim.IsAnimating);
		NoErrors();
	}

	[Fact]
	public void ABadgeIsPaidOnceAndNotAgain()
	{
		Start(("Trophy6Count", 5));
		// The second call with the same five trophies must not pay again, so the coins stay at 100
		// and the multiplier at 2 rather than doubling.
		Anim.SetNextTrophyObjective(false);
		Anim.SetNextTrophyObjective(false);
		Assert.Equal(1, PlayerPrefs.GetInt("BadgeIndex"));
		Assert.Equal(100, PlayerPrefs.GetInt("Hit"));
		Assert.Equal(2, PlayerPrefs.GetInt("CoinMultiplier"));
		NoErrors();
	}

	[Fact]
	public void TheRewardsButtonOffersInItsPriorityOrder()
	{
		DailyRewardPaidYesterday();
		Start(("rewardShowDailyRewards", 1), ("Attempts0", 25));
		// The two arrays are parallel: timer i belongs to offer i, and both are listed in the
		// priority the button is expected to follow.
		string[] l_timers = { "m_currentShowDailyRewardsTime", "m_currentIncentifiedAdsTime", "m_currentCheckOtherModesTime", "m_currentRateUsTime", "m_currentLikeUsTime", "m_currentSubscribeTime", "m_currentFollowTwitchTime", "m_currentMoreGamesTime", "m_currentFollowUsTime", "m_currentLikeFlippyBottleFbTime", "m_currentInAppTime" };
		REWARD_TYPES[] l_order = { REWARD_TYPES.SHOW_DAILY_REWARDS, REWARD_TYPES.WATCHVIDEO, REWARD_TYPES.CHECK_OTHER_MODES, REWARD_TYPES.RATEUS, REWARD_TYPES.LIKEUS, REWARD_TYPES.SUBSCRIBE, REWARD_TYPES.FOLLOW_TWITCH, REWARD_TYPES.MOREGAMES, REWARD_TYPES.FOLLOWUS, REWARD_TYPES.LIKEFLIPPYPAGE, REWARD_TYPES.INAPP };
		// Round i can only pass if the manager picks the highest-priority due offer, so swapping
		// entries here, or changing the manager's order, makes the matching round fail.
		for (int i = 0; i < l_order.Length; i++)
		{
			// Every offer not yet made is due; each one made has restarted its own wait.
			for (int j = i; j < l_timers.Length; j++)
			{
				// The fields are found by name through reflection, so renaming one makes GetField
				// return null and SetValue throw.
				typeof(ZRewardsMgr).GetField(l_timers[j]).SetValue(Rewards, 0f);
			}
			Rewards.ShowRewardSuccess();
			Assert.Equal(l_order[i], Rewards.m_currentRewardType);
			Assert.True(RewardsButton.activeSelf);
		}
		NoErrors();
	}
}

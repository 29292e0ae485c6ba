// Menus and screens: mode select, the corner button, settings, credits, popups, the back key, the
// update log, the cheats, the debug keys and the legacy unlock screen, each driven through the
// start's scene as a player (or the phone) would.
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests reach each screen from Home and press buttons by calling their callbacks. They check
/// visibility, banner text, game state and Time.timeScale.
/// </summary>
public class MenusTests : GameTestBase
{
	static GameScene Scene
	{
		get { return GameScene.instance; }
	}

	/// <summary>
	/// Each call is one key press handled in exactly one frame.
	/// </summary>
	static void Escape()
	{
		Host.Key(KeyCode.Escape);
		Host.Frame(FrameTime);
	}

	/// <summary>
	/// Adds a name filter to the base Find&lt;T&gt;(). Returns the first component of type T with
	/// that name, or null if there is none.
	/// </summary>
	static T Find<T>(string p_name) where T : Component
	{
		foreach (T c in Host.All<T>())
		{
			if (c.name == p_name)
			{
				return c;
			}
		}
		return null;
	}

	[Fact]
	public void ModeSelectPicksAModeByItsEntryAndClosesHome()
	{
		// A three-frame icon sheet for Zen, read when the entries are made; the entry shows its
		// middle frame.
		Sprite[] l_frames = new Sprite[3];
		for (int i = 0; i < 3; i++)
		{
			// The sheet is registered before Home because the entries read it when they are built.
			// Clearing the keys afterwards shows that an entry keeps the sprite it already took.
			l_frames[i] = Resources.Load<Sprite>("Art/zenFrame" + i);
			Resources.Register("ModeSheets/zen/" + i, l_frames[i]);
		}
		Home();
		for (int i = 0; i < 3; i++)
		{
			Resources.Register("ModeSheets/zen/" + i, null);
		}
		Scene.ShowModeSelect();
		Wait(0.5f);
		Assert.Equal(GAME_STATE.MODE_SELECT, Scene.m_eState);
		// The mode select holds 25 entries, one per mode.
		Assert.Equal(25, Scene.m_ModeSelectController.GetComponentsInChildren<ModeSelectButton>().Length);
		Assert.Same(l_frames[1], Find<ModeSelectButton>("Zen").transform.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite);

		// Picking Zen selects mode 3, saves it to the Mode pref, and moves the selected mark from
		// Level to Zen.
		Find<ModeSelectButton>("Zen").ModeButtonCallback();
		Wait(0.5f);
		Assert.Equal(3, Scene.GetCurrentMode());
		Assert.Equal(3, PlayerPrefs.GetInt("Mode"));
		Assert.True(Find<ModeSelectButton>("Zen").SelectedGfx.activeSelf);
		Assert.False(Find<ModeSelectButton>("Level").SelectedGfx.activeSelf);

		// The corner button closes the mode select and returns to START.
		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		Assert.False(Scene.m_ModeSelectController.gameObject.activeSelf);
		Assert.Equal(GAME_STATE.START, Scene.m_eState);
		NoErrors();
	}

	[Fact]
	public void ModeSelectOpenedDuringPlayReturnsToPlay()
	{
		Home();
		Scene.Play();
		Wait(0.5f);
		Scene.ShowModeSelect();
		Wait(0.5f);
		// When the mode select was opened from play, Escape returns to IDLE rather than to home.
		Escape();
		Wait(0.2f);
		Assert.False(Scene.m_ModeSelectController.gameObject.activeSelf);
		Assert.Equal(GAME_STATE.IDLE, Scene.m_eState);
		NoErrors();
	}

	[Fact]
	public void CornerButtonOpensSettingsAtHomeAndGoesHomeDuringPlay()
	{
		Home();
		// At home the corner button toggles settings: the first press opens it with the banner
		// SETTINGS, and the second closes it and clears the banner. During play the same button
		// goes home.
		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		Assert.True(Scene.m_SettingsObject.gameObject.activeSelf);
		Assert.Equal("SETTINGS", Scene.m_textModeBanner.text);
		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		Assert.False(Scene.m_SettingsObject.gameObject.activeSelf);
		Assert.Equal(string.Empty, Scene.m_textModeBanner.text);

		Scene.Play();
		Wait(0.5f);
		Assert.Equal(GAME_STATE.IDLE, Scene.m_eState);
		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		Assert.Equal(GAME_STATE.START, Scene.m_eState);
		NoErrors();
	}

	[Fact]
	public void MusicToggleWritesThePrefAndStopsAndPlaysTheMusic()
	{
		Home();
		AudioSource l_music = Find<AudioSource>("Music");
		// The source named Music plays at home. The toggle writes MusicOn and stops or restarts
		// that source.
		Assert.True(l_music.isPlaying);

		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		Find<SettingToggle>("MusicToggle").ToggleChange();
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
		Assert.False(Scene.m_MusicOn);
		Assert.False(l_music.isPlaying);

		Find<SettingToggle>("MusicToggle").ToggleChange();
		Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
		Assert.True(l_music.isPlaying);
		NoErrors();
	}

	[Fact]
	public void SoundToggleWritesThePrefAndSilencesEffects()
	{
		Home();
		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		Find<SettingToggle>("SoundToggle").ToggleChange();
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		Assert.False(Scene.m_SoundOn);
		AudioClip l_effect = Resources.Load<AudioClip>("Art/menusTestEffect");
		// With sound off, PlaySFX puts the clip on no source; once sound is back on, one source
		// carries the clip.
		ZAudioMgr.Instance.PlaySFX(l_effect, false);
		Assert.DoesNotContain(ZAudioMgr.Instance.GetComponents<AudioSource>(), s => s.clip == l_effect);

		Find<SettingToggle>("SoundToggle").ToggleChange();
		Assert.True(Scene.m_SoundOn);
		ZAudioMgr.Instance.PlaySFX(l_effect, false);
		Assert.Contains(ZAudioMgr.Instance.GetComponents<AudioSource>(), s => s.clip == l_effect);
		NoErrors();
	}

	[Fact]
	public void EffectsAreDroppedWhileEverySourceLoopsAndAStoppedLoopDoesNotLoopAgain()
	{
		Home();
		AudioSource[] l_sources = ZAudioMgr.Instance.GetComponents<AudioSource>();
		AudioClip l_loop = Resources.Load<AudioClip>("Art/menusTestLoop");
		// One looping play per source fills every source. The extra plays through each overload,
		// and the shop button's sound, find no free source.
		for (int i = 0; i < l_sources.Length; i++)
		{
			ZAudioMgr.Instance.PlaySFX(l_loop, true);
		}
		ZAudioMgr.Instance.PlaySFX(l_loop, true);
		ZAudioMgr.Instance.PlaySFX(l_loop, true, 1.5f);
		ZAudioMgr.Instance.PlaySFX(l_loop, 1.5f);
		Scene.menuButtonCallback(2);
		Assert.True(Find<IapController>().gameObject.activeSelf);
		Find<IapController>().ButtonCallback(0);

		// After StopSFX and one short effect, none of the sources is playing 0.1 s later.
		ZAudioMgr.Instance.StopSFX(l_loop);
		ZAudioMgr.Instance.PlaySFX(Resources.Load<AudioClip>("Art/menusTestEffect"), 0.5f, 1f);
		Wait(0.1f);
		Assert.DoesNotContain(l_sources, s => s.isPlaying);
		NoErrors();
	}

	[Fact]
	public void SettingsFaqAndPrivacyLink()
	{
		Home();
		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		// Settings button 0 shows the FAQ and button 1 opens the privacy policy page.
		Assert.Contains("Show FAQ", Logged(() => Scene.m_SettingsObject.ButtonCallback(0)));
		Assert.Contains("OpenURL https://studio.example/privacy-policy/", Logged(() => Scene.m_SettingsObject.ButtonCallback(1)));
		NoErrors();
	}

	[Fact]
	public void CreditsOpenTheirSocialLinksAndCloseWithTheCornerButton()
	{
		Home();
		Scene.menuButtonCallback(1);
		Wait(0.2f);
		Assert.True(Scene.m_CreditsObject.gameObject.activeSelf);
		Assert.Equal("CREDITS", Scene.m_textModeBanner.text);
		// Credits buttons 1 and 4 each open a social page.
		Assert.Contains("OpenURL https://twitter.com/samplestudio", Logged(() => Scene.m_CreditsObject.ButtonCallback(1)));
		Assert.Contains("OpenURL https://www.youtube.com/SampleStudio", Logged(() => Scene.m_CreditsObject.ButtonCallback(4)));
		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		Assert.False(Scene.m_CreditsObject.gameObject.activeSelf);
		// With credits closed, the corner button at home opens settings again.
		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		Assert.True(Scene.m_SettingsObject.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void PopupsFreezeTimeExceptTheChangeLogAndCloseReleasesIt()
	{
		Home();
		Scene.InitiatePopUp(PopUps.NoAdsAvailable);
		Assert.Equal(0f, Time.timeScale);
		// Time.time is read again after 0.5 s of frames and must not have moved while timeScale is
		// 0.
		float l_time = Time.time;
		Wait(0.5f);
		Assert.Equal(l_time, Time.time);
		Scene.PopupObject.ClosePopup();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Scene.PopupObject.gameObject.activeSelf);

		// The change log opens without freezing time, and only its own window is active.
		Scene.InitiatePopUp(PopUps.ShowChangeLog);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Scene.PopupObject.m_PopupWindows[(int)PopUps.ShowChangeLog].activeSelf);
		Assert.False(Scene.PopupObject.m_PopupWindows[(int)PopUps.NoAdsAvailable].activeSelf);
		NoErrors();
	}

	[Fact]
	public void EscapeClosesTheTopmostScreenFirstThenQuitsFromHome()
	{
		Home();
		Scene.UpperLeftButton.ButtonPressed();
		Wait(0.2f);
		Scene.menuButtonCallback(1);
		Wait(0.2f);
		// Three screens are stacked: settings, then credits on top, then a popup. Each Escape
		// closes the topmost one, and only the fourth, pressed on bare home, asks to quit.
		Scene.InitiatePopUp(PopUps.NoAdsAvailable);

		Escape();
		Assert.False(Scene.PopupObject.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Scene.m_CreditsObject.gameObject.activeSelf);
		Escape();
		Assert.False(Scene.m_CreditsObject.gameObject.activeSelf);
		Assert.True(Scene.m_SettingsObject.gameObject.activeSelf);
		Escape();
		Assert.False(Scene.m_SettingsObject.gameObject.activeSelf);
		Assert.False(Host.QuitRequested);
		Escape();
		Assert.True(Host.QuitRequested);
		NoErrors();
	}

	[Fact]
	public void EscapeDuringPlayGoesHome()
	{
		Home();
		Scene.Play();
		Wait(0.5f);
		// During play, Escape goes home and does not ask to quit.
		Escape();
		Assert.Equal(GAME_STATE.START, Scene.m_eState);
		Assert.False(Host.QuitRequested);
		NoErrors();
	}

	[Fact]
	public void ResumeRestoresTime()
	{
		Home();
		// Time is frozen by hand first; Resume must set timeScale back to 1 and clear the pause
		// flag.
		Time.timeScale = 0f;
		Scene.Resume();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ZGameMgr.instance.isPause);
		NoErrors();
	}

	[Fact]
	public void UpdateLogShowsOnAMajorVersionBumpWithoutFreezing()
	{
		// A stored version of 0 shows the change log at start-up, and the stored version becomes
		// 1.
		PlayerPrefs.SetFloat("UpdateVersion", 0f);
		Home();
		Assert.True(Scene.PopupObject.gameObject.activeSelf);
		Assert.True(Scene.PopupObject.m_PopupWindows[(int)PopUps.ShowChangeLog].activeSelf);
		Assert.Equal(1f, PlayerPrefs.GetFloat("UpdateVersion"));
		Assert.Equal(1f, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void UpdateLogReadsTheVersionAlikeInACommaDecimalLocale()
	{
		CultureInfo l_culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, yet the stored 1 must still read as the current
		// version, so no change log shows. The finally restores the culture even if Home throws.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			PlayerPrefs.SetFloat("UpdateVersion", 1f);
			Home();
		}
		finally
		{
			CultureInfo.CurrentCulture = l_culture;
		}
		Assert.False(Scene.PopupObject.m_PopupWindows[(int)PopUps.ShowChangeLog].activeSelf);
		Assert.Equal(1f, PlayerPrefs.GetFloat("UpdateVersion"));
		NoErrors();
	}

	[Fact]
	public void ModeTutorialShowsOnPlayAndHidesOnTheFirstPress()
	{
		Home();
		// Shoot mode's tutorial is panel 1. A press with one frame hides it.
		Scene.ForceChangeMode((int)GameModes.Shoot);
		Scene.Play();
		Wait(1f);
		Assert.True(Scene.m_newTutorialPanels[1].activeSelf);
		Host.Pointer(true, 540f, 900f);
		Host.Frame(FrameTime);
		Assert.False(Scene.m_newTutorialPanels[1].activeSelf);
		NoErrors();
	}

	[Fact]
	public void CheatsAddCoinsChangeModeAndSimulateAFlip()
	{
		Home();
		int l_hits = PlayerPrefs.GetInt("Hit");
		// Menu button 99 adds 10000 coins within a second.
		Scene.menuButtonCallback(99);
		Wait(1f);
		Assert.Equal(l_hits + 10000, PlayerPrefs.GetInt("Hit"));

		// ForceChangeMode switches modes without the arrows; mode 0 is put back before Play.
		Scene.ForceChangeMode(1);
		Assert.Equal(1, Scene.GetCurrentMode());
		Scene.ForceChangeMode(0);
		Scene.Play();
		Wait(0.5f);
		int l_level = Scene.GetLevel();
		// Given 4 s, SimulateFlip raises the level by exactly one.
		Scene.SimulateFlip();
		Wait(4f);
		Assert.Equal(l_level + 1, Scene.GetLevel());
		NoErrors();
	}

	[Fact]
	public void KeyPOpensTheLegacyUnlockScreenThroughToPlay()
	{
		Home();
		ZUnlockManager l_unlock = Object.FindObjectOfType<ZUnlockManager>();
		// Key P with one frame opens the unlock screen, which offers the unlock at 1 flip.
		Host.Key(KeyCode.P);
		Host.Frame(FrameTime);
		Assert.True(l_unlock.m_rootUnlock.activeSelf);
		Assert.Equal("UNLOCK NOW!", l_unlock.m_textPaninda.text);
		Assert.Equal("1 FLIPS", l_unlock.m_textUnlockText.text);

		// After the 5 s animation the label reads UNLOCKED!, child 1 replaces child 0 and the play
		// button shows. Playing from there closes the screen and enters IDLE.
		l_unlock.UnlockBirdAnim();
		Wait(5f);
		Assert.Equal("UNLOCKED!", l_unlock.m_textPaninda.text);
		Assert.True(l_unlock.m_rootUnlockObject.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(l_unlock.m_rootUnlockObject.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(l_unlock.m_objectUnlockPlayButton.activeSelf);

		l_unlock.PlayFromUnlock();
		Assert.False(l_unlock.m_rootUnlock.activeSelf);
		Assert.Equal(GAME_STATE.IDLE, Scene.m_eState);
		NoErrors();
	}

	[Fact]
	public void KeyJInPlayBringsInTheNextCityBackground()
	{
		StartGame();
		Scene.Play();
		Wait(0.5f);
		// No next city is set before J is pressed; one frame after J it is active.
		Assert.Null(ParallaxBg.instance.m_nextCity);
		Host.Key(KeyCode.J);
		Host.Frame(FrameTime);
		Assert.True(ParallaxBg.instance.m_nextCity.activeSelf);
		NoErrors();
	}
}

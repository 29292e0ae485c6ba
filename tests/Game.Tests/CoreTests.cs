// The core jobs in Level mode, through the start's scene: start-up, privacy, home, play, flip,
// land and score, best, miss, retry, tries, coins and the mode arrows.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots a fresh game through the base class, waits past the splash, and checks the
/// prefs, UI text and states that the Level mode flow leaves behind. Each test ends by requiring
/// that no error was logged.
/// </summary>
public class CoreTests : GameTestBase
{
	// A short swipe lands the bottle on its side; a straight-up one brings it back onto its own
	// platform.
	static void ShortSwipe() { Swipe(540, 500, 570, 620); }

	static GameScene Game { get { return GameScene.instance; } }

	[Fact]
	public void FirstLaunchShowsThePrivacyPanelAndAcceptingItIsRemembered()
	{
		StartGame();
		Assert.Equal(1, PlayerPrefs.GetInt("birdbought0"));
		Assert.Equal("common", PlayerPrefs.GetString("currentRarity"));
		ZPrivacyMgr privacy = Find<ZPrivacyMgr>();
		Assert.True(privacy.gameObject.activeInHierarchy);
		// Button 0 is pressed before button 1. The checks below run only after both, and they
		// expect the acceptance stored as PrivacyOk 1 and the panel hidden.
		privacy.buttonCallback(0);
		privacy.buttonCallback(1);
		Assert.Equal(1, PlayerPrefs.GetInt("PrivacyOk"));
		Assert.False(privacy.gameObject.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void PlayFromHomeStartsLevelModeWithItsTutorial()
	{
		StartGame();
		Assert.Equal(GAME_STATE.START, Game.m_eState);
		Game.Play();
		// Half a second lets Play move the state from START to IDLE before the state is read.
		Wait(0.5f);
		Assert.Equal(GAME_STATE.IDLE, Game.m_eState);
		Assert.Equal("LEVEL MODE", Game.m_textTries2.text);
		Assert.True(Game.m_objectTutorialArrow.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ALandingSwipeScoresSavesTheBestAndPaysACoin()
	{
		StartGame();
		Game.Play();
		Wait(0.5f);
		LandingSwipe();
		Wait(3f);
		// One landing moves play from level 1 to level 2. So the score label and BestLevel both
		// read 2, Hit gains one coin, and PerfectTries0 becomes 1.
		Assert.Equal("2", Game.m_textScore.text);
		Assert.Equal(2, PlayerPrefs.GetInt("BestLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Hit"));
		Assert.Equal(1, PlayerPrefs.GetInt("PerfectTries0"));
		Assert.False(Game.m_objectMiss.activeSelf);
		NoErrors();
	}

	[Fact]
	public void AMissShowsAMissWordCountsATryAndRetriesByItself()
	{
		// 99 deaths saved by earlier launches: this one makes 100 and unlocks the attempts
		// achievement.
		Start(("attempts", 99));
		Game.Play();
		Wait(0.5f);
		// The miss runs inside Logged so that the achievement line written when the death count
		// reaches 100 can be searched for.
		string l_miss = Logged(() =>
		{
			ShortSwipe();
			WaitFor(() => Game.m_objectMiss.activeSelf, 2f);
		});
		// The miss word is drawn from fourteen phrases, so only membership is checked.
		Assert.Contains(Game.m_textMiss.text, new[] { "Miss!", "Woops!", "Oh no!", "No!", "Argh!", "Nooo!", "Ow!", "Too Bad!", "D'oh!", "Ouch!", "Aww!", "Almost!", "Bam!", "Pow!" });
		Assert.Equal(1, PlayerPrefs.GetInt("Attempts0"));
		Assert.Equal(100, PlayerPrefs.GetInt("attempts"));
		Assert.Contains("PlayGames: achievement ACHIEVEMENT_ID_01", l_miss);
		// A further 2 s covers the automatic retry. The state is back to IDLE, the miss word is
		// hidden, the bottle is upright (isFlipped 0) and one try is shown.
		Wait(2f);
		Assert.Equal(GAME_STATE.IDLE, Game.m_eState);
		Assert.False(Game.m_objectMiss.activeSelf);
		Assert.Equal(0, WaterBottle.Instance.isFlipped);
		Assert.Equal("TRIES 1", Game.m_textTries2.text);
		NoErrors();
	}

	[Fact]
	public void LandingBackOnTheSamePlatformIsAMissAndTriesAddUp()
	{
		StartGame();
		Game.Play();
		Wait(0.5f);
		// A straight-up drag drops the bottle back on its own platform. That counts as a miss and
		// sets Attempts0 to 1.
		Swipe(540, 500, 540, 640);
		Wait(3f);
		Assert.Equal(1, PlayerPrefs.GetInt("Attempts0"));
		ShortSwipe();
		Wait(3f);
		Assert.Equal("TRIES 2", Game.m_textTries2.text);
		LandingSwipe();
		Wait(3f);
		// After two misses a landing leaves Attempts0 at 0, so a landing clears the count.
		Assert.Equal(0, PlayerPrefs.GetInt("Attempts0"));
		NoErrors();
	}

	[Fact]
	public void TheArrowsChangeTheModeAndItsLabels()
	{
		StartGame();
		// Worked example: from mode 0, a step forward goes to 1, with IMPOSSIBLE as the next label
		// and LEVEL as the previous one. Two steps back then go 1 → 0 → 24, wrapping to the last
		// mode, whose next label is LEVEL again.
		Game.SwitchMode(true);
		Wait(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
		Assert.Equal("IMPOSSIBLE", Game.m_textNextMode.text);
		Assert.Equal("LEVEL", Game.m_textPrevMode.text);
		Assert.Equal("HIGHSCORE", Game.m_textLevel.text);
		Game.SwitchMode(false);
		Game.SwitchMode(false);
		Wait(0.2f);
		Assert.Equal(24, PlayerPrefs.GetInt("Mode"));
		Assert.Equal("LEVEL", Game.m_textNextMode.text);
		NoErrors();
	}

	[Fact]
	public void TheFirstPressHidesTheTutorialHandArrowAndText()
	{
		StartGame();
		Game.Play();
		Wait(0.5f);
		GameObject l_hand = Game.m_scriptTutorialHand.gameObject;
		// The arrow's position is taken here and compared 0.2 s later, which shows that the arrow
		// is animating.
		Vector3 l_arrowAt = Game.m_objectTutorialArrow.transform.position;
		Wait(0.2f);
		Assert.NotEqual(l_arrowAt, Game.m_objectTutorialArrow.transform.position);
		Assert.True(l_hand.activeInHierarchy);
		Assert.True(Game.m_objectTextTutorial.activeInHierarchy);
		// One press and a single frame are enough to hide the hand, the arrow and the tutorial
		// text.
		Host.Pointer(true, 540, 500);
		Host.Frame();
		Assert.False(l_hand.activeInHierarchy);
		Assert.False(Game.m_objectTutorialArrow.activeSelf);
		Assert.False(Game.m_objectTextTutorial.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void ADragInPlayShowsTheAimFromTheTouchToTheFinger()
	{
		StartGame();
		TouchLineRendererUI l_aim = Find<TouchLineRendererUI>();
		// At the home screen a press shows no aim marker; the aim only appears in play.
		Host.Pointer(true, 540, 500);
		Host.Frame();
		Assert.False(l_aim.m_objInitialTouch.activeSelf);
		Host.Pointer(false, 540, 500);
		Host.Frame();
		Game.Play();
		Wait(0.5f);
		Host.Pointer(true, 540, 500);
		Host.Frame();
		Host.Pointer(true, 560, 600);
		Host.Frame();
		Assert.Equal(new Vector3(540, 500, 0), l_aim.m_objInitialTouch.transform.position);
		Assert.Equal(new Vector3(560, 600, 0), l_aim.m_objCurrentTouch.transform.position);
		// Circle 2 sits halfway between the touch and the finger: ((540+560)/2, (500+600)/2) =
		// (550, 550).
		Assert.Equal(new Vector3(550, 550, 0), l_aim.m_listObjCircle[2].transform.position);
		TouchLineRenederer l_line = Find<TouchLineRenederer>();
		// The world-space line is compared only by height. The finger moved up the screen from 500
		// to 600 px, so the current end must be higher.
		Assert.True(l_line.m_objCurTouch.transform.position.y > l_line.m_objInitTouch.transform.position.y);
		Host.Pointer(false, 560, 600);
		Host.Frame();
		Assert.False(l_aim.m_listObjCircle[2].activeSelf);
		Assert.False(l_line.m_objCurTouch.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ASlowPhoneGetsTheLowQualityTier()
	{
		// A processor frequency of 1000 puts start-up on quality level 0. The high-end flag is
		// off, the dust is hidden, and in the 3D mode only LowEndLight is active.
		Host.ProcessorFrequency = 1000;
		Assert.Contains("Quality level 0", Logged(StartGame));
		Assert.False(Game.m_isHighEnd);
		Assert.False(WaterBottle.Instance.m_objectDustParticle.activeSelf);
		// ForceChangeMode is called before Play so that Play enters that mode. The lights are then
		// picked by name from every Light object.
		Game.ForceChangeMode((int)GameModes.ThreeDimension);
		Game.Play();
		Wait(0.5f);
		Light[] l_lights = Host.All<Light>().Where(l => l.name.EndsWith("EndLight")).ToArray();
		Assert.False(l_lights.Single(l => l.name == "HighEndLight").gameObject.activeSelf);
		Assert.True(l_lights.Single(l => l.name == "LowEndLight").gameObject.activeSelf);
		NoErrors();
	}
}

// Modes 1 to 12 through the start's scene: each mode's own rule, then the branches those rules
// rest on (Endless's trophy at the fall, Free's remembered spot, Challenge's last try).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests enter a mode with PlayMode, make one or more swipes whose screen-pixel coordinates
/// are tuned to that mode's platforms, and then read score, prefs and transforms after fixed waits.
/// The waits are long enough for a flip to settle.
/// </summary>
public class EndlessToDroneModesTests : GameTestBase
{
	static GameScene Game { get { return GameScene.instance; } }
	static WaterBottle Bottle { get { return WaterBottle.Instance; } }

	// From the home screen into mode `mode`, ready to flip.
	static void PlayMode(GameModes mode)
	{
		StartGame();
		// The mode is forced before Play, so Play starts in it. The 0.5 s wait lets play reach its
		// ready state.
		Game.ForceChangeMode((int)mode);
		Game.Play();
		Wait(0.5f);
	}

	static T Mode<T>(GameModes mode) where T : GameMode
	{
		// The enum value is used as the index into the controller's list. Asking for the wrong T
		// throws InvalidCastException.
		return (T)GameModesController.Instance.m_gameModes[(int)mode];
	}

	[Fact]
	public void EndlessFlipsInPlaceAndAHeldSwipeFlipsByItself()
	{
		PlayMode(GameModes.Endless);
		Vector3 l_start = Bottle.transform.position;
		// The pointer is held over three frames, moving 145 px per frame from y 600 to y 890, and
		// is not released yet.
		Host.Pointer(true, 540, 600);
		Host.Frame();
		Host.Pointer(true, 540, 745);
		Host.Frame();
		Host.Pointer(true, 540, 890);
		Host.Frame();
		// Right after the drag the bottle has not flipped. 0.5 s later, with the pointer still
		// held, isFlipped is 1, so Endless launches the bottle without a release.
		Assert.Equal(0, Bottle.isFlipped);
		Wait(0.5f);
		Assert.Equal(1, Bottle.isFlipped);
		Host.Pointer(false, 540, 890);
		Wait(2f);
		Assert.Equal(1, Game.currentScore);
		Assert.Equal(0, Bottle.isFlipped);
		// After the release and the landing, the bottle is back near its start: within 2 units
		// sideways and within 0.2 units up or down.
		Assert.True(Mathf.Abs(Bottle.transform.position.x - l_start.x) < 2f);
		Assert.True(Mathf.Abs(Bottle.transform.position.y - l_start.y) < 0.2f);
		NoErrors();
	}

	[Fact]
	public void EndlessChecksTheTrophyAtTheFallAndStartsAgainFromZero()
	{
		PlayMode(GameModes.Endless);
		// Three identical swipes each add a point. Endless pays no coins, so Hit stays 0, and
		// Trophy1Count is left alone until the bottle falls.
		for (int i = 0; i < 3; i++)
		{
			Swipe(540, 600, 540, 890);
			Wait(2f);
		}
		Assert.Equal(3, Game.currentScore);
		Assert.Equal(0, PlayerPrefs.GetInt("Hit"));
		Assert.Equal(0, PlayerPrefs.GetInt("Trophy1Count"));
		// A long diagonal drag throws the bottle off. At RESULTS the trophy count rises to 1 and
		// BestEndless keeps the 3, and 1.5 s later the score is back to 0.
		Swipe(540, 600, 900, 1200);
		WaitFor(() => Game.m_eState == GAME_STATE.RESULTS, 3f);
		Assert.Equal(1, PlayerPrefs.GetInt("Trophy1Count"));
		Assert.Equal(3, PlayerPrefs.GetInt("BestEndless"));
		Wait(1.5f);
		Assert.Equal(0, Game.currentScore);
		NoErrors();
	}

	[Fact]
	public void ImpossibleEachLandingSpawnsTheNextPlatform()
	{
		PlayMode(GameModes.Impossible);
		GameObject l_target = Game.m_targetPlatform;
		Assert.Equal(1, l_target.GetComponent<PlatformObject>().currentNumber);
		// AimAt works the drag out from the bottle's and the target's positions rather than from
		// fixed pixels.
		AimAt(l_target);
		Wait(2f);
		Assert.Equal(1, Game.currentScore);
		// The platform just reached becomes the current one, as the same object. A new target
		// numbered 2 appears more than 7 units further right.
		Assert.Same(l_target, Game.m_currentPlatform);
		Assert.Equal(2, Game.m_targetPlatform.GetComponent<PlatformObject>().currentNumber);
		Assert.True(Game.m_targetPlatform.transform.position.x > l_target.transform.position.x + 7f);
		// No pool in ZObjectMgr may hold the same object twice: Distinct must leave each count
		// unchanged.
		foreach (List<GameObject> l_pool in ZObjectMgr.Instance.objectContainer.Values)
		{
			Assert.Equal(l_pool.Count, l_pool.Distinct().Count());
		}
		NoErrors();
	}

	[Fact]
	public void ZenResumesAtTheSavedLevelOnItsControlledSequence()
	{
		PlayMode(GameModes.Zen);
		Swipe(540, 600, 580, 765);
		Wait(2f);
		Assert.Equal(2, PlayerPrefs.GetInt("BestZen"));
		// Going home and playing again checks that Zen resumes from the saved best, at level 2 and
		// standing on platform 2.
		Game.ShowHomeUI();
		Game.Play();
		Wait(0.5f);
		Assert.Equal(2, Game.currentLevel);
		Assert.Equal(2, Game.m_currentPlatform.GetComponent<PlatformObject>().currentNumber);
		// Level 3 comes from the second entry of the controlled sequence.
		GameMode_Zen l_zen = Mode<GameMode_Zen>(GameModes.Zen);
		// Entry 1 of m_controlledRandomValues picks a row of Level mode's tuning table. The next
		// target must sit at that row's y.
		Vector3 l_row = Mode<GameMode_Level>(GameModes.Level).m_levelTuning[l_zen.m_controlledRandomValues[1]];
		Assert.Equal(l_row.y, Game.m_targetPlatform.transform.position.y);
		NoErrors();
	}

	[Fact]
	public void ZenFromLevelTwentyRaisesTheCameraAsLevelModeDoes()
	{
		// The pref is set before start-up, so Zen begins at level 20. At that level the camera
		// uses entry 1 of Level mode's camera heights.
		PlayerPrefs.SetInt("BestZen", 20);
		PlayMode(GameModes.Zen);
		Assert.Equal(20, Game.currentLevel);
		Assert.Equal(Mode<GameMode_Level>(GameModes.Level).m_cameraHeights[1], Camera.main.transform.localPosition.y);
		NoErrors();
	}

	[Fact]
	public void SpaceFlipsUnderLowerGravity()
	{
		PlayMode(GameModes.Space);
		// Space keeps gravityScale at 7 both before and after a flip, so a landing does not reset
		// it.
		Assert.Equal(7f, Bottle.RigidBody2D.gravityScale);
		Swipe(540, 600, 582, 725);
		Wait(2f);
		Assert.Equal(2, Game.currentScore);
		Assert.Equal(7f, Bottle.RigidBody2D.gravityScale);
		NoErrors();
	}

	[Fact]
	public void BottleCapLandsUpsideDownOnItsCap()
	{
		PlayMode(GameModes.BottleCap);
		// The bottle holder is turned 180° and the collider is 0.87 wide; both stay that way after
		// a landing.
		Assert.Equal(180f, Game.m_objectBottleHolder.transform.localEulerAngles.z);
		Assert.Equal(0.87f, Game.m_bottleCollider.size.x);
		Swipe(540, 600, 540, 820);
		Wait(2f);
		Assert.Equal(1, Game.currentScore);
		Assert.Equal(180f, Game.m_objectBottleHolder.transform.localEulerAngles.z);
		NoErrors();
	}

	[Fact]
	public void FreeRestartsWhereTheBottleLastLanded()
	{
		PlayMode(GameModes.Free);
		Swipe(540, 600, 570, 840);
		Wait(2f);
		Assert.Equal(1, Game.currentScore);
		// The landing spot is stored. A wild throw then ends the run, and after RESULTS the bottle
		// is back at that spot (within 0.01) with the score at 0.
		Vector3 l_landed = Bottle.transform.position;
		Swipe(540, 600, 900, 1000);
		WaitFor(() => Game.m_eState == GAME_STATE.RESULTS, 3f);
		Wait(1.5f);
		Assert.Equal(GAME_STATE.IDLE, Game.m_eState);
		Assert.Equal(0, Game.currentScore);
		Assert.True(Vector3.Distance(l_landed, Bottle.transform.position) < 0.01f);
		NoErrors();
	}

	[Fact]
	public void CapLevelPlaysTheLevelTableUpsideDown()
	{
		PlayMode(GameModes.CapLevel);
		Assert.Equal(180f, Game.m_objectBottleHolder.transform.localEulerAngles.z);
		Assert.Equal(1, Game.m_currentPlatform.GetComponent<PlatformObject>().currentNumber);
		// CapLevel starts upside down on platform 1. A landing makes platform 2 current and saves
		// a BestCapLevel of 2.
		Swipe(540, 600, 587, 790);
		Wait(2f);
		Assert.Equal(2, PlayerPrefs.GetInt("BestCapLevel"));
		Assert.Equal(2, Game.m_currentPlatform.GetComponent<PlatformObject>().currentNumber);
		Assert.Equal(180f, Game.m_objectBottleHolder.transform.localEulerAngles.z);
		NoErrors();
	}

	[Fact]
	public void TowerCountsAHitAndPutsTheBottleBackOnTop()
	{
		PlayMode(GameModes.Tower);
		Vector3 l_top = Bottle.transform.position;
		Swipe(540, 600, 540, 1100);
		// WaitFor polls frame by frame until the hit registers, at which point bottleDead is true.
		// Within 1.1 s the flag clears and the bottle is put back exactly on top.
		WaitFor(() => Game.currentScore == 1, 3f);
		Assert.Equal(1, PlayerPrefs.GetInt("TowerHits"));
		Assert.True(Game.bottleDead);
		Wait(1.1f);
		Assert.False(Game.bottleDead);
		Assert.Equal(l_top, Bottle.transform.position);
		NoErrors();
	}

	[Fact]
	public void ChallengeMissRevivesOnTheSamePlatformAndKeepsTheScore()
	{
		PlayMode(GameModes.Challenge);
		Swipe(540, 600, 585, 800);
		Wait(2f);
		// In Challenge a landing counts as a try as well as scoring, giving tries 1/30 with a
		// score of 2.
		Assert.Equal("TRIES 1/30", Game.m_textTries2.text);
		Assert.Equal(2, Game.currentScore);
		GameObject l_platform = Game.m_currentPlatform;
		Swipe(540, 600, 570, 720);
		// The miss adds the second try. After 1.1 s play resumes on the same platform with the
		// bottle at its spawn area and the score kept.
		WaitFor(() => Game.m_eState == GAME_STATE.RESULTS, 3f);
		Assert.Equal("TRIES 2/30", Game.m_textTries2.text);
		Wait(1.1f);
		Assert.Equal(GAME_STATE.IDLE, Game.m_eState);
		Assert.Same(l_platform, Game.m_currentPlatform);
		Assert.Equal(l_platform.GetComponent<PlatformObject>().spawnArea.transform.position, Bottle.transform.position);
		Assert.Equal(2, Game.currentScore);
		NoErrors();
	}

	[Fact]
	public void ChallengeLastTryFinishesAndStartsANewRound()
	{
		PlayMode(GameModes.Challenge);
		// Setting the tries to 29 makes the next miss the thirtieth, so the label reads 30/30 and
		// the miss word is Finish!. RESULTS still holds at 1.2 s, and by 2.7 s a new round has
		// begun at 0/30 with a score of 1.
		Mode<GameMode_Challenge>(GameModes.Challenge).m_currentTries = 29;
		Swipe(540, 600, 570, 720);
		WaitFor(() => Game.m_eState == GAME_STATE.RESULTS, 3f);
		Assert.Equal("TRIES 30/30", Game.m_textTries2.text);
		Assert.Equal("Finish!", Game.m_textMiss.text);
		Wait(1.2f);
		Assert.Equal(GAME_STATE.RESULTS, Game.m_eState);
		Wait(1.5f);
		Assert.Equal(GAME_STATE.IDLE, Game.m_eState);
		Assert.Equal("TRIES 0/30", Game.m_textTries2.text);
		Assert.Equal(1, Game.currentScore);
		NoErrors();
	}

	[Fact]
	public void CityWindShowsItsStrengthAndSideAndPushesTheBottle()
	{
		PlayMode(GameModes.City);
		WindManager l_wind = Mode<GameMode_City>(GameModes.City).m_WindManager;
		// Level 1's row: wind 0.2 from the right.
		Assert.Equal("0.4m", GetWindText());
		// The arrow reads 180° for wind from the right; after the next landing it reads 0° for
		// wind from the left.
		Assert.Equal(180f, GetWindArrow().eulerAngles.z);
		Swipe(540, 600, 605, 790);
		Wait(0.1f);
		// Horizontal speed is sampled 0.1 s into the flight and again 0.5 s later. It must drop by
		// more than 0.5, which shows the wind pushing the bottle left.
		float l_vx = Bottle.RigidBody2D.velocity.x;
		Wait(0.5f);
		Assert.True(Bottle.RigidBody2D.velocity.x < l_vx - 0.5f);
		Wait(1.5f);
		Assert.Equal(2, Game.currentScore);
		// Level 2's row: wind 0.1 from the left.
		Assert.Equal("0.2m", GetWindText());
		Assert.Equal(0f, GetWindArrow().eulerAngles.z);
		Assert.True(l_wind.gameObject.activeSelf);
		NoErrors();
	}

	static string GetWindText()
	{
		// GameObject.Find returns null for a name it cannot find, so a missing label fails here
		// with NullReferenceException.
		return GameObject.Find("WindText").GetComponent<UnityEngine.UI.Text>().text;
	}

	static Transform GetWindArrow()
	{
		return GameObject.Find("WindArrow").transform;
	}

	[Fact]
	public void MarkerReplacesTheBottleAndScoresOnEitherEnd()
	{
		PlayMode(GameModes.Marker);
		// Marker mode hides the bottle holder and its end collider.
		Assert.False(Game.m_bottleHolder.activeSelf);
		Assert.False(Game.m_bottleEndCollider.gameObject.activeSelf);
		Swipe(540, 600, 540, 780);
		Wait(2f);
		Assert.Equal(1, Game.currentScore);
		// Euler z wraps at 360, so "upright" accepts values just below 360 as well as values just
		// above 0. The second, shorter swipe lands the marker on its other end, with z near 180.
		Assert.True(Bottle.transform.eulerAngles.z < 1f || Bottle.transform.eulerAngles.z > 359f);
		Swipe(540, 600, 540, 662);
		Wait(2f);
		Assert.Equal(2, Game.currentScore);
		Assert.True(Mathf.Abs(Bottle.transform.eulerAngles.z - 180f) < 1f);
		NoErrors();
	}

	[Fact]
	public void DroneLandingOnTheDroneScoresAndSpeedsItUp()
	{
		PlayMode(GameModes.Drone);
		DroneController l_drone = Mode<GameMode_Drone>(GameModes.Drone).m_droneController;
		Vector3 l_field = Bottle.transform.position;
		// The swipe comes after a 0.3 s wait. The landing counts one DroneHits, raises
		// m_droneMoveProgression, and carries the bottle more than 5 units above the field before
		// putting it back exactly.
		Wait(0.3f);
		Swipe(540, 600, 540, 880);
		WaitFor(() => Game.currentScore == 1, 3f);
		Assert.Equal(1, PlayerPrefs.GetInt("DroneHits"));
		Assert.True(l_drone.m_droneMoveProgression > 0f);
		Assert.True(Bottle.transform.position.y > l_field.y + 5f);
		Wait(1.1f);
		Assert.Equal(l_field, Bottle.transform.position);
		NoErrors();
	}

	// A swipe that flicks the bottle onto the target in about 1.05 s, the time of one whole turn:
	// the flick gives 400 * 0.02 / mass upwards per world unit of drag and 4000 * 0.02 / mass times
	// the swipe's cosine sideways (the bottle's mass is 1.5); gravity is 8 x 9.81.
	static void AimAt(GameObject target)
	{
		// Worked example with the target level with the bottle and 8 units to the right: the
		// gravity term 78.48 × 1.05² / 2 ≈ 43.26 gives vy ≈ 41.20, which needs 41.20 / 5.33 ≈ 7.73
		// world units of drag. l_cos = 8 / 1.05 / 53.33 ≈ 0.143. The length is then converted to
		// pixels by Screen.height / (2 × orthographicSize), and the swipe always starts at (540,
		// 600).
		const float l_time = 1.05f, l_mass = 1.5f, l_gravity = 8f * 9.81f;
		Vector3 l_from = Bottle.transform.position;
		Vector3 l_to = target.GetComponent<PlatformObject>().spawnArea.transform.position;
		float l_vy = (l_to.y - l_from.y + l_gravity * l_time * l_time / 2f) / l_time;
		float l_cos = (l_to.x - l_from.x) / l_time / (4000f * 0.02f / l_mass);
		float l_length = l_vy / (400f * 0.02f / l_mass) * Screen.height / (2f * Camera.main.orthographicSize);
		Swipe(540, 600, 540 + l_length * l_cos, 600 + l_length * (float)System.Math.Sqrt(1f - l_cos * l_cos));
	}
}

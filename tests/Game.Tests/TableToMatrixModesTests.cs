// Modes 13 to 24, each chosen as the example's `click GameScene.ForceChangeMode <i>` does and
// played through the start's scene as a player would: a test a mode showing its own rule, then the
// branches the rules rest on (Matrix's one turn against two, Trash's two scoring words, Shoot's
// escaped duck). Where a target sits at a random spot, the input is aimed at it, as a player
// watching the screen aims.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableToMatrixModesTests : GameTestBase
{
	static GameScene Game { get { return GameScene.instance; } }

	static WaterBottle Bottle { get { return WaterBottle.Instance; } }

	static readonly string[] s_ringlessWords = { "RINGLESS", "LEGENDARY", "AMAZING!", "ECO FRIENDLY!", "EPIC FLIP!" };
	static readonly string[] s_normalWords = { "NICE FLIP", "COOL", "ALRIGHT!", "CLEAN UP!", "FLIPTASTIC!" };

	// From home: Play, then the mode by its index.
	static T Enter<T>(GameModes p_mode) where T : GameMode
	{
		StartGame();
		Game.Play();
		Wait(0.5f);
		Game.ForceChangeMode((int)p_mode);
		Wait(1f);
		return (T)ZSingleton<GameModesController>.Instance.GetCurrentMode;
	}

	static T Field<T>(object p_owner, string p_name)
	{
		return (T)p_owner.GetType().GetField(p_name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(p_owner);
	}

	static Vector3 SpawnPoint(GameObject p_platform)
	{
		return p_platform.GetComponent<PlatformObject>().spawnArea.transform.position;
	}

	static void Died(float p_seconds)
	{
		WaitFor(() => Game.m_objectMiss.activeSelf, p_seconds);
	}

	// A flick that sends the bottle's pivot through p_target after p_time seconds. GameScene's
	// flick pushes for one physics step with 4000 × the swipe's x direction and 400 per world unit
	// of its length.
	static void FlickTo(Vector3 p_target, float p_time)
	{
		Rigidbody2D l_body = Bottle.RigidBody2D;
		float l_g = -Physics2D.gravity.y * l_body.gravityScale;
		Vector3 l_from = Bottle.transform.position;
		float l_vx = (p_target.x - l_from.x) / p_time;
		float l_vy = (p_target.y - l_from.y + 0.5f * l_g * p_time * p_time) / p_time;
		float l_cos = l_vx * l_body.mass / (4000f * Time.fixedDeltaTime);
		float l_length = l_vy * l_body.mass / (400f * Time.fixedDeltaTime) * PixelsPerUnit();
		float l_sin = (float)Math.Sqrt(1f - l_cos * l_cos);
		Swipe(540f, 500f, 540f + l_cos * l_length, 500f + l_sin * l_length);
	}

	static float PixelsPerUnit()
	{
		return Screen.height / (2f * Camera.main.orthographicSize);
	}

	[Fact]
	public void TableScoresWhenItComesToRestFlatAndDiesTiltedOver()
	{
		Enter<GameMode_Table>(GameModes.Table);
		Assert.False(Game.m_bottleHolder.activeSelf);
		Swipe(540, 800, 540, 900);
		WaitFor(() => Game.currentScore == 1, 3f);
		Assert.True(Vector3.Angle(Bottle.transform.right, Vector3.right) < 1f);

		Swipe(540, 300, 540, 1300);
		Died(8f);
		Assert.True(Vector3.Angle(Bottle.transform.right, Vector3.right) > 58.75f);
		NoErrors();
	}

	[Fact]
	public void LavaClimbsToTheNextPlatformWhileTheLavaRisesAndKills()
	{
		Enter<GameMode_Lava>(GameModes.Lava);
		Vector3 l_target = SpawnPoint(Game.m_targetPlatform);
		Assert.True(l_target.y > Bottle.transform.position.y);

		// Lava's flick takes only the swipe's direction: aim it by bisection on the landing x.
		Rigidbody2D l_body = Bottle.RigidBody2D;
		float l_g = -Physics2D.gravity.y * l_body.gravityScale;
		float l_dx = l_target.x - Bottle.transform.position.x, l_dy = l_target.y - Bottle.transform.position.y;
		float l_lift = Mathf.Clamp(Game.m_targetPlatform.transform.position.y - Game.m_currentPlatform.transform.position.y, 12f, float.PositiveInfinity) / 3f;
		double l_low = 0.05, l_high = 1.55, l_angle = 0;
		for (int i = 0; i < 40; i++)
		{
			l_angle = (l_low + l_high) / 2;
			double l_vx = 80 * Math.Cos(l_angle) / l_body.mass, l_vy = 80 / 3.0 * Math.Sin(l_angle) * l_lift / l_body.mass;
			double l_time = (l_vy + Math.Sqrt(Math.Max(0, l_vy * l_vy - 2 * l_g * l_dy))) / l_g;
			if (l_vx * l_time > Math.Abs(l_dx)) { l_low = l_angle; } else { l_high = l_angle; }
		}
		Swipe(540, 500, 540 + 300 * (float)Math.Cos(l_angle) * Math.Sign(l_dx), 500 + 300 * (float)Math.Sin(l_angle));
		Assert.True(Game.m_objectCamera.GetComponent<CameraLavaMode>().m_isLavaRising);
		WaitFor(() => Game.currentScore == 1, 4f);
		Assert.True(Math.Abs(l_target.y - Bottle.transform.position.y) < 0.5f);

		// No more flicks: the lava rises to the bottle.
		float l_cameraY = Camera.main.transform.position.y;
		Died(20f);
		Assert.True(Bottle.isNearLava());
		Assert.True(Camera.main.transform.position.y > l_cameraY);
		// The bottle sinks 2 into the lava once, not again on every frame.
		float l_deathY = Bottle.transform.position.y;
		Wait(0.9f);
		Assert.True(Bottle.transform.position.y >= l_deathY - 2.01f);
		NoErrors();
	}

	[Fact]
	public void FidgetLandingOnTheOtherShelfScoresAndRidesIt()
	{
		FidgetSpinnerPlatform l_spinner = Enter<GameMode_Fidget>(GameModes.Fidget).m_fidgetController;
		Assert.Equal(l_spinner.Platforms[0], Bottle.transform.parent);
		Assert.Equal("Die", l_spinner.Platforms[0].tag);
		GameObject l_shelf = l_spinner.targetPlatform;
		Assert.NotEqual("Shelf1", l_shelf.name);

		FidgetFlick(l_shelf);
		WaitFor(() => Game.currentScore == 1, 3f);
		Assert.Equal(l_shelf.transform, Bottle.transform.parent);
		Assert.Equal("Die", l_shelf.tag);
		Assert.Equal(l_shelf.name, l_spinner.GetCurrentPlatformName());
		Vector3 l_before = Bottle.transform.position;
		Wait(1f);
		Assert.NotEqual(l_before, Bottle.transform.position);
		NoErrors();
	}

	// As the spinner turns, wait until the target shelf is well to one side, then aim where it
	// will be a second later.
	static void FidgetFlick(GameObject p_shelf)
	{
		WaitFor(() => Math.Abs(SpawnPoint(p_shelf).x - Bottle.transform.position.x) > 5f, 10f);
		Vector3 l_spot = SpawnPoint(p_shelf);
		Host.Frame();
		FlickTo(SpawnPoint(p_shelf) + (SpawnPoint(p_shelf) - l_spot) * 60f, 1f);
	}

	[Fact]
	public void FidgetSpinnerBobsFromScoreTenAgainAfterARestart()
	{
		FidgetSpinnerPlatform l_spinner = Enter<GameMode_Fidget>(GameModes.Fidget).m_fidgetController;
		for (int i = 0; i < 2; i++)
		{
			// A run that has reached 10: from there each landing keeps the spinner bobbing.
			Game.currentScore = 10;
			FidgetFlick(l_spinner.targetPlatform);
			WaitFor(() => Game.currentScore == 11, 3f);
			Assert.True(LeanTween.isTweening(l_spinner.gameObject));

			// A flick straight up misses; after the trophies the new run stops the bob.
			Wait(1f);
			Swipe(540, 500, 540, 700);
			Died(4f);
			WaitFor(() => !Game.m_objectMiss.activeSelf, 8f);
			Assert.False(LeanTween.isTweening(l_spinner.gameObject));
		}
		NoErrors();
	}

	[Fact]
	public void InfernoLandingScoresOneAndItsNextTargetSlides()
	{
		GameMode_Inferno l_inferno = Enter<GameMode_Inferno>(GameModes.Inferno);
		Assert.Equal("1", Game.m_textScore.text);
		Assert.True(Field<Transform>(l_inferno, "m_infernoObjectTransform").gameObject.activeInHierarchy);

		FlickTo(SpawnPoint(Game.m_targetPlatform), 1.1f);
		WaitFor(() => Game.currentScore == 2, 3f);
		Assert.Equal("2", Game.m_textScore.text);
		Assert.Equal(2, PlayerPrefs.GetInt("BestInferno"));
		Assert.Equal(MOVESTATES.MOVELEFTRIGHT, Game.m_targetPlatform.GetComponent<PlatformObject>().isMoving);
		Assert.True(LeanTween.isTweening(Game.m_targetPlatform));
		NoErrors();
	}

	[Fact]
	public void StackFlickStraightUpLandsOnTheArrivingBlockAndTheNextBlockKillsAStandingBottle()
	{
		Enter<GameMode_Stack>(GameModes.Stack);
		GameObject l_block = Game.m_targetPlatform;
		Assert.Equal(-20.4f, l_block.transform.position.x, 1);

		// The press starts the first block's slide; the release a little later flicks the bottle
		// straight up, high enough to let the block pass under it (48 units a second).
		float l_length = 48f * Bottle.RigidBody2D.mass / (400f * Time.fixedDeltaTime) * PixelsPerUnit();
		Host.Pointer(true, 540, 500);
		Host.Frame();
		Wait(0.95f);
		Host.Pointer(true, 540, 500 + l_length);
		Host.Frame();
		Host.Pointer(false, 540, 500 + l_length);
		Host.Frame();
		WaitFor(() => Game.currentScore == 1, 3f);
		Assert.NotEqual(l_block, Game.m_targetPlatform);

		// The next block slides into the bottle that stands still.
		Died(4f);
		Assert.Equal(0, Bottle.isFlipped);
		Assert.True(Math.Abs(Bottle.transform.position.y - Game.m_targetPlatform.transform.position.y) < 1f);
		NoErrors();
	}

	[Fact]
	public void VoiceLevelLiftsTheBottleThroughThePipesAndTheJanitorCatchesItWhenQuiet()
	{
		Enter<GameMode_Voice>(GameModes.Voice);
		Assert.True(Game.m_newTutorialPanels[0].activeSelf);
		Host.MicLevel = 0.5f;
		WaitFor(() => Game.currentScore == 1, 12f);
		Assert.True(Bottle.transform.position.y > 4f);
		Assert.False(Game.m_newTutorialPanels[0].activeSelf);

		Host.MicLevel = 0f;
		Died(12f);
		Transform l_janitor = Field<Transform>(ZSingleton<GameModesController>.Instance.GetCurrentMode, "m_JanitorTransform");
		Assert.True(l_janitor.position.x >= Bottle.transform.position.x - 0.25f);
		NoErrors();
	}

	[Fact]
	public void ShootPressLoadsDragAimsAndReleaseHitsTheDuck()
	{
		GameMode_Shoot l_shoot = Enter<GameMode_Shoot>(GameModes.Shoot);
		Assert.False(Bottle.gameObject.activeSelf);
		Host.Pointer(true, 1000, 100);
		Host.Frame();
		Assert.True(Bottle.gameObject.activeSelf);
		Assert.True(l_shoot.m_ShooterObj.isAiming);
		Wait(3f);
		Host.Pointer(false, 1000, 100);
		Host.Frame();
		WaitFor(() => Game.currentScore == 1, 2f);
		Assert.Equal(GAME_STATE.IDLE, Game.m_eState);
		Assert.False(Game.m_newTutorialPanels[1].activeSelf);
		NoErrors();
	}

	[Fact]
	public void ShootDuckThatEscapesEndsTheRun()
	{
		GameMode_Shoot l_shoot = Enter<GameMode_Shoot>(GameModes.Shoot);
		Host.Pointer(true, 1000, 100);
		Host.Frame();
		WaitFor(() => l_shoot.m_DuckBodyObj.activeSelf, 1f);
		Died(12f);
		Host.Pointer(false, 1000, 100);
		Host.Frame();
		Assert.False(l_shoot.m_DuckBodyObj.activeSelf);
		Assert.False(Field<GameObject>(l_shoot.m_ShooterObj, "m_BulletObj").GetComponent<ShooterBulletScript>().BlastOff);
		Assert.Equal(0, Game.currentScore);
		NoErrors();
	}

	static Vector3 TrashCan(GameMode_Trash p_trash)
	{
		return Field<GameObject>(p_trash, "m_objTrashCan").transform.position;
	}

	static string TrashText(GameMode_Trash p_trash)
	{
		return Field<Text>(Field<TrashModeScoreChecker>(p_trash, "m_objScoreChecker"), "m_textScore").text;
	}

	[Fact]
	public void TrashTossIntoTheCanScoresTwoWithARinglessWord()
	{
		GameMode_Trash l_trash = Enter<GameMode_Trash>(GameModes.Trash);
		FlickTo(TrashCan(l_trash) + new Vector3(0f, 3.2f, 0f), 1.5f);
		WaitFor(() => Game.currentScore > 0, 3f);
		Assert.Equal(2, Game.currentScore);
		string[] l_lines = TrashText(l_trash).Split('\n');
		Assert.Contains(l_lines[0], s_ringlessWords);
		Assert.Equal(" +2", l_lines[1]);

		// A second later the can moves and the bottle is back; one at rest outside the can dies.
		Vector3 l_can = TrashCan(l_trash);
		Wait(1.6f);
		Assert.NotEqual(l_can, TrashCan(l_trash));
		Swipe(540, 500, 540, 580);
		Died(3f);
		NoErrors();
	}

	[Fact]
	public void TrashBottleThatTouchesTheRimScoresOneWithANormalWord()
	{
		GameMode_Trash l_trash = Enter<GameMode_Trash>(GameModes.Trash);
		// The debug drop (GameScene.SimulateFlip) over the can, thrown sideways and spinning a
		// little, so that it glances off the far rim on its way in.
		Game.SimulateFlip();
		Bottle.RigidBody2D.velocity = new Vector2(11f, 0f);
		Bottle.RigidBody2D.angularVelocity = 30f;
		WaitFor(() => Game.currentScore > 0, 3f);
		Assert.Equal(1, Game.currentScore);
		string[] l_lines = TrashText(l_trash).Split('\n');
		Assert.Contains(l_lines[0], s_normalWords);
		Assert.Equal(" +1", l_lines[1]);
		NoErrors();
	}

	// A press and release at a screen point (the gun turns toward what the pointer covers).
	static void Shoot(Vector3 p_screen)
	{
		Host.Pointer(true, p_screen.x, p_screen.y);
		Host.Frame();
		Host.Pointer(true, p_screen.x, p_screen.y);
		Host.Frame();
		Host.Pointer(false, p_screen.x, p_screen.y);
		Host.Frame();
	}

	[Fact]
	public void TargetHitScoresAndRebuildsTheStageAndAMissDies()
	{
		Enter<GameMode_Target>(GameModes.Target);
		Assert.Equal(-70f, Physics.gravity.y);
		List<TargetBottle> l_stage = TargetLevel.Instance.bottles;
		Assert.Equal(3, l_stage.Count);
		Vector3 l_spot = l_stage[0].transform.position;
		Shoot(Camera.main.WorldToScreenPoint(l_spot));
		WaitFor(() => Game.currentScore >= 1, 2f);
		Assert.False(l_stage[0].gameObject.activeSelf);

		Wait(1.2f);
		Assert.Equal(3, TargetLevel.Instance.bottles.Count);
		Assert.True(TargetLevel.Instance.bottles.TrueForAll(b => b.gameObject.activeSelf));
		Assert.NotEqual(l_spot, TargetLevel.Instance.bottles[0].transform.position);

		// Far to the left, where no bottle stands.
		Shoot(new Vector3(0f, 500f, 0f));
		Died(3f);
		NoErrors();
	}

	[Fact]
	public void KickHoldPullsTheArmAndTheThrowLandsOnThePlatformAndAShortOneFalls()
	{
		GameMode_Throwy l_kick = Enter<GameMode_Throwy>(GameModes.Kick);
		Assert.Equal(l_kick.m_armHingeTransform, Bottle.transform.parent);
		Transform l_arm = l_kick.m_armHingeTransform.parent;

		// The arm's pull (degrees) is the throw's power: force (80, 340) × power over one step.
		Rigidbody2D l_body = Bottle.RigidBody2D;
		float l_g = -Physics2D.gravity.y * l_body.gravityScale;
		float l_ax = 80f * Time.fixedDeltaTime / l_body.mass, l_ay = 340f * Time.fixedDeltaTime / l_body.mass;
		float l_dx = l_kick.m_platformObject.position.x - Bottle.transform.position.x;
		float l_dy = l_kick.m_platformObject.position.y + 2.85f - Bottle.transform.position.y;
		float l_power = l_dx * (float)Math.Sqrt(l_g / 2f / (l_ax * l_ax) / (l_ay / l_ax * l_dx - l_dy));
		Host.Pointer(true, 540, 900);
		Host.Frame();
		while (360f - l_arm.eulerAngles.z < l_power && l_arm.eulerAngles.z != 330f)
		{
			Host.Frame();
		}
		Host.Pointer(false, 540, 900);
		Host.Frame();
		WaitFor(() => Game.currentScore == 1, 3f);
		Assert.Equal(l_kick.m_platformObject.position.x, Bottle.transform.position.x, 0);

		// Back in the hand a second later; a tap throws it too short.
		Wait(1.5f);
		Assert.Equal(l_kick.m_armHingeTransform, Bottle.transform.parent);
		Host.Pointer(true, 540, 900);
		Host.Frame();
		Host.Pointer(false, 540, 900);
		Host.Frame();
		Died(4f);
		NoErrors();
	}

	[Fact]
	public void ThreeDFlickLandsTheBottleUprightOnTheNextPlatformAndAShortOneDies()
	{
		GameMode_3D l_mode = Enter<GameMode_3D>(GameModes.ThreeDimension);
		Bottle3Dobject l_bottle = Field<Bottle3Dobject>(l_mode, "m_objectBottle");
		Assert.Equal(l_bottle.transform, Bottle.transform.parent);
		Assert.False(Camera.main.orthographic);

		// The flick pushes for one step with 12000 per viewport unit (× 1.65) of the swipe along
		// its y direction, 0.3 of that forward, and 2000 × its x direction sideways (toward -z).
		Vector3 l_gap = l_mode.m_targetPlatform.transform.position - l_bottle.transform.position;
		float l_mass = l_bottle.m_rigidBody.mass, l_g = -Physics.gravity.y;
		float l_vy = (float)Math.Sqrt(l_gap.x * l_g / 2f / 0.3f);
		float l_time = 2f * l_vy / l_g;
		float l_fx = -(l_gap.z / l_time) * l_mass / (2000f * Time.fixedDeltaTime);
		float l_fy = (float)Math.Sqrt(1f - l_fx * l_fx);
		float l_view = l_vy * l_mass / (12000f * Time.fixedDeltaTime) / l_fy / 1.65f;
		Swipe(540, 300, 540 + l_view * l_fx * Screen.width, 300 + l_view * l_fy * Screen.height);
		WaitFor(() => Game.currentScore == 2, 3f);
		Assert.Equal(0, l_bottle.m_isFlipped);
		Assert.True(Vector3.Angle(l_bottle.transform.up, Vector3.up) < 1f);
		// The end wall keeps level with the camera as it moves on to the next platform.
		Wait(1f);
		Transform l_wall = Field<Transform>(l_mode, "m_EndWallTransform");
		Assert.Equal(Camera.main.transform.position.y, l_wall.position.y, 3);
		Assert.Equal(Camera.main.transform.position.z, l_wall.position.z, 3);

		Swipe(540, 300, 540, 450);
		Died(3f);
		NoErrors();
	}

	// Matrix: a tap launches the bottle toward the next platform; the seconds it will stay up.
	static float MatrixLaunch(GameMode_Matrix p_matrix)
	{
		Host.Pointer(true, 540, 900);
		Host.Frame();
		Host.Pointer(false, 540, 900);
		Host.Frame();
		WaitFor(() => Bottle.isFlipped == 1 && Bottle.RigidBody2D.velocity.y > 0f, 1f);
		return MatrixTimeLeft(p_matrix);
	}

	static float MatrixTimeLeft(GameMode_Matrix p_matrix)
	{
		Rigidbody2D l_body = Bottle.RigidBody2D;
		float l_g = -Physics2D.gravity.y * l_body.gravityScale;
		float l_drop = Bottle.transform.position.y - SpawnPoint(p_matrix.currentPlatform).y;
		return (l_body.velocity.y + (float)Math.Sqrt(Math.Max(0f, l_body.velocity.y * l_body.velocity.y + 2f * l_g * l_drop))) / l_g;
	}

	// Holding spins the bottle fast (340 degrees a second); the release slows it (120, with a
	// drag of 0.4). The hold is let go when the turns so far, with the slow spin until the
	// landing, come to p_turns.
	static void MatrixSpin(GameMode_Matrix p_matrix, int p_turns)
	{
		Host.Pointer(true, 540, 900);
		Host.Frame();
		float l_turned = 0f, l_last = Bottle.transform.eulerAngles.z;
		while (Bottle.isFlipped == 1)
		{
			Host.Frame();
			float l_angle = Bottle.transform.eulerAngles.z;
			l_turned += Mathf.Repeat(l_angle - l_last + 180f, 360f) - 180f;
			l_last = l_angle;
			if (Math.Abs(l_turned) + 120f * (1f - (float)Math.Exp(-0.4f * MatrixTimeLeft(p_matrix))) / 0.4f >= 360f * p_turns - 10f)
			{
				break;
			}
		}
		Host.Pointer(false, 540, 900);
		Host.Frame();
	}

	[Fact]
	public void MatrixOneTurnLandingScoresOneWithoutACoin()
	{
		GameMode_Matrix l_matrix = Enter<GameMode_Matrix>(GameModes.Matrix);
		Assert.Equal("TAP TO FLIP", Field<Text>(l_matrix, "textTutorial").text);
		int l_coins = PlayerPrefs.GetInt("Hit");
		MatrixLaunch(l_matrix);
		Assert.Equal("HOLD TO SPIN", Field<Text>(l_matrix, "textTutorial").text);
		MatrixSpin(l_matrix, 1);
		WaitFor(() => Game.currentScore > 0, 5f);
		Assert.Equal(1, Game.currentScore);
		Assert.Equal(l_coins, PlayerPrefs.GetInt("Hit"));
		Assert.False(Field<GameObject>(l_matrix, "textLanding").activeSelf);
		NoErrors();
	}

	[Fact]
	public void MatrixTwoTurnLandingScoresTwoWithMultipleFlipAndACoin()
	{
		GameMode_Matrix l_matrix = Enter<GameMode_Matrix>(GameModes.Matrix);
		// Two turns need a long enough flight; the platforms before one come with one turn.
		for (int i = 0; i < 4; i++)
		{
			int l_score = Game.currentScore, l_coins = PlayerPrefs.GetInt("Hit");
			bool l_long = MatrixLaunch(l_matrix) * 340f > 760f;
			MatrixSpin(l_matrix, l_long ? 2 : 1);
			WaitFor(() => Game.currentScore > l_score, 5f);
			if (l_long)
			{
				Assert.Equal(l_score + 2, Game.currentScore);
				Assert.Equal(l_coins + 1, PlayerPrefs.GetInt("Hit"));
				Assert.True(Field<GameObject>(l_matrix, "textLanding").activeSelf);
				Assert.Equal("+2\nMULTIPLE\nFLIP", Field<Text>(l_matrix, "textLandingScore").text);
				NoErrors();
				return;
			}
			Wait(0.5f);
		}
		Assert.Fail("no flight long enough for two turns");
	}
}

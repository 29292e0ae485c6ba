/*
 * The start, scene 1, modes 13 to 24: the own pieces of Table .. Matrix on the mode objects that
 * the core made, and GameScene's three tutorial panels (Voice, Shoot and Target, Kick). Fixed
 * platforms carry a number no score reaches, so that every landing on them counts. Sizes and
 * places are chosen so that the player's input reaches each target with the core's bottle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameStart
{
	// Height of a standing bottle's pivot above the surface it stands on.
	const float TableToMatrixSpawnHeight = 2.2f;

	static partial void BuildModesTableToMatrix()
	{
		ModesTutorialPanels();
		ModesTable((GameMode_Table)s_mode[(int)GameModes.Table]);
		ModesLava((GameMode_Lava)s_mode[(int)GameModes.Lava]);
		ModesFidget((GameMode_Fidget)s_mode[(int)GameModes.Fidget]);
		ModesInferno((GameMode_Inferno)s_mode[(int)GameModes.Inferno]);
		ModesStack((GameMode_Stack)s_mode[(int)GameModes.Stack]);
		ModesVoice((GameMode_Voice)s_mode[(int)GameModes.Voice]);
		ModesShoot((GameMode_Shoot)s_mode[(int)GameModes.Shoot]);
		ModesTrash((GameMode_Trash)s_mode[(int)GameModes.Trash]);
		ModesTarget((GameMode_Target)s_mode[(int)GameModes.Target]);
		ModesKick((GameMode_Throwy)s_mode[(int)GameModes.Kick]);
		ModesThreeD((GameMode_3D)s_mode[(int)GameModes.ThreeDimension]);
		ModesMatrix((GameMode_Matrix)s_mode[(int)GameModes.Matrix]);
	}

	// Blank art of a type the core's helpers do not make (Texture, Mesh), each slot its own.
	static T ModesArt<T>(string name) where T : Object
	{
		return Resources.Load<T>("Art/" + name + "#" + (++s_artCount));
	}

	// GameScene's tutorial panels: [0] Voice, [1] Shoot and Target, [2] Kick. Each is a finger
	// image with its two sprites (pressed, released), hidden until its mode shows it.
	static void ModesTutorialPanels()
	{
		System.Type[] l_types = { typeof(VoiceModeTutorialObj), typeof(ShootModeTutorialObj), typeof(ThrowyModeTutorialObj) };
		string[] l_hints = { "SHOUT TO LIFT THE BOTTLE", "DRAG TO AIM, RELEASE TO SHOOT", "HOLD TO PULL, RELEASE TO THROW" };
		s_gameScene.m_newTutorialPanels = new GameObject[l_types.Length];
		for (int i = 0; i < l_types.Length; i++)
		{
			GameObject l_panel = UIObj("TutorialPanel" + i, s_canvas);
			TutorialObj l_tutorial = (TutorialObj)l_panel.AddComponent(l_types[i]);
			Image l_finger = Img("Finger", l_panel.transform);
			Set(l_tutorial, "m_FingerImg", l_finger);
			Set(l_tutorial, "m_FingerSprites", new Sprite[] { Spr("fingerDown"), Spr("fingerUp") });
			Set(l_tutorial, "m_FingerRectTransform", l_finger.transform);
			Txt("Hint", l_panel.transform).text = l_hints[i];
			l_panel.SetActive(false);
			s_gameScene.m_newTutorialPanels[i] = l_panel;
		}
	}

	// Table: the table is shown on the bottle's pivot instead of the bottle, and flips in place
	// over a wide fixed platform under the fixed camera (-1.8, 0).
	static void ModesTable(GameMode_Table table)
	{
		GameObject l_holder = Shape("TableHolder", s_gameScene.m_objectBottleHolder.transform);
		l_holder.SetActive(false);
		Set(table, "m_tableHolder", l_holder);
		Set(table, "m_tablePlatform", FixedPlatform("TablePlatform", table.transform, -1.8f, -7f, 16f));
	}

	// Lava: the lava camera, the wall behind the climb, and where the platforms go: the right and
	// left x of each new platform and the height it adds (about as much as the lava rises during
	// a jump), by score tier (rows 0..14, further apart as the score grows).
	static void ModesLava(GameMode_Lava lava)
	{
		Set(lava, "m_LavaCam", s_cameraLava);
		GameObject l_wall = Shape("LavaWall", lava.transform);
		l_wall.SetActive(false);
		Set(lava, "m_LavaWall", l_wall.GetComponent<Renderer>());
		Vector3[] l_right = new Vector3[15];
		Vector3[] l_left = new Vector3[15];
		for (int i = 0; i < 15; i++)
		{
			l_right[i] = new Vector3(9f + 0.1f * i, 4f + 0.3f * i, 0f);
			l_left[i] = new Vector3(1f - 0.1f * i, 4f + 0.3f * i, 0f);
		}
		Set(lava, "m_rightPlatformTuning", l_right);
		Set(lava, "m_leftPlatformTuning", l_left);
	}

	// Fidget: a spinner with three level shelves, Shelf1..3, a third of a turn apart, far enough
	// out that a bottle flicked from one clears it on the way to another. Each shelf is a
	// platform (the bottle stands on its spawn area) with child 0 as its "target" marker.
	static void ModesFidget(GameMode_Fidget fidget)
	{
		GameObject l_spinner = Obj("FidgetSpinner", fidget.transform);
		l_spinner.transform.localPosition = new Vector3(1.7f, 0.56f, 0f);
		Transform[] l_shelves = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			double l_angle = (90.0 + 120.0 * i) * System.Math.PI / 180.0;
			GameObject l_shelf = Obj("Shelf" + (i + 1), l_spinner.transform, 7f * (float)System.Math.Cos(l_angle), 7f * (float)System.Math.Sin(l_angle));
			Obj("TargetMarker", l_shelf.transform, 0f, 1f);
			Box(l_shelf, 4f, 1f);
			PlatformObject l_platform = l_shelf.AddComponent<PlatformObject>();
			l_platform.currentNumber = 1000000;
			l_platform.spawnArea = Obj("spawnArea", l_shelf.transform, 0f, 0.5f + TableToMatrixSpawnHeight);
			Shape("Mesh", l_shelf.transform);
			l_shelves[i] = l_shelf.transform;
		}
		FidgetSpinnerPlatform l_controller = l_spinner.AddComponent<FidgetSpinnerPlatform>();
		Set(l_controller, "m_Platforms", l_shelves);
		fidget.m_fidgetController = l_controller;
	}

	// Inferno: the fire backdrop that follows the camera, and its own table of platforms (x: gap
	// to the next one, y: its height, z: its prefab among the generic ones).
	static void ModesInferno(GameMode_Inferno inferno)
	{
		GameObject l_fire = Shape("FireBackdrop", inferno.transform);
		l_fire.transform.position = new Vector3(15f, 10f, 30f);
		Set(inferno, "m_infernoObjectTransform", l_fire.transform);
		Vector3[] l_tuning = new Vector3[299];
		for (int i = 0; i < l_tuning.Length; i++)
		{
			l_tuning[i] = new Vector3(13f + (i % 2), -11f + (i % 3), (i * 5) % 16);
		}
		Set(inferno, "m_levelTuning", l_tuning);
	}

	// Stack: the block prefab with its three looks, the slide speeds of each pattern digit and the
	// pattern codes. Blocks stack 5.48 apart; a block is 4.4 high, so that the bottle standing
	// above the fixed first block still clears it while it pulses (scale 1.25) after a reset.
	static void ModesStack(GameMode_Stack stack)
	{
		GameObject l_block = Prefab("StackBlock");
		Box(l_block, 6f, 4.4f);
		PlatformObject l_platform = l_block.AddComponent<PlatformObject>();
		l_platform.spawnArea = Obj("spawnArea", l_block.transform, 0f, 2.2f + TableToMatrixSpawnHeight);
		StackBlockObj l_blockObj = l_block.AddComponent<StackBlockObj>();
		StackBlockObj.StackObjStruct[] l_looks = new StackBlockObj.StackObjStruct[3];
		for (int i = 0; i < l_looks.Length; i++)
		{
			object l_look = new StackBlockObj.StackObjStruct();
			Set(l_look, "m_ObjMesh", ModesArt<Mesh>("stackBlock" + i));
			Set(l_look, "m_MeshMat", Mat("stackBlock" + i));
			l_looks[i] = (StackBlockObj.StackObjStruct)l_look;
		}
		Set(l_blockObj, "m_StackObjects", l_looks);
		Set(l_blockObj, "m_MeshFilter", l_block.AddComponent<MeshFilter>());
		Set(l_blockObj, "m_MeshRenderer", l_block.AddComponent<MeshRenderer>());
		Set(stack, "m_blockObject", l_block);
		// The clouds keep level with the camera.
		Set(stack.gameObject.AddComponent<StackBkgScript>(), "m_CloudsTransform", Shape("Clouds", stack.transform).transform);
		Set(stack, "m_tuningPatterns", new StackMode_PatternStruct[] {
			ModesPattern(StackMode_BlockSpeed.Normal, StackMode_BlockSpeed.Slow),
			ModesPattern(StackMode_BlockSpeed.Slow, StackMode_BlockSpeed.Fast),
			ModesPattern(StackMode_BlockSpeed.Fast, StackMode_BlockSpeed.Normal),
		});
		Set(stack, "m_tuningPatternCodes", new string[] { "0120", "2010" });
	}

	static StackMode_PatternStruct ModesPattern(StackMode_BlockSpeed mid, StackMode_BlockSpeed end)
	{
		object l_pattern = new StackMode_PatternStruct();
		Set(l_pattern, "m_MidSpeed", mid);
		Set(l_pattern, "m_EndSpeed", end);
		return (StackMode_PatternStruct)l_pattern;
	}

	// Voice: the bottle's three probe boxes (right, down, up) under its voice-collider group, the
	// microphone's source and the two sliders (sensitivity 1: the level lifts the bottle as is),
	// the scrolling backdrop, the janitor, the permission popup, the pipe and cat prefabs, and the
	// pipe gaps by pattern digit.
	static void ModesVoice(GameMode_Voice voice)
	{
		GameObject l_group = (GameObject)ModesGet(s_bottle, "m_voiceCollidersParent");
		Collider2D[] l_probes = new Collider2D[3];
		Vector2[] l_offsets = { new Vector2(1.6f, 0f), new Vector2(0f, -2.6f), new Vector2(0f, 2.6f) };
		Vector2[] l_sizes = { new Vector2(0.6f, 3.6f), new Vector2(1.6f, 0.6f), new Vector2(1.6f, 0.6f) };
		string[] l_names = { "VoiceRight", "VoiceDown", "VoiceUp" };
		for (int i = 0; i < 3; i++)
		{
			BoxCollider2D l_probe = Box(Obj(l_names[i], l_group.transform), l_sizes[i].x, l_sizes[i].y);
			l_probe.offset = l_offsets[i];
			l_probe.isTrigger = true;
			l_probes[i] = l_probe;
		}
		Set(voice, "m_bottleVoiceColliders", l_probes);
		Set(voice, "m_MicrophoneSource", voice.gameObject.AddComponent<AudioSource>());

		Slider l_debug = Comp<Slider>("VoiceDebugSlider", s_canvas);
		l_debug.gameObject.SetActive(false);
		Set(voice, "m_voiceDebugSlider", l_debug);
		Slider l_sensitivity = Comp<Slider>("VoiceSensitivitySlider", s_canvas);
		l_sensitivity.value = 1f;
		l_sensitivity.gameObject.SetActive(false);
		Set(voice, "m_voiceSensitivitySlider", l_sensitivity);

		GameObject l_bkg = Shape("VoiceBackdrop", voice.transform);
		l_bkg.transform.position = new Vector3(-20f, 5f, 20f);
		Set(voice, "m_scrollingBkg", l_bkg.transform);
		Set(voice, "m_scrollBkgOffset", 60f);
		GameObject l_janitor = Shape("Janitor", voice.transform);
		l_janitor.transform.position = new Vector3(-16.65f, -10.7f, -3.69f);
		Set(voice, "m_JanitorTransform", l_janitor.transform);
		GameObject l_popup = UIObj("MicrophonePermissionPopup", s_canvas);
		Txt("Text", l_popup.transform).text = "ALLOW THE MICROPHONE TO PLAY";
		l_popup.SetActive(false);
		Set(voice, "m_audioPermissionPopup", l_popup);

		// A pipe: walls above and below a 12-high gap, and the score trigger across the gap.
		GameObject l_pipe = Prefab("VoicePipe");
		GameObject l_top = Shape("Top", l_pipe.transform);
		l_top.transform.localPosition = new Vector3(0f, 26f, 0f);
		Box(l_top, 3f, 40f);
		l_top.tag = "Bounds";
		GameObject l_bottom = Shape("Bottom", l_pipe.transform);
		l_bottom.transform.localPosition = new Vector3(0f, -26f, 0f);
		Box(l_bottom, 3f, 40f);
		l_bottom.tag = "Bounds";
		GameObject l_gap = Obj("Gap", l_pipe.transform);
		l_gap.tag = "Safe";
		BoxCollider2D l_gapBox = Box(l_gap, 1f, 12f);
		l_gapBox.isTrigger = true;
		Set(l_gap.AddComponent<VoicePipeObj>(), "m_scoreCollider", l_gapBox);
		Set(voice, "m_pipeObj", l_pipe);

		// A cat: it waits buried under the floor, and a striking one jumps up through the bottle's
		// path.
		GameObject l_cat = Prefab("VoiceCat");
		Shape("Mesh", l_cat.transform);
		Box(l_cat, 3f, 3f);
		l_cat.tag = "Die";
		l_cat.AddComponent<VoiceCatObj>();
		Set(voice, "m_CatJumperObj", l_cat);

		// Gap centres by digit: a steady level of about 0.5 (bottle at y 4.6) passes them all.
		Set(voice, "m_PipesHeightTuning", new Vector2[] { new Vector2(3f, 5f), new Vector2(4f, 7f) });
		Set(voice, "m_TuningCodes", new string[] { "0101", "0011" });
	}

	// Shoot: the turret on the left at the ducks' height (its barrel turns from straight up to
	// straight right), the bullet it loads and fires, the hit effect, the duck with its wing and
	// the falling dead duck; the ducks' height and speed by pattern digit.
	static void ModesShoot(GameMode_Shoot shoot)
	{
		GameObject l_shooterObj = Obj("Shooter", shoot.transform);
		l_shooterObj.transform.position = new Vector3(-17f, 10f, -5.58f);
		ShooterObjScript l_shooter = l_shooterObj.AddComponent<ShooterObjScript>();
		GameObject l_turret = Shape("Turret", l_shooterObj.transform);
		Transform l_tip = Obj("Tip", l_turret.transform, 0f, 2.5f).transform;
		Transform l_endTip = Obj("EndTip", l_turret.transform, 0f, 8f).transform;
		GameObject l_bullet = Shape("Bullet", shoot.transform);
		l_bullet.SetActive(false);
		ShooterBulletScript l_bulletScript = l_bullet.AddComponent<ShooterBulletScript>();
		Set(l_bulletScript, "m_MoveSpeed", 60f);
		// The hit box sits at the bullet's nose, clear of the loaded bottle it carries.
		BoxCollider2D l_bulletBox = Box(l_bullet, 1f, 1f);
		l_bulletBox.offset = new Vector2(0f, 1.5f);
		Set(l_bulletScript, "m_Collider2D", l_bulletBox);
		Set(l_shooter, "m_LineRenderer", l_shooterObj.AddComponent<LineRenderer>());
		Set(l_shooter, "m_TurretTransform", l_turret.transform);
		Set(l_shooter, "m_BulletObj", l_bullet);
		Set(l_shooter, "m_TipPos", l_tip);
		Set(l_shooter, "m_EndTipPos", l_endTip);
		shoot.m_ShooterObj = l_shooter;
		Set(shoot, "m_bulletObj", l_bullet);
		Set(shoot, "m_HitFx", Particles("HitFx", shoot.transform));

		GameObject l_duck = Shape("Duck", shoot.transform);
		l_duck.tag = "Enemy";
		Box(l_duck, 4f, 3f);
		l_duck.SetActive(false);
		shoot.m_DuckBodyObj = l_duck;
		Set(shoot, "m_DuckWingTransform", Shape("Wing", l_duck.transform).transform);
		GameObject l_dead = Prefab("DeadDuck");
		Rigidbody2D l_deadBody = l_dead.AddComponent<Rigidbody2D>();
		l_deadBody.gravityScale = 8f;
		shootDeadObj l_deadScript = l_dead.AddComponent<shootDeadObj>();
		Set(l_deadScript, "m_rigidBody", l_deadBody);
		Set(l_deadScript, "m_MeshTransform", Shape("Mesh", l_dead.transform).transform);
		Set(shoot, "m_DuckDeadObj", l_dead);

		Set(shoot, "m_HeightPosTuning", new Vector2[] { new Vector2(9.5f, 10.5f) });
		Set(shoot, "m_SpeedTuning", new float[] { 8f });
		Set(shoot, "m_TuningCodes", new string[] { "0|0" });
	}

	// Trash: the start platform on the left, the can (open at the top: two rim walls that the
	// bottle bounces off, and the score checker on its floor), its arrow, the score popup, and
	// the bouncy material the bottle gets here. Camera places by zoom step (every 10 points).
	static void ModesTrash(GameMode_Trash trash)
	{
		Set(trash, "m_platformObject", FixedPlatform("TrashStart", trash.transform, -14f, -7f, 6f));
		Set(trash, "m_objSpawnPoint", Obj("SpawnPoint", trash.transform, -14f, -7f));
		PhysicsMaterial2D l_bounce = new PhysicsMaterial2D("TrashBounce");
		l_bounce.bounciness = 0.4f;
		Set(trash, "m_bounceMaterial", l_bounce);
		Set(trash, "m_audioDie", Clip("trashDie"));

		GameObject l_can = Obj("TrashCan", trash.transform, 8f, -6f);
		Set(trash, "m_objTrashCan", l_can);
		GameObject l_canMesh = Shape("CanMesh", l_can.transform);
		l_canMesh.AddComponent<TrashModeAnimate>();
		Set(trash, "m_objTrashCanAnimator", l_canMesh);
		GameObject l_arrow = Shape("Arrow", l_can.transform);
		l_arrow.SetActive(false);
		Set(trash, "m_objTrashCanArrow", l_arrow);

		GameObject l_checkerObj = Obj("ScoreChecker", l_can.transform, 0f, 0.5f);
		l_checkerObj.tag = "Safe";
		Box(l_checkerObj, 9f, 1f);
		TrashModeScoreChecker l_checker = l_checkerObj.AddComponent<TrashModeScoreChecker>();
		Set(l_checker, "m_objParticles", Particles("PerfectParticles", l_can.transform).gameObject);
		Set(l_checker, "m_specialColor", Color.yellow);
		Set(l_checker, "m_normalColor", Color.white);
		GameObject l_textHolder = Obj("ScoreText", trash.transform);
		l_textHolder.SetActive(false);
		Set(l_checker, "m_objTextHolder", l_textHolder);
		Set(l_checker, "m_textScore", Txt("Text", l_textHolder.transform));
		Set(l_checker, "m_audioPerfect", Clip("trashPerfect"));
		GameObject l_flash = Shape("WhiteFlash", l_can.transform);
		l_flash.SetActive(false);
		Set(l_checker, "m_objWhiteFlash", l_flash);
		Set(l_checker, "m_trashCan", l_canMesh);
		Set(l_checker, "normalTrashTexture", ModesArt<Texture>("trashCan"));
		Set(l_checker, "goldenTrashTexture", ModesArt<Texture>("trashCanGold"));
		Set(trash, "m_objScoreChecker", l_checker);

		TargetSafe[] l_rims = new TargetSafe[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject l_rim = Obj(i == 0 ? "RimLeft" : "RimRight", l_can.transform, i == 0 ? -4.8f : 4.8f, 3f);
			l_rim.tag = "Safe";
			Box(l_rim, 0.6f, 6f);
			l_rims[i] = l_rim.AddComponent<TargetSafe>();
			Set(l_rims[i], "m_scoreChecker", l_checker);
		}
		Set(trash, "m_trashColliders", l_rims);

		trash.m_cameraSizes = new float[] { 25.5f, 22f, 19f };
		trash.m_cameraPosition = new Vector3[] { new Vector3(1.5f, 5f, -38f), new Vector3(3f, 8f, -38f), new Vector3(5f, 12f, -38f) };
	}

	// Target: the range (TargetLevel stands the bottles on it, its wind arrow on the HUD), the gun
	// at the near end of the range, and the bullet, explosion and bottle prefabs.
	static void ModesTarget(GameMode_Target target)
	{
		TargetLevel l_level = Comp<TargetLevel>("TargetRange", target.transform);
		Image l_wind = Img("WindArrow", s_canvas);
		l_wind.gameObject.SetActive(false);
		l_level.imageWindDirection = l_wind;
		Set(target, "m_objLevel", l_level);

		TargetGun l_gun = Comp<TargetGun>("TargetGun", target.transform);
		GameObject l_turret = Shape("Turret", l_gun.transform);
		Set(l_gun, "m_TurretTransform", l_turret.transform);
		Set(l_gun, "m_TipPos", Obj("Tip", l_turret.transform).transform);
		Set(target, "m_objGun", l_gun);
		Set(target, "m_directionalLight", s_light);

		target.m_prefabBullet = Prefab("TargetBullet");
		Shape("Mesh", target.m_prefabBullet.transform);
		target.m_prefabExplosion = Prefab("TargetExplosion");
		target.m_prefabExplosion.AddComponent<ParticleSystem>();
		target.m_prefabBottle = Prefab("TargetBottle");
		Shape("Mesh", target.m_prefabBottle.transform);
		Set(target, "m_objBottle", target.m_prefabBottle.AddComponent<TargetBottle>());
	}

	// Kick: the arm on the left (its pivot turns; the hinge at its end holds the bottle), the
	// arm's collider (a Die part: a throw that falls back on the arm ends the run), and the
	// platform that bobs at a random spot.
	static void ModesKick(GameMode_Throwy kick)
	{
		GameObject l_arm = Obj("Arm", kick.transform, -14f, -10f);
		GameObject l_armBody = Shape("ArmBody", l_arm.transform);
		l_armBody.transform.localPosition = new Vector3(2f, 1f, 0f);
		BoxCollider2D l_armBox = Box(l_armBody, 5f, 1f);
		l_armBody.tag = "Die";
		l_armBox.enabled = false;
		GameObject l_hinge = Obj("Hinge", l_arm.transform, 4f, 2f);
		Set(kick, "m_armTransform", l_arm.transform);
		kick.m_armHingeTransform = l_hinge.transform;
		Set(kick, "m_armHingeCollider", l_armBox);

		GameObject l_platform = Obj("KickPlatform", kick.transform, 13f, 6f);
		Box(l_platform, 6f, 1.3f);
		PlatformObject l_platformObj = l_platform.AddComponent<PlatformObject>();
		l_platformObj.currentNumber = 1000000;
		l_platformObj.spawnArea = Obj("spawnArea", l_platform.transform, 0f, 0.65f + TableToMatrixSpawnHeight);
		Shape("Mesh", l_platform.transform);
		kick.m_platformObject = l_platform.transform;
	}

	// 3D: the 3D bottle (a box of mass 2.5 that the 2D bottle rides, so that a swipe of about a
	// quarter of the screen reaches the next platform; its trail, the trigger around its
	// middle that fails a landing on its side, and the box under it that checks what it stands
	// on), the platform with its five kinds (boxes on the "Overlapping" layer, the top 0.5 above
	// the platform's origin), the backdrop, the end wall that follows the camera, the camera's
	// field of view by score step, and the levels (x: depth offset, y: gap to the next platform;
	// the kind).
	static void ModesThreeD(GameMode_3D threeD)
	{
		GameObject l_platformObj = Obj("Platform3D", threeD.transform);
		l_platformObj.transform.position = new Vector3(0f, 0f, 14.9f);
		threeDimensionMode_Object[] l_kinds = new threeDimensionMode_Object[5];
		int l_layer = LayerMask.NameToLayer("Overlapping");
		for (int i = 0; i < l_kinds.Length; i++)
		{
			GameObject l_kind = Shape(((threeDimensionMode_Objects)i).ToString(), l_platformObj.transform);
			l_kind.layer = l_layer;
			BoxCollider l_box = l_kind.AddComponent<BoxCollider>();
			l_box.center = new Vector3(0f, -1f, 0f);
			l_box.size = new Vector3(6f, 3f, 6f);
			l_kinds[i].m_gameObject = l_kind;
			l_kinds[i].m_yAdditivePos = 0.5f;
		}
		Platform_3dMode l_platform = l_platformObj.AddComponent<Platform_3dMode>();
		Set(l_platform, "m_platforms", l_kinds);
		threeD.m_currentPlatform = l_platform;

		GameObject l_bottleObj = Obj("Bottle3D", threeD.transform);
		l_bottleObj.transform.position = new Vector3(0f, 0.5f, 14.9f);
		Bottle3Dobject l_bottle = l_bottleObj.AddComponent<Bottle3Dobject>();
		Rigidbody l_body = l_bottleObj.AddComponent<Rigidbody>();
		l_body.mass = 2.5f;
		l_body.isKinematic = true;
		BoxCollider l_bottleBox = l_bottleObj.AddComponent<BoxCollider>();
		l_bottleBox.center = new Vector3(0f, 1.2f, 0f);
		l_bottleBox.size = new Vector3(1f, 2.4f, 1f);
		GameObject l_trail = Obj("Trail", l_bottleObj.transform);
		l_trail.AddComponent<TrailRenderer>();
		GameObject l_failObj = Obj("FailTrigger", l_bottleObj.transform, 0f, 0.84f);
		BoxCollider l_fail = l_failObj.AddComponent<BoxCollider>();
		l_fail.size = new Vector3(1.3f, 1.2f, 1.3f);
		l_fail.isTrigger = true;
		Set(l_failObj.AddComponent<Bottle3DTriggerChecker>(), "m_BottleObject", l_bottle);
		BoxCollider l_floorChecker = Obj("FloorChecker", l_bottleObj.transform).AddComponent<BoxCollider>();
		l_floorChecker.size = new Vector3(0.8f, 0.8f, 0.8f);
		l_floorChecker.isTrigger = true;
		Set(l_bottle, "m_GameModeParent", threeD);
		Set(l_bottle, "m_TrailRenderer", l_trail);
		l_bottle.m_rigidBody = l_body;
		Set(l_bottle, "m_BoxCollider", l_bottleBox);
		Set(l_bottle, "m_failTrigger", l_fail);
		Set(l_bottle, "m_floorChecker", l_floorChecker);
		l_bottle.m_hitColliders = new Collider[0];
		Set(threeD, "m_objectBottle", l_bottle);

		GameObject l_parallax = Shape("Backdrop3D", threeD.transform);
		l_parallax.transform.position = new Vector3(0f, 10f, 60f);
		Set(threeD, "m_parallaxObj", l_parallax);
		Set(threeD, "m_parallaxOffset", 80f);
		Set(threeD, "m_EndWallTransform", Obj("EndWall", threeD.transform).transform);
		Set(threeD, "m_perspectiveSizes", new float[] { 60f, 65f, 70f, 75f });
		Set(threeD, "m_LowEndLights", new GameObject[] { Comp<Light>("LowEndLight", threeD.transform).gameObject });
		Set(threeD, "m_HighEndLights", new GameObject[] { Comp<Light>("HighEndLight", threeD.transform).gameObject });
		Set(threeD, "m_levelTuning", new threeDimensionMode_Level[] {
			ModesLevel3D(0f, 9f, threeDimensionMode_Objects.Box),
			ModesLevel3D(2f, 10f, threeDimensionMode_Objects.Ladder),
			ModesLevel3D(-2f, 9f, threeDimensionMode_Objects.Tree),
			ModesLevel3D(0f, 11f, threeDimensionMode_Objects.RectGrass),
			ModesLevel3D(1f, 10f, threeDimensionMode_Objects.Cart),
		});
	}

	static threeDimensionMode_Level ModesLevel3D(float depth, float gap, threeDimensionMode_Objects kind)
	{
		threeDimensionMode_Level l_level = new threeDimensionMode_Level();
		l_level.m_platformPos = new Vector2(depth, gap);
		l_level.m_object = kind;
		return l_level;
	}

	// Matrix: the coaster under the bottle (on a holder of its own beside the bottle's visuals),
	// the streaming backdrop, the tutorial hand and texts, the landing popup and its particles,
	// the camera offsets, the platform spacing codes, and the Matrix platform prefab's launch pad:
	// the bottle rides it, and a tap pops it to local height 7 (it rests just below, so the pop
	// lifts the bottle a little before the launch).
	static void ModesMatrix(GameMode_Matrix matrix)
	{
		GameObject l_holder = Obj("MatrixHolder", s_gameScene.m_bottleHolder.transform);
		Set(matrix, "bottleHolder", l_holder);
		GameObject l_coaster = Shape("Coaster", l_holder.transform);
		l_coaster.transform.localPosition = new Vector3(0f, -2.2f, 0f);
		l_coaster.AddComponent<CoasterColorChanger>();
		l_coaster.SetActive(false);
		Set(matrix, "objBottleBottom", l_coaster);
		GameObject l_backdrop = Shape("MatrixBackdrop", matrix.transform);
		l_backdrop.transform.position = new Vector3(0f, 0f, 60f);
		Set(matrix, "offsetMover", l_backdrop.AddComponent<OffsetMover>());
		Set(matrix, "particleWorld", Particles("WorldParticles", matrix.transform).gameObject);
		Set(matrix, "particleScore", Particles("ScoreParticles", matrix.transform));

		Text l_tutorialText = Txt("MatrixTutorial", s_canvas);
		l_tutorialText.gameObject.SetActive(false);
		Set(matrix, "textTutorial", l_tutorialText);
		MatrixHandTutorial l_hand = Comp<MatrixHandTutorial>("MatrixHand", s_canvas);
		l_hand.gameObject.AddComponent<Image>();
		l_hand.m_spriteDown = Spr("matrixHandDown");
		l_hand.m_spriteUp = Spr("matrixHandUp");
		l_hand.gameObject.SetActive(false);
		Set(matrix, "handTutorial", l_hand);
		GameObject l_landing = Obj("LandingText", matrix.transform);
		l_landing.SetActive(false);
		Set(matrix, "textLanding", l_landing);
		Set(matrix, "textLandingScore", Txt("Text", l_landing.transform));
		Set(matrix, "colorText", Color.green);
		Set(matrix, "audioDown", Clip("matrixDown"));
		Set(matrix, "audioSpin", Clip("matrixSpin"));

		matrix.cameraXOffset = 12f;
		matrix.cameraYOffset = 4f;
		matrix.cameraZOffset = -60f;
		matrix.rotation = Vector3.zero;
		matrix.isOrtho = false;
		Set(matrix, "ListOfTuning", new List<string> { "N", "D", "N", "F" });

		GameObject l_prefab = s_gameScene.m_listPlatformPrefabObjects[35];
		GameObject l_pad = Shape("LaunchPad", l_prefab.transform);
		l_pad.transform.localPosition = new Vector3(0f, 6.5f, 0f);
		l_prefab.AddComponent<PlatformColorChanger>().topPlatform = l_pad;
	}

	// A private serialized field's value.
	static object ModesGet(object target, string field)
	{
		return target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
	}
}

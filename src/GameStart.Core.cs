/*
 * The start, scene 1, core part: the camera, the light, the world (floor, death plane, walls,
 * lava), the bottle, the managers that carry data (ZGameMgr with the trophy table, GameScene with
 * its HUD and tutorial, GameModesController with the 25 modes), Level's tuning and the platform
 * prefabs, the aim line, the main-menu room, the music, the privacy panel, the EventSystem and the
 * backdrops that follow the camera.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class GameStart
{
	// The mode classes in GameModes order.
	static readonly System.Type[] s_modeTypes =
	{
		typeof(GameMode_Level), typeof(GameMode_Endless), typeof(GameMode_Impossible), typeof(GameMode_Zen),
		typeof(GameMode_Space), typeof(GameMode_BottleCap), typeof(GameMode_Free), typeof(GameMode_CapLevel),
		typeof(GameMode_Tower), typeof(GameMode_Challenge), typeof(GameMode_City), typeof(GameMode_Marker),
		typeof(GameMode_Drone), typeof(GameMode_Table), typeof(GameMode_Lava), typeof(GameMode_Fidget),
		typeof(GameMode_Inferno), typeof(GameMode_Stack), typeof(GameMode_Voice), typeof(GameMode_Shoot),
		typeof(GameMode_Trash), typeof(GameMode_Target), typeof(GameMode_Throwy), typeof(GameMode_3D),
		typeof(GameMode_Matrix)
	};

	/// <summary>
	/// Shown names, in the same order as s_modeTypes. BuildModes reads entry i for the mode of type
	/// i, so both arrays must keep 25 entries in GameModes order.
	/// </summary>
	static readonly string[] s_modeNames =
	{
		"LEVEL", "ENDLESS", "IMPOSSIBLE", "ZEN", "SPACE", "BOTTLE CAP", "FREE", "CAP LEVEL", "TOWER",
		"CHALLENGE", "CITY", "MARKER", "DRONE", "TABLE", "LAVA", "FIDGET", "INFERNO", "STACK", "VOICE",
		"SHOOT", "TRASH", "TARGET", "KICK", "3D", "MATRIX"
	};

	// Modes that resume the saved level; the others are high-score modes.
	static readonly GameModes[] s_levelModes =
	{
		GameModes.Level, GameModes.Zen, GameModes.Space, GameModes.CapLevel, GameModes.City, GameModes.Inferno, GameModes.ThreeDimension
	};

	// The bottle's mass: with the game's flick force (400 per world unit of drag) a swipe of about
	// 13 world units lands on the next platform.
	const float BottleMass = 1.5f;

	/// <summary>
	/// The order matters. BuildManagers uses the camera and light made first. BuildBottle writes
	/// into s_gameScene and reuses the lava floor. The HUD, prefab and menu steps also fill
	/// s_gameScene.
	/// </summary>
	static partial void BuildCore()
	{
		BuildCameraAndWorld();
		BuildManagers();
		BuildBottle();
		BuildModes();
		BuildPlatformPrefabs();
		BuildHud();
		BuildTouchLines();
		BuildMainMenuRoom();
	}

	static void BuildCameraAndWorld()
	{
		// The camera sits 50 units in front of the scene and shows 37 world units above and below
		// its centre. ZCameraMgr and CameraLavaMode share its object.
		GameObject cam = Obj("Main Camera", s_world);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 6f, -50f);
		s_camera = cam.AddComponent<Camera>();
		s_camera.orthographic = true;
		s_camera.orthographicSize = 37f;
		s_camera.backgroundColor = Color.yellow;
		cam.AddComponent<ZCameraMgr>();
		s_cameraLava = cam.AddComponent<CameraLavaMode>();

		s_light = Comp<Light>("Directional Light", s_world);

		// The lava floor, 400 wide and 4 high at y -80, lies below both death planes. It is also
		// the bottle's m_objectDie.
		GameObject lava = Obj("LavaFloor", s_world, 0f, -80f);
		lava.tag = "Lava";
		Box(lava, 400f, 4f);
		s_cameraLava.m_floorObject = lava;

		GameObject events = Obj("EventSystem", s_root.transform);
		// The drag-threshold component is handed the EventSystem created on the same object, wired
		// by its field name.
		Set(events.AddComponent<AdaptingEventSystemDragThreshold>(), "m_EventSystem", events.AddComponent<EventSystem>());
		events.AddComponent<CustomStandaloneInputModule>();

		// Backdrops that follow the camera: the sky (its texture scrolls) on it, the skyline below
		// it at a fixed height.
		GameObject sky = Shape("Sky", s_world);
		// UVUnwrap gets the sky renderer's own material instance, the one it scrolls.
		sky.AddComponent<StickToCam>();
		sky.AddComponent<UVUnwrap>().m_material = sky.GetComponent<Renderer>().material;
		// The skyline sits 10 below and 20 behind the origin and follows the camera through
		// objStickToCamera.
		GameObject skyline = Shape("Skyline", s_world);
		skyline.transform.position = new Vector3(0f, -10f, 20f);
		skyline.AddComponent<objStickToCamera>();
	}

	static void BuildManagers()
	{
		GameObject mgr = Obj("ZGameMgr", s_root.transform);
		s_gameMgr = mgr.AddComponent<ZGameMgr>();
		// The trophy table is read from the assembly's embedded resource. If the resource is
		// missing, the null stream makes the StreamReader throw.
		using (Stream csv = typeof(GameStart).Assembly.GetManifestResourceStream("TrophyThresholds.csv"))
		using (StreamReader reader = new StreamReader(csv))
		{
			// Trailing line breaks are cut, so the text ends on the last row.
			Set(s_gameMgr, "m_TrophiesTuningCsv", new TextAsset(reader.ReadToEnd().TrimEnd('\r', '\n')));
		}
		// Fixed notification, purchase, link, ad and message settings that ZGameMgr reads. In each
		// chained assignment the iOS and Android fields get the same value.
		s_gameMgr.NOTIFICATION_ID = 1;
		s_gameMgr.NOTIFICATION_TIME = 60;
		s_gameMgr.UPDATE_NUMBER = 1;
		// These purchase ids are reused by the IAP part for its collection buttons.
		s_gameMgr.IAP_ID_REMOVEADS = "iap.removeads";
		s_gameMgr.IAP_ID_COIN1 = "iap.coin1";
		s_gameMgr.IAP_ID_COIN2 = "iap.coin2";
		s_gameMgr.IAP_ID_COIN3 = "iap.coin3";
		s_gameMgr.IAP_ID_COIN4 = "iap.coin4";
		s_gameMgr.IAP_ID_COIN5 = "iap.coin5";
		s_gameMgr.IAP_ID_COIN6 = "iap.coin6";
		s_gameMgr.IAP_ID_CLASSICBOTTLES = "iap.classicbottles";
		s_gameMgr.IAP_ID_FOODBOTTLES = "iap.foodbottles";
		s_gameMgr.IAP_ID_GAMERBOTTLES = "iap.gamerbottles";
		s_gameMgr.IAP_ID_MANMADEBOTTLES = "iap.manmadebottles";
		s_gameMgr.IAP_ID_FANTASYBOTTLES = "iap.fantasybottles";
		s_gameMgr.RATEUS_URL_IOS = "https://store.example/ios/rate";
		s_gameMgr.RATEUS_URL_ANDROID = "https://store.example/android/rate";
		s_gameMgr.FOLLOWUS_URL_IOS = s_gameMgr.FOLLOWUS_URL_ANDROID = "https://social.example/follow";
		s_gameMgr.LIKEUS_URL_IOS = s_gameMgr.LIKEUS_URL_ANDROID = "https://social.example/like";
		s_gameMgr.SUBSCRIBE_URL_IOS = s_gameMgr.SUBSCRIBE_URL_ANDROID = "https://video.example/subscribe";
		s_gameMgr.FOLLOWTWITCH_URL_IOS = s_gameMgr.FOLLOWTWITCH_URL_ANDROID = "https://stream.example/follow";
		s_gameMgr.MOREGAMES_URL_IOS = s_gameMgr.MOREGAMES_URL_ANDROID = "https://store.example/developer";
		s_gameMgr.BANNER_URL_IOS = s_gameMgr.BANNER_URL_ANDROID = "banner-unit";
		s_gameMgr.INTERSTITIAL_URL_IOS = s_gameMgr.INTERSTITIAL_URL_ANDROID = "interstitial-unit";
		s_gameMgr.CROSS_PROMO_ADS_ANDROID = s_gameMgr.CROSS_PROMO_ADS_IOS = "cross-promo";
		s_gameMgr.GAME_HASHTAG = "#bottleflip";
		s_gameMgr.INSTANT_NOTIFICATION_MESSAGE = "Your bottle is waiting!";
		s_gameMgr.NOTIFICATION_MESSAGE = "Come back and flip!";

		GameObject scene = Obj("GameScene", s_root.transform);
		s_gameScene = scene.AddComponent<GameScene>();
		s_gameScene.m_objectCamera = s_camera.gameObject;
		s_gameScene.m_directionalLight = s_light;
		// The city camera and light colour lists have three entries each, paired by index.
		s_gameScene.m_cityCameraColor = new List<Color> { Color.yellow, Color.cyan, Color.white };
		s_gameScene.m_cityLightColor = new List<Color> { Color.white, Color.white, Color.white };
		s_gameScene.matrixModeColor = Color.green;
		s_gameScene.m_audioButton = Clip("button");
		s_gameScene.m_audioBuy = Clip("buy");
		s_gameScene.m_audioScore = Clip("score");
		s_gameScene.m_audioCoin = Clip("coin");
		s_gameScene.m_audioDoubleFlip = Clip("doubleFlip");
		s_gameScene.m_audioDie = Clip("die");

		// DieGround, 400 wide at y -20 under Floor, is the first Die surface a falling bottle
		// meets. The DeathPlane at -60 is 4000 wide and catches what passes it.
		GameObject floor = Obj("Floor", s_world);
		GameObject dieGround = Obj("DieGround", floor.transform, 0f, -20f);
		dieGround.tag = "Die";
		Box(dieGround, 400f, 2f);
		s_gameScene.m_objectFloorObject = floor;
		s_gameScene.m_materialGround = Shape("Ground", s_world);
		GameObject deathPlane = Obj("DeathPlane", s_world, 0f, -60f);
		deathPlane.tag = "Die";
		Box(deathPlane, 4000f, 4f);
		s_gameScene.m_objectFloorDieObject = deathPlane;

		// The walls are children of the camera object, so they move with it. Each is 2 wide, 400
		// high and tagged Die.
		CameraWallsObj walls = Comp<CameraWallsObj>("CameraWalls", s_camera.transform);
		Set(walls, "m_LeftWall", DieWall("LeftWall", walls.transform).transform);
		Set(walls, "m_RightWall", DieWall("RightWall", walls.transform).transform);
		s_gameScene.m_CameraWallsCtrl = walls;

		// The coin is a 2 by 2 trigger tagged Coin, so it is touched without being landed on. It
		// stays hidden until the game shows it.
		GameObject coin = Obj("BonusCoin", s_world);
		coin.tag = "Coin";
		Box(coin, 2f, 2f).isTrigger = true;
		// Its glow blinks with an alpha value of 0.3.
		Obj("Glow", coin.transform).AddComponent<SpriteRenderer>().gameObject.AddComponent<ZBlinker>().alphavalue = 0.3f;
		coin.SetActive(false);
		s_gameScene.m_objectCoin = coin;

		// The tutorial arrow bobs over the target.
		GameObject arrow = Obj("TutorialArrow", s_world);
		// The arrow moves 1.5 units up over 0.5 s with an ease-in-out curve, set by field name.
		ZJumper jumper = arrow.AddComponent<ZJumper>();
		Set(jumper, "duration", 0.5f);
		Set(jumper, "positionChange", new Vector3(0f, 1.5f, 0f));
		Set(jumper, "easeType", LeanTweenType.easeInOutQuad);
		arrow.SetActive(false);
		s_gameScene.m_objectTutorialArrow = arrow;

		GameObject particle = Obj("PerfectParticle", s_world);
		particle.AddComponent<ParticleSystem>();
		s_gameScene.m_objectParticlePerfect = particle;
		s_gameScene.m_objCoinDropParticle = Prefab("CoinDropParticle");

		// The privacy panel is built hidden. Its CanvasGroup, OK button group and check mark go
		// into ZPrivacyMgr's fields, and the panel itself into GameScene's m_privacyPolicy.
		GameObject privacy = UIObj("PrivacyPolicy", s_canvas);
		ZPrivacyMgr privacyMgr = privacy.AddComponent<ZPrivacyMgr>();
		Set(privacyMgr, "m_privacyPanelParent", privacy.AddComponent<CanvasGroup>());
		Set(privacyMgr, "m_OkButton", Comp<CanvasGroup>("OkButton", privacy.transform));
		Set(privacyMgr, "m_checkAcceptGfx", UIObj("CheckAccept", privacy.transform));
		Txt("Message", privacy.transform).text = "PLEASE READ AND ACCEPT OUR PRIVACY POLICY";
		privacy.SetActive(false);
		Set(s_gameScene, "m_privacyPolicy", privacy);

		// The looping music source is given to BgmObj by field name.
		GameObject music = Obj("Music", s_root.transform);
		AudioSource musicSource = music.AddComponent<AudioSource>();
		musicSource.clip = Clip("music");
		musicSource.loop = true;
		Set(music.AddComponent<BgmObj>(), "m_AudioSource", musicSource);
	}

	/// <summary>
	/// The left and right walls share this builder: a tall thin Die box under the given parent.
	/// </summary>
	static GameObject DieWall(string name, Transform parent)
	{
		GameObject wall = Obj(name, parent);
		wall.tag = "Die";
		Box(wall, 2f, 400f);
		return wall;
	}

	static void BuildBottle()
	{
		GameObject go = Obj("WaterBottle", s_world);
		go.tag = "Player";
		s_bottle = go.AddComponent<WaterBottle>();
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		// BottleMass sets the mass. The body starts kinematic, so gravity (scale 8) does not move
		// it yet.
		body.mass = BottleMass;
		body.gravityScale = 8f;
		body.isKinematic = true;
		// The body: narrower than every side collider the modes set, and clear of the bottom one,
		// so that a landing touches with the bottom collider alone.
		BoxCollider2D bodyCollider = Box(go, 0.7f, 4.1f);
		// The body box spans y -1.905 to 2.195. The bottom collider spans -2.195 to -1.585, so its
		// lowest edge lies 0.29 below the body's. The body is 0.7 wide against 1.77 for the bottom
		// collider.
		bodyCollider.offset = new Vector2(0f, 0.145f);
		go.AddComponent<CheckTotalRotation>();

		// The three shape colliders and the visuals hang under the BottleHolder pivot, not under
		// the bottle root.
		GameObject pivot = Obj("BottleHolder", go.transform);
		GameObject visuals = Obj("Bottle", pivot.transform);
		GameObject[] groups = BottleGroups(visuals.transform);

		// Bottom at -1.89 (1.77 by 0.61), side centred (2.41 by 2.56), end at +1.95 (1.2 by 0.5).
		// They go into m_bottleColliders in that order.
		BoxCollider2D bottom = Box(Obj("BottomCollider", pivot.transform), 1.77f, 0.61f);
		bottom.offset = new Vector2(0f, -1.89f);
		BoxCollider2D side = Box(Obj("SideCollider", pivot.transform), 2.41f, 2.56f);
		BoxCollider2D end = Box(Obj("EndCollider", pivot.transform), 1.2f, 0.5f);
		end.offset = new Vector2(0f, 1.95f);
		GameObject voice = Obj("VoiceColliders", go.transform);
		voice.SetActive(false);

		// Dust and smoke are placed in the world, not under the bottle, and start hidden.
		GameObject dust = Obj("Dust", s_world);
		dust.AddComponent<ParticleSystem>();
		dust.SetActive(false);
		GameObject smoke = Obj("Smoke", s_world);
		smoke.SetActive(false);

		s_bottle.m_objTrails = Obj("Trails", go.transform);
		s_bottle.m_objTrails.SetActive(false);
		s_bottle.m_objectSmokeParticle = smoke;
		s_bottle.m_objectDustParticle = dust;
		// The same lava floor as the camera's.
		s_bottle.m_objectDie = s_cameraLava.m_floorObject;
		s_bottle.m_audioHit = Clip("bottleHit");
		s_bottle.m_audioDieBurn = Clip("dieBurn");
		s_bottle.m_audioGlassBreak = Clip("glassBreak");
		// The glass-break list holds one clip.
		s_bottle.m_listOfGlassBreak = new List<AudioClip> { Clip("glassBreak1") };
		Set(s_bottle, "m_BottleGroups", groups);
		Set(s_bottle, "m_bottleColliders", new[] { bottom, side, end });
		Set(s_bottle, "m_BoxCollider2D", bodyCollider);
		Set(s_bottle, "m_RigidBody2D", body);
		Set(s_bottle, "m_colliderForOverlap", bodyCollider);
		Set(s_bottle, "m_BottleHoldersTransform", pivot.transform);
		Set(s_bottle, "m_voiceCollidersParent", voice);

		// GameScene gets the bottle root, the pivot, the visuals and each collider by role.
		s_gameScene.m_objectBottle = go;
		s_gameScene.m_objectBottleHolder = pivot;
		s_gameScene.m_bottleHolder = visuals;
		s_gameScene.m_bottleCollider = bottom;
		s_gameScene.m_bottleSideCollider = side;
		s_gameScene.m_bottleEndCollider = end;
	}

	static void BuildModes()
	{
		GameObject controller = Obj("GameModes", s_root.transform);
		s_modesController = controller.AddComponent<GameModesController>();
		// Type i becomes enum value i. Each mode gets its own hidden child, a save name such as
		// BestLevel, a leaderboard id such as leaderboard_level, and a Level or HighScore type
		// from s_levelModes.
		for (int i = 0; i < s_modeTypes.Length; i++)
		{
			GameObject child = Obj("Mode_" + ((GameModes)i), controller.transform);
			GameMode mode = (GameMode)child.AddComponent(s_modeTypes[i]);
			mode.m_saveName = "Best" + ((GameModes)i);
			mode.m_modeName = s_modeNames[i];
			mode.m_ModeType = System.Array.IndexOf(s_levelModes, (GameModes)i) >= 0 ? ModeType.Level : ModeType.HighScore;
			mode.m_AndroidLb = mode.m_IosLb = "leaderboard_" + ((GameModes)i).ToString().ToLower();
			child.SetActive(false);
			s_mode[i] = mode;
			// s_mode and m_gameModes are both filled in enum order.
			s_modesController.m_gameModes.Add(mode);
		}

		GameMode_Level level = (GameMode_Level)s_mode[(int)GameModes.Level];
		// Four camera sizes and heights, paired by index.
		level.m_cameraSizes = new[] { 25.5f, 24f, 22.5f, 21f };
		level.m_cameraHeights = new[] { 6f, 8f, 10f, 12f };
		// x: the gap to the next platform, y: its height, z: its prefab (0..8).
		level.m_levelTuning = new Vector3[300];
		for (int i = 0; i < level.m_levelTuning.Length; i++)
		{
			// Entry i gives a gap of 12 + i%3, a height of -12 + i%4 and prefab i%9. For i = 5
			// that is 14, -11 and 5. The pattern repeats every 36 entries.
			level.m_levelTuning[i] = new Vector3(12f + (i % 3), -12f + (i % 4), i % 9);
		}

		// The background chunks: wide enough that the next one is placed before the bottle
		// passes the current one's far edge.
		s_modesController.m_parallaxObj = CityBackground("Parallax", s_world, "City", 400f, 20f);
	}

	// A background of two city blocks (triggers, so that nothing lands on them) and no bricks.
	static ParallaxBg CityBackground(string name, Transform parent, string block, float width, float height)
	{
		ParallaxBg background = Comp<ParallaxBg>(name, parent);
		background.m_cityModels = new List<GameObject>();
		for (int i = 0; i < 2; i++)
		{
			GameObject city = Obj(block + i, background.transform);
			// Each block is a trigger, so the bottle passes through it.
			Box(city, width, height).isTrigger = true;
			background.m_cityModels.Add(city);
		}
		// The brick lists are empty but not null.
		background.m_brickWalls = new List<GameObject>();
		background.m_brickFloors = new List<GameObject>();
		background.m_brickEdges = new List<GameObject>();
		background.m_brickSolidColor = new List<GameObject>();
		return background;
	}

	// 36 platform prefabs: 0..15 the generic platforms, 16..33 the city props, 34 unused, 35 the
	// Matrix platform. Each carries a PlatformObject beside its BoxCollider2D and a spawnArea where
	// the bottle stands.
	static void BuildPlatformPrefabs()
	{
		s_gameScene.m_listPlatformPrefabObjects = new List<GameObject>();
		// All 36 prefabs are the same 6 by 2 platform. A prefab's index is its position in the
		// list.
		for (int i = 0; i < 36; i++)
		{
			s_gameScene.m_listPlatformPrefabObjects.Add(PlatformPrefab("Platform" + i, 6f, 2f));
		}
	}

	internal static GameObject PlatformPrefab(string name, float width, float height)
	{
		GameObject go = Prefab(name);
		Box(go, width, height);
		PlatformObject platform = go.AddComponent<PlatformObject>();
		// The spawn point is 2.25 above the top face (y 3.25 for a platform 2 high). That is a
		// little more than the 2.195 the bottle's bottom collider reaches below the bottle's
		// origin.
		platform.spawnArea = Obj("spawnArea", go.transform, 0f, height / 2f + 2.25f);
		Shape("Mesh", go.transform);
		return go;
	}

	static void BuildHud()
	{
		GameObject score = UIObj("Score", s_canvas);
		s_gameScene.m_rootUIScore = score;
		Set(s_gameScene, "m_ScoreRectTransform", (RectTransform)score.transform);
		// Each score and level text has a shadow text beside it under the same Score root.
		s_gameScene.m_textScore = Txt("TextScore", score.transform);
		s_gameScene.m_textScoreShadow = Txt("TextScoreShadow", score.transform);
		s_gameScene.m_textLevel = Txt("TextLevel", score.transform);
		s_gameScene.m_textLevelShadow = Txt("TextLevelShadow", score.transform);
		s_gameScene.m_textTries2 = Txt("TextTries", score.transform);

		GameObject main = UIObj("Main", s_canvas);
		s_gameScene.m_rootMain = main;
		// The next and previous mode labels sit under MenuObjects, separate from the banner and
		// message texts.
		s_gameScene.m_menuObjectsParent = UIObj("MenuObjects", main.transform);
		s_gameScene.m_textNextMode = Txt("TextNextMode", s_gameScene.m_menuObjectsParent.transform);
		s_gameScene.m_textPrevMode = Txt("TextPrevMode", s_gameScene.m_menuObjectsParent.transform);
		s_gameScene.m_textModeBanner = Txt("TextModeBanner", main.transform);
		s_gameScene.m_textMessage = Txt("TextMessage", main.transform);

		GameObject coins = UIObj("Coins", s_canvas);
		s_gameScene.m_objCoinGroup = coins;
		s_gameScene.m_objCoinIcon = UIObj("CoinIcon", coins.transform);
		s_gameScene.m_textHit = Txt("TextCoins", coins.transform);
		s_gameScene.m_imgFlipsTopBar = Img("CoinsBar", coins.transform);

		s_gameScene.m_imgOverlay = Img("Overlay", s_canvas);
		s_gameScene.m_objMasterFlipBanner = UIObj("MasterFlipBanner", s_canvas);
		// The master flip banner's glow loops its alpha with value 0.5 over 0.5 s.
		ZObjectAnimator bannerGlow = Comp<SpriteRenderer>("Glow", s_gameScene.m_objMasterFlipBanner.transform).gameObject.AddComponent<ZObjectAnimator>();
		bannerGlow.animType = ANIM_TYPE.LOOP_ALPHA_INOUT;
		bannerGlow.value = 0.5f;
		bannerGlow.time = 0.5f;
		s_gameScene.m_objectMiss = UIObj("Miss", s_canvas);
		s_gameScene.m_textMiss = Txt("TextMiss", s_gameScene.m_objectMiss.transform);
		// The miss icon shakes once, value 10 over 0.2 s. The Miss group starts hidden.
		ZObjectAnimator missIcon = Img("Icon", s_gameScene.m_objectMiss.transform).gameObject.AddComponent<ZObjectAnimator>();
		missIcon.animType = ANIM_TYPE.SHAKE_ONCE;
		missIcon.value = 10f;
		missIcon.time = 0.2f;
		s_gameScene.m_objectMiss.SetActive(false);
		s_gameScene.m_objectSuccess = UIObj("Success", s_canvas);
		Comp<SpriteRenderer>("Glow", s_gameScene.m_objectSuccess.transform);
		s_gameScene.m_objectSuccess.SetActive(false);
		s_gameScene.m_objectTutorial = UIObj("Tutorial", s_canvas);
		s_gameScene.m_objectTextTutorial = UIObj("TutorialText", s_gameScene.m_objectTutorial.transform);
		Text tutorialText = Txt("Text", s_gameScene.m_objectTextTutorial.transform);
		tutorialText.text = "SWIPE UP TO FLIP";
		// The text starts fully transparent, so nothing shows until its animation raises the
		// alpha.
		tutorialText.color = new Color(1f, 1f, 1f, 0f);
		GameObject hand = Obj("TutorialHand", s_gameScene.m_objectTutorial.transform);
		hand.AddComponent<SpriteRenderer>();
		TutorialHandAnimator handAnim = hand.AddComponent<TutorialHandAnimator>();
		handAnim.m_spriteDown = Spr("handDown");
		handAnim.m_spriteUp = Spr("handUp");
		// Both the hand and the whole tutorial start hidden. The hand's down and up sprites are
		// set for TutorialHandAnimator.
		hand.SetActive(false);
		s_gameScene.m_scriptTutorialHand = handAnim;
		s_gameScene.m_objectTutorial.SetActive(false);
		// Added while hidden, so that its fade-in first runs when the game shows the text.
		tutorialText.gameObject.AddComponent<ZFlyAnimator>();
		s_gameScene.m_objectNoInternet = UIObj("NoInternet", s_canvas);
		Txt("Text", s_gameScene.m_objectNoInternet.transform).text = "NO INTERNET CONNECTION";
		s_gameScene.m_objectNoInternet.SetActive(false);
		s_gameScene.m_btnInGameShare = UIObj("InGameShare", s_canvas);
		s_gameScene.m_btnInGameShare.SetActive(false);
		// An empty array rather than null.
		Set(s_gameScene, "m_iPhoneXResolutionAffects", new RectTransform[0]);
	}

	// The aim while the player drags in play: UI circles from the touch start to the finger, and a
	// world line between two end points; hidden until a press.
	static void BuildTouchLines()
	{
		GameObject ui = UIObj("TouchLineUI", s_canvas);
		TouchLineRendererUI uiLine = ui.AddComponent<TouchLineRendererUI>();
		uiLine.m_canvas = s_canvas.GetComponent<Canvas>();
		uiLine.m_objInitialTouch = Img("InitialTouch", ui.transform).gameObject;
		uiLine.m_objCurrentTouch = Img("CurrentTouch", ui.transform).gameObject;
		uiLine.m_listObjCircle = new List<GameObject>();
		// Five circles for the drag path.
		for (int i = 0; i < 5; i++)
		{
			uiLine.m_listObjCircle.Add(Img("Circle" + i, ui.transform).gameObject);
		}

		GameObject world = Obj("TouchLine", s_world);
		// The line renderer starts disabled.
		world.AddComponent<LineRenderer>().enabled = false;
		TouchLineRenederer worldLine = world.AddComponent<TouchLineRenederer>();
		worldLine.m_objInitTouch = Obj("InitTouch", world.transform);
		worldLine.m_objCurTouch = Obj("CurTouch", world.transform);
		// Only the direct children of both roots are hidden. TouchLineUI and TouchLine themselves
		// stay active.
		foreach (Transform point in new[] { ui.transform, world.transform })
		{
			foreach (Transform child in point)
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	static void BuildMainMenuRoom()
	{
		// The menu room sits far from the play area, at x -109 and y 400.
		GameObject room = Obj("MainMenuRoom", s_world, -109f, 400f);
		MainMenuScene menu = room.AddComponent<MainMenuScene>();
		Set(menu, "m_objBrick", Shape("Brick", room.transform).GetComponent<Renderer>());
		Set(menu, "m_objBrickGround", Shape("BrickGround", room.transform).GetComponent<Renderer>());
		Set(menu, "m_objGround", Shape("Ground", room.transform).GetComponent<Renderer>());
		Set(menu, "m_objWall", Shape("Wall", room.transform).GetComponent<Renderer>());
		Shape("Sign", room.transform).AddComponent<Rotator>();
		// A second, separate set of bottle groups for the menu. Common and rare are public fields,
		// and special is set by field name.
		GameObject[] groups = BottleGroups(room.transform);
		menu.m_objCommonBottle = groups[0];
		menu.m_objRareBottle = groups[1];
		Set(menu, "m_objSpecialBottle", groups[2]);
		s_gameScene.m_objMainMenuScene = menu;
	}

	// The common, rare and special bottle groups, in that order.
	static GameObject[] BottleGroups(Transform parent)
	{
		// Each call builds new groups, so the playing bottle and the menu room get their own
		// copies.
		return new[]
		{
			BottleGroup("common", CommonBottles, parent),
			BottleGroup("rare", RareBottles, parent),
			BottleGroup("special", SpecialBottles, parent)
		};
	}
}

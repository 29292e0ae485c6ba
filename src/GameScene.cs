/*
 * Runs the single scene of the bottle-flip game: Awake seeds missing PlayerPrefs defaults, and
 * Start restores coins, mode, trophies and badge before showing the main menu. A GAME_STATE
 * machine then moves between menu (START), play (IDLE), RESULTS, SHOP, MODE_SELECT and UNLOCK.
 * During play, Update turns a mouse drag into force and torque on WaterBottle through
 * BottleReleasedThenFlip, and the outcome comes back through Score or Die. Those two update
 * scores, saved bests, trophies, achievements, ads and coin unlocks, then queue SetupLevel to
 * rebuild the level. Behaviour specific to a mode goes to the current GameMode of
 * GameModesController through its Gamescene_ hooks, while this class keeps the shared chain of
 * previous, current and target platforms spawned from pooled prefabs. Coins (saved as "Hit"), the
 * purchase count and m_listPrices together decide when a loot-box unlock starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using System.IO;
using System.Globalization;
using UnityEngine.Advertisements;
using System.Linq;

using UnityEngine.EventSystems;
using Firebase.Analytics;

public class GameScene : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts can reach this scene through GameScene.instance only after it
	/// has woken; a later GameScene waking would replace it.
	/// </summary>
	public static GameScene instance;
	/// <summary>
	/// Overwritten in Awake by SwitchQualitySettingByProcessor from the processor speed; true only
	/// until then.
	/// </summary>
	[HideInInspector] public bool m_isHighEnd = true;
	[SerializeField] private UIWidthLimiter m_LogoWidthLimiter;
	/// <summary>
	/// Captured in Awake from the main camera before any mode or ResetScene recolours the
	/// background.
	/// </summary>
	[HideInInspector] public Color m_normalCameraBkgColor;

	[Space]
	public MainMenuScene m_objMainMenuScene;
	/// <summary>
	/// True only between a first-try success in Score and the reset at the end of Score;
	/// AnimateTriesText and CheckAchievementStatus read it in that window, and ResetScene also
	/// clears it.
	/// </summary>
	[HideInInspector] public bool m_isMasterFlip;
	public Image m_imgOverlay;
	public GameObject m_objMasterFlipBanner;
	public GameObject m_objCoinGroup;
	public GameObject m_objCoinIcon;
	public Image m_imgChestHolder;
	public Sprite m_sprRareChest;
	public Sprite m_sprCommonChest;
	public GameObject m_rootUIScore;
	public GameObject m_rootMain;

	/// <summary>
	/// Indices of common bottles that are not yet owned and can be bought, filled by
	/// CheckPurchasableBottles; UnlockNewItem clears and refills it before each pick.
	/// </summary>
	[HideInInspector] public List<int> m_listItemsToUnlock;
	/// <summary>
	/// Indices of rare bottles not yet owned, filled the same way as m_listItemsToUnlock from the
	/// "rareBottle" keys.
	/// </summary>
	[HideInInspector] public List<int> m_listRareItemsToUnlock;
	/// <summary>
	/// Appended after the coin fraction in every coins label; it starts empty and no code in this
	/// class changes it.
	/// </summary>
	private string m_stringSuffix = string.Empty;
	/// <summary>
	/// Rare-or-common pattern indexed by purchase count modulo 7: purchase 1 or 6 gives rare, and
	/// so do 8 (8 % 7 = 1) and 13 (13 % 7 = 6); every other count gives common.
	/// </summary>
	private List<bool> m_listOfRareOccurences = new List<bool>{false,true,false,false,false,false,true};
	public GameObject m_objectParticlePerfect;
	public GameObject m_objectMiss;
	public GameObject m_objectSuccess;
	public GameObject m_objectTutorial;
	public GameObject m_menuObjectsParent;
	public GameObject m_objectTextTutorial;
	public GameObject m_objectNoInternet;
	public Light m_directionalLight;
	public GameObject m_objectBottle;
	/// <summary>
	/// Starts at -1, so the first successful flip after launch always counts as a play in
	/// PlayModeAnalytic.
	/// </summary>
	private int m_lastMode = -1;
	/// <summary>
	/// Indexed 0..2 by ChangeLightingColor, so this list and m_cityLightColor need at least three
	/// entries each.
	/// </summary>
	public List<Color> m_cityCameraColor;
	public List<Color> m_cityLightColor;
	public GameObject m_materialGround;
	public GameObject m_objectFloorDieObject;
	public AudioClip m_audioButton, m_audioBuy, m_audioScore, m_audioCoin, m_audioDoubleFlip, m_audioDie;
	public Text m_textNextMode, m_textPrevMode, m_textScore, m_textScoreShadow, m_textLevel, m_textLevelShadow, m_textHit, m_textMiss, m_textMessage, m_textModeBanner, m_textTries2;
	/// <summary>
	/// Price of each successive unlock, indexed by m_currentPurchaseCount without a bounds check.
	/// It must hold more entries than the highest purchase count ever reached, because
	/// ConfirmBirdPurchase reads the next price right after incrementing.
	/// </summary>
	public List<int> m_listPrices;
	public GameObject m_objectTutorialArrow;

	/// <summary>
	/// m_ePrevState records the state the shop was opened from, so SetBird can return there; Die
	/// and Score set it to IDLE so a shop visit after play rebuilds a level.
	/// </summary>
	public GAME_STATE m_eState, m_ePrevState;
	public GameObject m_objectBottleHolder;
	public List<GameObject> m_listPlatformPrefabObjects;
	public TutorialHandAnimator m_scriptTutorialHand;
	public GameObject m_objectCoin;
	public GameObject m_bottleHolder;
	public GameObject m_btnInGameShare;
	public GameObject m_objCoinDropParticle;
	[Space] 
	public Image m_imgFlipsTopBar;
	private Vector3 m_startPosition;
	private Vector2 m_positionTouch;

	/// <summary>
	/// In most modes Score copies the score into the level after each success, while RefreshMode
	/// reloads the level from the mode's saved best.
	/// </summary>
	private int m_currentLevel, m_currentScore;
	public int currentLevel {
		get { return m_currentLevel; }
		set { m_currentLevel = value; }
	}

	public int currentScore {
		get { return m_currentScore; }
		set { m_currentScore = value; }
	}

	public Color matrixModeColor;
	/// <summary>
	/// m_currentAds counts deaths since the last interstitial; m_currentAttempts is the global
	/// death count saved under "attempts".
	/// </summary>
	private int m_currentAds, m_currentMode, m_currentBird, m_currentPurchaseCount, m_currentAttempts;
	/// <summary>
	/// The coin balance, saved under "Hit"; it is compared with the current shop price to decide
	/// when an unlock starts.
	/// </summary>
	[HideInInspector] public int m_currentHits;
	[HideInInspector] public string m_currentItemRarity;
    /// <summary>
    /// Counts down in Update only in play and results states, so menu, shop and mode-select time
    /// does not shorten the gap between interstitials.
    /// </summary>
    private float m_currentAdsTime;
    /// <summary>
    /// Each interstitial resets the countdown to this value, so at least 60 seconds of play
    /// separate two of them.
    /// </summary>
    private const float m_AdsTimeMax = 60f;

	[SerializeField] private GameObject m_privacyPolicy;
	/// <summary>
	/// While this key is missing, Awake shows the privacy panel; this class never writes the key
	/// itself.
	/// </summary>
	private const string m_PrivacyPref = "PrivacyOk";
	private const string m_gameSceneString = "GameScene";

	[HideInInspector] public bool m_MusicOn = true;
	[HideInInspector] public bool m_SoundOn = true;

	/// <summary>
	/// Writes only keys that are absent, so existing progress survives every launch; the loops
	/// create 16 rare and 48 common ownership slots, and a single Save flushes them all at the end.
	/// </summary>
	private void setDefaultPrefs() {
		if (!PlayerPrefs.HasKey("Hit")) {
			PlayerPrefs.SetInt("Hit", 0);
		}
		if (!PlayerPrefs.HasKey("Mode")) {
			PlayerPrefs.SetInt("Mode", 0);
		}
		if (!PlayerPrefs.HasKey("Removeads")) {
			PlayerPrefs.SetInt("Removeads", 0);
		}
		// Add Default Prefs
		if (!PlayerPrefs.HasKey("currentBird")) {
			PlayerPrefs.SetInt("currentBird", 0);
		}
		if (!PlayerPrefs.HasKey("currentRarity")) {
			PlayerPrefs.SetString("currentRarity", "common");
		}
		if (!PlayerPrefs.HasKey("currentPurchaseCount")) {
			PlayerPrefs.SetInt("currentPurchaseCount", 0);
		}
		if (!PlayerPrefs.HasKey("attempts")) {
			PlayerPrefs.SetInt("attempts", 0);
		}
		if (!PlayerPrefs.HasKey("achievement_onetries")) {
			PlayerPrefs.SetInt("achievement_onetries", 0);
		}

		for (int i = 0; i < 16; i++) {
			if (!PlayerPrefs.HasKey("rareBottle" + i)) {
				PlayerPrefs.SetInt("rareBottle" + i, 0);
			}
		}
		for (int i = 0; i < 48; i++) {
			if (!PlayerPrefs.HasKey("birdbought" + i)) {
				// Common bottle 0 starts owned, so a fresh install always has one bottle to use.
				int l_defaultValue = (i == 0) ? 1 : 0;
				PlayerPrefs.SetInt("birdbought" + i, l_defaultValue);
			}
		}
		if (!PlayerPrefs.HasKey("CoinMultiplier")) {
			PlayerPrefs.SetInt("CoinMultiplier", 1);
		}
		PlayerPrefs.Save();
	}

	public GameObject m_objectFloorObject;
	private Vector3 currentPosition, previousPosition, previousMousePosition;
	private Vector2 m_initialPosition, m_finalPosition;
	/// <summary>
	/// True from a press accepted in GameMechanics until the release. SetupLevel, ShowShopScreen,
	/// ShowHomeUI and the animation gate in Update clear it, so a press cannot carry over into a
	/// flip later.
	/// </summary>
	private bool mouseDown;

	/// <summary>
	/// Grows in Update only while no bonus coin is on screen; after 120 seconds, and once the score
	/// passes 2, m_willShowBonusCoin is set.
	/// </summary>
	private float m_bonusCoinTimer;
	/// <summary>
	/// Consumed by the next RefreshPlatforms outside mode select, which places the bonus coin on
	/// the new target platform and resets the timer.
	/// </summary>
	private bool m_willShowBonusCoin;
	private int testIdx;
	private int rewardedSource;

	/// <summary>
	/// The order matters: instance comes first for other scripts, quality is chosen before
	/// rendering, and the camera colour is read before any mode changes it. Defaults are written
	/// before Start reads them.
	/// </summary>
	void Awake() {
		instance = this;

		// The resolution fix method has an empty body, so this call does nothing.
		iPhoneXResolutionFix();

        SwitchQualitySettingByProcessor();

		m_normalCameraBkgColor = Camera.main.backgroundColor;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.fullScreen = true;
		Application.targetFrameRate = 60;

		// Music and sound default to on (1) on first launch, then both flags are read as booleans.
		if (!PlayerPrefs.HasKey("MusicOn")){PlayerPrefs.SetInt("MusicOn", 1);}
		if (!PlayerPrefs.HasKey("SoundOn")){PlayerPrefs.SetInt("SoundOn", 1);}
		m_MusicOn = PlayerPrefs.GetInt("MusicOn") == 1;
		m_SoundOn = PlayerPrefs.GetInt("SoundOn") == 1;

		setDefaultPrefs();
		// Enables each manager singleton here in Awake, before Start uses ads, audio, IAP,
		// platform login and notifications.
		ZSingleton<ZAudioMgr>.Instance.enabled = true;
		ZSingleton<ZAdsMgr>.Instance.enabled = true;
		ZSingleton<ZIAPMgr>.Instance.enabled = true;
		ZSingleton<ZPlatformCenterMgr>.Instance.enabled = true;
		ZSingleton<ZNotificationMgr>.Instance.enabled = true;

		if (!PlayerPrefs.HasKey(m_PrivacyPref)) { m_privacyPolicy.gameObject.SetActive(true); }
	}

	private void SwitchQualitySettingByProcessor() {
		// processorFrequency is in MHz: a 1400 MHz device gets quality level 0 and a 2000 MHz
		// device gets level 1.
		m_isHighEnd = SystemInfo.processorFrequency >= 1500;
		QualitySettings.SetQualityLevel(m_isHighEnd ? 1 : 0);
	}

	public void refreshCurrentBird () {
		m_currentBird = PlayerPrefs.GetInt("currentBird");
		m_currentItemRarity = PlayerPrefs.GetString("currentRarity");
	}

	/// <summary>
	/// Start has to run in this order: mode keys exist before they are read, the purchase count is
	/// loaded before GetCurrentShopPrice, and trophy counts are built before BadgeLeaderboard.
	/// InitInterface runs before SetupMainMenuScene.
	/// </summary>
	void Start() {

		// Check if new item should be added
		foreach (GameMode l_mode in ZSingleton<GameModesController>.Instance.m_gameModes) {
			// A mode added since the last launch gets its best-score key: Level-type modes start
			// at 1, the others at 0.
			if (!PlayerPrefs.HasKey(l_mode.m_saveName)) {

				string l_saveName = l_mode.m_saveName;
				int l_defaultValue = l_mode.m_ModeType == ModeType.Level ? 1 : 0;
				PlayerPrefs.SetInt(l_saveName, l_defaultValue);
			}
		}

        CheckAndShowUpdateLog();

        // The banner shows only when the remove-ads flag is not positive.
        if (PlayerPrefs.GetInt("Removeads") <= 0) {
			ZSingleton<ZAdsMgr>.Instance.ShowBanner();
		}

		// The "Attempts{i}" and "ModePlays{i}" counters are keyed by position in m_gameModes, so
		// reordering the modes list changes which saved counters each mode reads.
		for (int i = 0; i < ZSingleton<GameModesController>.Instance.m_gameModes.Count; i++) {
			if (!PlayerPrefs.HasKey("Attempts" + i)) {
				PlayerPrefs.SetInt("Attempts" + i, 0);
			}

			string l_playsKey = "ModePlays" + i.ToString();
			if (!PlayerPrefs.HasKey(l_playsKey)) {
				PlayerPrefs.SetInt(l_playsKey, 0);
			}
		}

		ZSingleton<ZPlatformCenterMgr>.Instance.Login();
        ZSingleton<ZObjectMgr>.Instance.RegisterNewObject(m_objCoinDropParticle);

        foreach (GameObject l_prefab in m_listPlatformPrefabObjects) {
            ZSingleton<ZObjectMgr>.Instance.RegisterNewObject(l_prefab);
        }

        m_currentPurchaseCount = PlayerPrefs.GetInt("currentPurchaseCount");
		m_currentHits = PlayerPrefs.GetInt("Hit");
		// Coins label as balance over next price, e.g. "30/120".
		m_textHit.text = m_currentHits + "/" + GetCurrentShopPrice() + m_stringSuffix;
		DisplayCoins();

		refreshCurrentBird();

		// Bar fill is coins over price, e.g. 30 coins at price 120 gives 0.25; this overwrites the
		// fill DisplayCoins just set.
		m_imgFlipsTopBar.fillAmount = remapValue(m_currentHits, 0, GetCurrentShopPrice(), 0f, 1f);

		m_currentMode = PlayerPrefs.GetInt("Mode");
		m_currentAttempts = PlayerPrefs.GetInt("attempts");

		RefreshModeArrowsText();

		m_textModeBanner.text = string.Empty;

		m_currentCoinLevel = 0;

		m_textTries2.gameObject.SetActive(false);
		m_objMasterFlipBanner.gameObject.SetActive(false);

		// Rebuilt so index i holds the trophies won in mode i; CheckForTrophy indexes it by
		// m_currentMode, so it must cover every mode.
		m_TrophiesCount.Clear();
		for (int i = 0; i < ZSingleton<GameModesController>.Instance.m_gameModes.Count; i++) {
			// Same key shape as the one CheckForTrophy writes ("Trophy" + mode + "Count"), so both
			// refer to the same counter.
			string l_saveName = string.Format("Trophy{0}Count", i);
			int l_defaultValue = 0;

			if (!PlayerPrefs.HasKey(l_saveName)) {
				PlayerPrefs.SetInt(l_saveName, l_defaultValue);
			}
			else {
				l_defaultValue = PlayerPrefs.GetInt(l_saveName);
			}

			m_TrophiesCount.Add(l_defaultValue);
		}

        if (!PlayerPrefs.HasKey("BadgeIndex")) {
            PlayerPrefs.SetInt("BadgeIndex", 0);
        }
        // The badge index must be loaded before BadgeLeaderboard, which reads it.
        m_currentBadgeIndex = PlayerPrefs.GetInt("BadgeIndex");
		BadgeLeaderboard();

		normalizeBadgeUI();

        InitInterface();

		m_eState = GAME_STATE.START;
		// Starting the ad counter at 2 puts the first interstitial on the 7th death: Die checks 2,
		// 3 … 8, and the check needs more than 7. The next one then comes on the 8th death after
		// it.
		m_currentAds = 2;
		// Has received request before entering main menu
		ZSingleton<ZAdsMgr>.Instance.RequestInterstitial();

		// The interstitial request above is made before the menu appears; the countdown starts
		// full, so no interstitial shows in the first 60 seconds of play.
		m_currentAdsTime = m_AdsTimeMax;

		SetupMainMenuScene();

		Time.timeScale = 1f;
	}

    /// <summary>
    /// Shows the changelog popup when the saved version is below the whole-number part of the
    /// running one, and saves the new version only in that case or on first run.
    /// </summary>
    public void CheckAndShowUpdateLog() {
        // UPDATE LOG
        float _getCurrentVersion = float.Parse (string.Join (".", Application.version.Split ('.').Take (2)), CultureInfo.InvariantCulture);
        // The first two version parts are parsed as a float, e.g. "2.3.1" gives 2.3. Saved 1.9
        // against current 2.3 compares 1.9 < 2 and shows the log; saved 2.1 does not, and stays
        // saved as 2.1. A non-numeric version makes float.Parse throw.
        if (!PlayerPrefs.HasKey ("UpdateVersion")) {
            PlayerPrefs.SetFloat ("UpdateVersion", _getCurrentVersion);
        }
        else {
            float _getSavedVersion = PlayerPrefs.GetFloat ("UpdateVersion");
            if (_getSavedVersion < (int)_getCurrentVersion) {
                PlayerPrefs.SetFloat ("UpdateVersion", _getCurrentVersion);
                InitiatePopUp (PopUps.ShowChangeLog);
            }
        }
    }

	/// <summary>
	/// Switches to the gameplay view: bottle on, menu scene off, tilted orthographic camera.
	/// </summary>
	private void SetInGameCamera() {
		m_objectBottle.gameObject.SetActive(true);
		m_objMainMenuScene.gameObject.SetActive(false);

		Camera.main.transform.eulerAngles = new Vector3(10, 10, 0);
		Camera.main.orthographic = true;
	}

	/// <summary>
	/// Returns to the menu look: it clears all tweens, reloads the mode's best into level and
	/// score, sets the header, shows the menu bottle and puts the camera back in perspective at its
	/// menu position.
	/// </summary>
	public void SetupMainMenuScene() {

		// LeanTween.reset cancels every running tween and delayed call, including calls queued by
		// Die such as CheckForNewTrophyThenSetupLevel.
		LeanTween.reset();

		RefreshMode();
		ResetModeText();

		// Only Matrix mode tints the header text; every other mode uses black.
		if (GetCurrentMode() == (int)GameModes.Matrix) {
            m_textLevel.color = matrixModeColor;
        } else {
			m_textLevel.color = Color.black;
		}

		m_objectBottle.gameObject.SetActive(false);
		m_objMainMenuScene.gameObject.SetActive(true);

		m_textTries2.text = string.Empty;

		m_objMainMenuScene.SetCurrentMode();
		m_objMainMenuScene.SetWaterBottle(m_currentItemRarity, m_currentBird);
		Camera.main.transform.position = new Vector3(-109f, 406, -52f);
		Camera.main.transform.eulerAngles = new Vector3(15, 0, 0);
		Camera.main.orthographic = false;
	}

	/// <summary>
	/// Hides every tutorial and no-internet hint; called on the first touch of a flip, from the
	/// home UI and from mode select.
	/// </summary>
	public void startInteractionFunction(){
		m_objectTutorial.SetActive(false);
		m_objectNoInternet.SetActive(false);
		m_objectTutorialArrow.SetActive(false);
		m_objectTextTutorial.SetActive(false);
	}

	// Call this once player has successfully performed a flip, on all modes
	public void PlayModeAnalytic() {
		// Counts a play only when the mode differs from the last counted one. Repeated flips in
		// the same mode add nothing, while alternating between two modes adds one on each switch.
		if (m_lastMode != m_currentMode) {
			m_lastMode = m_currentMode;
			string saveName = "ModePlays" + m_currentMode.ToString();
			PlayerPrefs.SetInt(saveName, PlayerPrefs.GetInt(saveName) + 1);

			ZSingleton<ZAnalytics>.Instance.SendPlayPerMode(ZSingleton<GameModesController>.Instance.GetCurrentMode.m_modeName, PlayerPrefs.GetInt(saveName));
		}
	}

	//For custom lighting that changes based on score
	public void ChangeLightingColor(int p_score) {
		// Picks one of three colour slots from the score: City uses score / 10 % 3 (score 25 gives
		// 2, score 34 gives 0), Drone uses score / 3 % 3 (score 7 gives 2). Any other mode stays
		// on slot 0.
		int arrayPos = 0;

        // Reads the controller's mode index; ForceChangeMode and SwitchMode set it together with
        // m_currentMode.
        switch ((GameModes) ZSingleton<GameModesController>.Instance.m_currentMode) {
		case GameModes.City:
				arrayPos = p_score / 10 % 3;
			break;

		case GameModes.Drone:
				arrayPos = p_score / 3 % 3;
			break;
		}

		Camera.main.backgroundColor = m_cityCameraColor[arrayPos];
		m_directionalLight.color = m_cityLightColor[arrayPos];
	}

	private void Update() {
		// A pause or a running loot-box unlock stops this whole method, Escape handling included.
		if (ZGameMgr.instance.isPause || ZSingleton<ZLootBoxUnlock>.Instance.m_isCurrentlyUnlocking) {
			return;
		}

		// Escape closes the topmost layer in priority order: popup, IAP window, shop, mode select,
		// then back home from play or results, then credits, then settings. It quits only when
		// none of these apply, and it does nothing while the coin reward animation plays.
		if (Input.GetKeyDown (KeyCode.Escape)) {
            // Do not allow quit if animating rewards from win trophy
            if (RewardsCoinAnimation.Instance.IsAnimating) { return; }

            if (m_PopupObject.gameObject.activeInHierarchy) {
                m_PopupObject.ClosePopup();
                BadgeButtonUI.setHighlighted( false );
            }
            else if (m_IapObject.gameObject.activeInHierarchy) {
                m_IapObject.ButtonCallback (0);
            }
            else if (m_objectShop.activeInHierarchy) {
                ShopScene.instance.Back();
            }
            else if (m_eState == GAME_STATE.MODE_SELECT) {
                m_ModeSelectController.ButtonCallback (0);
            }
            else if (m_eState == GAME_STATE.IDLE || m_eState == GAME_STATE.RESULTS) {
                ShowHomeUI();
            }
            else if (m_CreditsObject.gameObject.activeInHierarchy) {
                m_CreditsObject.ButtonCallback (0);
            }
            else if (m_SettingsObject.gameObject.activeInHierarchy) {
                m_SettingsObject.ButtonCallback (3);
            }
            else {
                Application.Quit ();
            }
		}

		// Do not allow game mechanic if animating rewards from win trophy
        if (RewardsCoinAnimation.Instance.IsAnimating || Time.timeScale != 1f) { mouseDown = false; return; }

		// Together with the animation and timescale gate above, this keeps menu, shop and
		// mode-select states from running the ad timer, the bonus-coin timer or the flip input.
		if (m_eState == GAME_STATE.START || m_eState == GAME_STATE.SHOP || m_eState == GAME_STATE.MODE_SELECT) { return; }

		m_currentAdsTime -= Time.deltaTime;

		// The J key redraws the parallax background at the bottle's x position.
		if (Input.GetKeyDown(KeyCode.J)) {
            ParallaxBg.instance.UpdateBackground (m_objectBottle.transform.position.x);
        }

		// Once the timer reaches 120 seconds it stops growing, and the bonus coin is only armed
		// after the score exceeds 2.
		if (m_bonusCoinTimer < 120f) {
			if (!m_currentlyHasBonusCoin) {
				m_bonusCoinTimer += Time.deltaTime;
			}
		}
		else if(m_currentScore > 2) {
			m_willShowBonusCoin = true;
		}

		// Shared drag input runs first, then the current mode's own per-frame hook, on every frame
		// that passes the gates.
		GameMechanics ();

		ZSingleton<GameModesController>.Instance.GetCurrentMode.Gamescene_Update();
	}

    private void GameMechanics() {
        // Input is read only while the bottle is not flipping (isFlipped == 0) and has not died.
        if( WaterBottle.Instance.isFlipped == 0 ) {
            if (m_bottleDead) { return; }

		// These modes take their input elsewhere, so the shared drag is ignored in them.
		if (m_currentMode == (int)GameModes.Voice || m_currentMode == (int)GameModes.Target || m_currentMode == (int)GameModes.ThreeDimension || m_currentMode == (int)GameModes.Kick || m_currentMode == (int)GameModes.Matrix) {
			return;
		}

		// Shoot mode is also left out of the shared drag handling.
		if (m_currentMode != (int)GameModes.Shoot) {
			// A press counts only when no UI element is under the pointer, so taps on buttons do
			// not start a flip.
			if (!mouseDown && Input.GetMouseButtonDown(0) && !IsPointerOverUIObject) {
                startInteractionFunction();
				m_RewardsButtonRect.gameObject.SetActive(false);
				m_initialPosition = Input.mousePosition;
                mouseDown = true;
                StartCoroutine ("BottleHoldDelay");

				// In Stack mode a press also tweens the target block in, but only for the first
				// two stack indices and only when the target platform is not already tweening.
				if (m_currentMode == (int)GameModes.Stack) {
					GameMode_Stack l_stackController = (GameMode_Stack)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Stack];

					if (l_stackController.m_currentStackIdx < 2 && !LeanTween.isTweening(m_targetPlatform)) {
						l_stackController.TweenTargetBlock ();
					}
				}
            }
            else if (mouseDown && Input.GetMouseButtonUp(0)) {
                // A release ends the drag and may launch the flip.
                BottleReleasedThenFlip ();
			}
		}
        }
	}
        
    /// <summary>
    /// Turns the drag into a launch. The drag direction, scaled to 20000, sets the spin side and
    /// horizontal push, and the world-space drag length times a per-mode thrust sets the upward
    /// force. A torque is added, and in Lava a separate impulse formula is used.
    /// </summary>
    private void BottleReleasedThenFlip() {
        StopCoroutine ("BottleHoldDelay");
        mouseDown = false;
        m_finalPosition = Input.mousePosition;

        // Angle of the start-minus-end vector; rotating Vector3.left by it gives the direction
        // from the start point to the end point.
        float dirAngle = Mathf.Atan2( m_initialPosition.y - m_finalPosition.y, m_initialPosition.x - m_finalPosition.x);
        Vector3 dir = Quaternion.AngleAxis (dirAngle * 180 / Mathf.PI, Vector3.forward) * Vector3.left * 0.5f;
        // For a drag 100 px straight right, start minus end is (-100, 0), the angle is 180°, and
        // this gives (20000, 0), so Flip(true) is called.
        Vector2 finalDir = dir * 40000;

        Vector2 initialPosition = Camera.main.ScreenToWorldPoint (m_initialPosition);
        Vector2 newPosition = Camera.main.ScreenToWorldPoint (m_finalPosition);

        // Drags of 2 world units or less do not launch, but mouseDown is already cleared, so the
        // next press starts a new drag.
        if (Vector2.Distance (initialPosition, newPosition) > 2) {
            // Detaches the bottle from any platform it was parented to (Lava parents it), so
            // physics moves it freely.
            m_objectBottle.transform.parent = null;
            WaterBottle.Instance.Flip (finalDir.x > 0);

            float thrustForce = 0;
            // Vertical force is the drag length times the thrust, e.g. a 5-unit drag in Table
            // gives 5 × 550 = 2750. Stack zeroes the horizontal part so the bottle goes straight
            // up.
            switch (m_currentMode) {
                case ( (int)GameModes.Marker ) :
                    thrustForce = 700;
                    break;
                case ( (int)GameModes.Table ) :
                    thrustForce = 550;
                    break;
                default:
                    if (m_currentMode == (int)GameModes.Stack) { finalDir = Vector2.zero; }
                    thrustForce = 400;
                    break;
            }
            if (m_currentMode == (int)GameModes.Lava) {
                // Lava scales the impulse by the height gap to the target, with a floor of 12. For
                // a straight-up drag, finalDir is (0, 20000), so y = 20000 / 750 × 12 / 3 ≈ 106.7;
                // the drag length has no effect here.
                float mult = Mathf.Clamp (m_targetPlatform.transform.position.y - m_currentPlatform.transform.position.y, 12, float.PositiveInfinity);
                WaterBottle.Instance.RigidBody2D.AddForce (new Vector2(finalDir.x / 250, finalDir.y / 750) * new Vector2(1, mult/3), ForceMode2D.Impulse);
            }
            else {
                // The other modes use a continuous-mode force whose x is a fifth of finalDir.x and
                // whose y grows with the drag length.
                WaterBottle.Instance.RigidBody2D.AddForce (new Vector2 (finalDir.x * 0.2f, Vector2.Distance (initialPosition, newPosition) * thrustForce));
            }

            float torqueForce = 0f;
            switch (m_currentMode) {
                case ( (int)GameModes.Table ) : torqueForce = 2235f; break;
                case ( (int)GameModes.Lava ) : torqueForce = 0f; break;
                // The integer Random.Range excludes its upper bound, so Trash torque falls between
                // 1300 and 1799.
                case ( (int)GameModes.Trash ) : torqueForce = Random.Range (1300, 1800); break;
                default : torqueForce = 1300f; break;
            }
            WaterBottle.Instance.RigidBody2D.AddTorque (torqueForce);

            // Starts the Lava camera for the current level as the bottle leaves.
            if (m_currentMode == (int)GameModes.Lava) {
                m_objectCamera.GetComponent<CameraLavaMode>().StartLava(m_currentLevel);
            }

            ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.throwBottle);

            // Only a flip that actually launched counts as a play.
            PlayModeAnalytic();
        }
    }

    /// <summary>
    /// Started by name on a press, so BottleReleasedThenFlip can stop it by name. In Endless a hold
    /// of 0.5 seconds launches the flip without a release; in other modes it ends after one frame.
    /// </summary>
    private IEnumerator BottleHoldDelay() {
        switch (m_currentMode) {
            case (int)GameModes.Endless:
            yield return new WaitForSeconds(0.5f);
            BottleReleasedThenFlip ();
            yield break;
        }
        yield return null;
    }

	public void SimulateFlip() {
		// Only works during play (IDLE); Target, Trash, Kick and ThreeDimension pass it to their
		// own mode hook.
		if (m_eState != GAME_STATE.IDLE) { return; }

		if (m_currentMode == (int)GameModes.Target || m_currentMode == (int)GameModes.Trash || m_currentMode == (int)GameModes.Kick || m_currentMode == (int)GameModes.ThreeDimension) {
			ZSingleton<GameModesController>.Instance.GetCurrentMode.Gamescene_SimulateFlip();
			return;
		}

		// Marks the bottle as flipping before it is moved into place.
		WaterBottle.Instance.Flip(false);

		Vector3 nextPlatformPos = Vector3.one;
		Vector3 bottlePos = Vector3.one;
		switch (m_currentMode) {
		case (int)GameModes.Voice :
		case (int)GameModes.Shoot :
			break;
		case (int)GameModes.Drone  : 
			// Drone: the bottle goes 10 units above the drone.
			Vector3 l_newPos = ((GameMode_Drone)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Drone]).m_droneController.transform.position;
			l_newPos.y += 10;
			m_objectBottle.transform.localPosition =l_newPos; 
			break;
		case (int)GameModes.Tower  : 
			// Tower uses a fixed local position and keeps the bottle's depth.
			m_objectBottle.transform.localPosition = new Vector3 (19.2f, 47.8f, m_objectBottle.transform.localPosition.z); break;
		case (int)GameModes.Stack  : 
			nextPlatformPos = m_targetPlatform.transform.localPosition;
			bottlePos = m_objectBottle.transform.localPosition;
			// Stack keeps the bottle's x and z and lifts it 25 units above the target's local
			// height.
			m_objectBottle.transform.localPosition = new Vector3(bottlePos.x, nextPlatformPos.y + 25, bottlePos.z);
			break;
		case (int)GameModes.Lava  : 
			// Lava places the bottle 10 units above the target's world position at the bottle's
			// own depth.
			nextPlatformPos = m_targetPlatform.transform.position;
			nextPlatformPos.y += 10;
			nextPlatformPos.z = m_objectBottle.transform.position.z;
			m_objectBottle.transform.localPosition= nextPlatformPos; 
			break;
		case (int)GameModes.Fidget  : 
			// Fidget detaches the bottle first, so the world position of the fidget target applies
			// directly.
			m_objectBottle.transform.SetParent(null);
			nextPlatformPos = ((GameMode_Fidget)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Fidget]).m_fidgetController.targetPlatform.transform.position;
			nextPlatformPos.y += 10;
			nextPlatformPos.z = m_objectBottle.transform.position.z;
			m_objectBottle.transform.localPosition= nextPlatformPos; 
			break;
		case (int)GameModes.BottleCap  : 
		case (int)GameModes.Free  : 
		case (int)GameModes.Marker  : 
		case (int)GameModes.Table  :
			case (int)GameModes.Endless  :
			// These modes lift the bottle 10 units where it stands.
			Vector3 l_raisedPos = m_objectBottle.transform.localPosition;
			l_raisedPos.y += 10;
			m_objectBottle.transform.localPosition = l_raisedPos;
			break;
		default : 
			// Any other mode puts the bottle 30 units above the target platform, slightly in front
			// (z −3.7).
			m_objectBottle.transform.localPosition = m_targetPlatform.transform.localPosition + new Vector3 (0, 30, -3.7f);
			break;
		}

		// Tweens are cancelled and velocity, spin and rotation cleared so the bottle drops from
		// rest instead of keeping earlier motion.
		LeanTween.cancel (m_objectBottle);
		WaterBottle.Instance.RigidBody2D.velocity = Vector2.zero;
		WaterBottle.Instance.RigidBody2D.angularVelocity = 0;
		m_objectBottle.transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Maps the touch x position to a signed torque factor. The left half runs from −1 at the edge
	/// to −0.6 near the centre, the right half from 0.6 near the centre to 1 at the edge, and
	/// exactly the centre gives 0.
	/// </summary>
	public float LoadAdditionalTorque(Vector2 p_touchPos) {
		float l_torque = 0;
		// Integer division: a 1081 px wide screen has a half width of 540.
		int l_screenHalfWidth = Screen.width / 2;
		if (l_screenHalfWidth > p_touchPos.x) {
			l_torque = remapValue(p_touchPos.x, 0f, l_screenHalfWidth, 1f, 0.6f);
			l_torque *= -1;
		}
		else if (l_screenHalfWidth < p_touchPos.x) {
			// On a 1080 px screen, x = 810 maps to 0.6 + 0.5 × 0.4 = 0.8, and x = 270 on the left
			// gives −0.8.
			l_torque = remapValue(p_touchPos.x, l_screenHalfWidth, Screen.width, 0.6f, 1f);
		}

		return l_torque;
	}

	/// <summary>
	/// Writes the score text and its shadow together so the two stay identical.
	/// </summary>
	public string setScoreText { set { 
			m_textScore.text = value;
			m_textScoreShadow.text = value;
		}
	}

	public int GetCurrentMode() {
		return m_currentMode;
	}

	/// <summary>
	/// Linear remap with no clamping, e.g. remapValue(5, 0, 10, 0, 1) = 0.5, and 15 on the same
	/// ranges gives 1.5.
	/// </summary>
	float remapValue(float p_value, float p_from1, float p_to1, float p_from2, float p_to2) {
		return (p_value - p_from1) / (p_to1 - p_from1) * (p_to2 - p_from2) + p_from2;
	}

	/// <summary>
	/// Pulses the coin group up by 0.1 and back once (two ping-pong loops).
	/// </summary>
	public void UnlockTopBar() {
		LeanTween.cancel(m_objCoinGroup);
		LeanTween.scale(m_objCoinGroup.gameObject, m_objCoinGroup.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f), 0.5f).setLoopCount(2).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad);
	}

	/// <summary>
	/// Set by Die and cleared by SetupLevel; while true it blocks flip input and a second Die.
	/// </summary>
	private bool m_bottleDead = false;
	public bool bottleDead {
		get {
			return m_bottleDead;
		}
		set {
			m_bottleDead = value;
		}
	}

	public GameObject m_objectCamera;
	/// <summary>
	/// Set when a HighScore-mode trophy is reached mid-run. Until SetupLevel clears it,
	/// CheckForTrophy returns false, Score keeps awarding coins, and Die skips the unlock check and
	/// ends in a coin animation instead of a new level.
	/// </summary>
	[HideInInspector] public bool m_winTrophyNoInterrupt;
	/// <summary>
	/// Raised by SwitchMode and around the MoveCamera calls in Play and SetBird; ChangeMode and
	/// ModeSelect_SetCamView lower it again.
	/// </summary>
	[HideInInspector] public bool isChangeModeFromButton;

    /// <summary>
    /// Queued by Die. After a trophy run it zeroes the score and plays the coin group instead of
    /// rebuilding; otherwise it sets up the next level.
    /// </summary>
    public void CheckForNewTrophyThenSetupLevel(){
        if( m_winTrophyNoInterrupt ){
            m_currentScore = 0;
			m_textMiss.text = string.Empty;
			RewardsCoinAnimation.Instance.SpawnCoinGroup(0, true);
        } else {
			SetupLevel();
		}
    }


    /// <summary>
    /// In Level mode the post-death reward only appears from level 3 on (level 2 gives false);
    /// every other mode allows it.
    /// </summary>
    private bool CanShowRewardInLevel() {
        if (GetMode () == (int)GameModes.Level) {
			if (m_currentLevel > 2) { return true; }
			else { return false; }
		}
		return true;
    }

	/// <summary>
	/// Ends a run: marks the bottle dead, shows a miss word, saves coins and the best score, then
	/// picks an interstitial, a reward screen or a plain delay before the next setup. It then
	/// updates attempt counters, the tries text and failure totals, runs the mode's death hook and,
	/// outside trophy runs, checks for an unlock.
	/// </summary>
	public void Die() {
		// These guards let Die run once per run even if several triggers report a death.
		if (m_eState == GAME_STATE.RESULTS) { return; }
		if (m_bottleDead) { return; }

		m_TrophyBadgeTutorialObj.SetActive(false);

		
		// Stops any bottle tween, then frees its rigidbody constraints so it can tumble.
		LeanTween.cancel(m_objectBottle);
		if (WaterBottle.Instance.gameObject.activeInHierarchy) {
			WaterBottle.Instance.RigidBody2D.constraints = RigidbodyConstraints2D.None;
		}

		// Blocks flip input until SetupLevel clears it.
		m_bottleDead = true;
		m_objMasterFlipBanner.gameObject.SetActive(false);
		m_objectMiss.SetActive(true);
		ZSingleton<ZAnalytics>.Instance.SendLevelFail(ZSingleton<GameModesController>.Instance.GetCurrentMode.m_modeName.ToLower(), m_currentLevel, m_currentScore);
		string[] l_missWords = new string[] {
			"Miss!",
			"Woops!",
			"Oh no!",
			"No!",
			"Argh!",
			"Nooo!",
			"Ow!",
			"Too Bad!",
			"D'oh!",
			"Ouch!",
			"Aww!",
			"Almost!",
			"Bam!",
			"Pow!",
			"Miss!"
		};

		// The integer Random.Range excludes the array length, so each of the 15 words can be
		// picked.
		m_textMiss.text = l_missWords[Random.Range(0, l_missWords.Length)];
		ShowInGameShareBtn(false);

		m_currentCoinLevel = 0;

		LeanTween.cancel(m_textMiss.gameObject);
		m_textMiss.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		LeanTween.scale(m_textMiss.gameObject, m_textMiss.gameObject.transform.localScale + new Vector3(0.2f, 0.2f, 0.2f), 0.2f).setLoopCount(2).setLoopPingPong().setEase(LeanTweenType.easeInOutCubic);
		ZCameraMgr.instance.DoShake();
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioDie);
		// RESULTS stops further Score or Die effects; IDLE as the previous state makes a shop
		// visit from here rebuild a level.
		m_eState = GAME_STATE.RESULTS;
		m_ePrevState = GAME_STATE.IDLE;
		// Coins earned this run are saved here, so AddCoins later reads the same balance.
		PlayerPrefs.SetInt("Hit", m_currentHits);
		m_textHit.text = m_currentHits +"/"+GetCurrentShopPrice()+m_stringSuffix;

		// pref log
		GameMode l_currentMode = ZSingleton<GameModesController>.Instance.GetCurrentMode;
		string l_prefKey = l_currentMode.m_saveName;

		// A new best is saved at once and the level follows it.
		if (m_currentScore > PlayerPrefs.GetInt(l_prefKey)) {
			PlayerPrefs.SetInt(l_prefKey, m_currentScore);
			PlayerPrefs.Save();
			// update current level
			m_currentLevel = m_currentScore;
		}

		// Sends level minus score, which is 0 when a new best was just set above.
		ZSingleton<ZAnalytics>.Instance.SendEarnCoinsEvent("mode" + m_currentMode, m_currentLevel - m_currentScore);

        // An interstitial needs more than 7 deaths since the last one, an empty countdown and a
        // loaded ad; afterwards both counters restart.
        if (m_currentAds > 7 && m_currentAdsTime <= 0f && ZSingleton<ZAdsMgr>.Instance.IsInterstitialAvailable()) {
            m_currentAds = 0;
            ZSingleton<ZAdsMgr>.Instance.ShowInsterstitial();

            // Challenge mode gets no queued level setup from any branch of this method.
            if( m_currentMode != (int)GameModes.Challenge ){
                LeanTween.delayedCall(1.75f, CheckForNewTrophyThenSetupLevel);
            }

            m_currentAdsTime = m_AdsTimeMax;

        } else if( CanShowRewardInLevel() && ZRewardsMgr.instance.WillShowRewardSuccess() ){
            // The reward screen only shows when CanShowRewardInLevel allows it; daily rewards
            // rebuild after 1 second, other rewards go through the trophy check after 1.75
            // seconds.
            ZRewardsMgr.instance.ShowRewardSuccess();
            
            if( m_currentMode != (int)GameModes.Challenge ){
                if( ZRewardsMgr.instance.m_currentRewardType == REWARD_TYPES.SHOW_DAILY_REWARDS ){
                    LeanTween.delayedCall(1f, SetupLevel);
                } else {
                    LeanTween.delayedCall(1.75f, CheckForNewTrophyThenSetupLevel);
                }
            }
        } else if ( m_currentMode == (int)GameModes.Shoot ) {
            // Shoot waits 2.25 seconds before the next setup; the default wait is 1 second.
            LeanTween.delayedCall(2.25f, CheckForNewTrophyThenSetupLevel);
        } else{
            if( m_currentMode != (int)GameModes.Challenge ){
                LeanTween.delayedCall(1f, CheckForNewTrophyThenSetupLevel);
            }
        }

		// Counts this death toward the next interstitial; the leaderboard post below sends the
		// stored best, not this run's score.
		m_currentAds++;

		// Post scores with values read from pref
        ZSingleton<ZPlatformCenterMgr>.Instance.PostScore(PlayerPrefs.GetInt(l_prefKey), l_currentMode.m_AndroidLb);

		// The global death count is saved each time; from 100 deaths on, the achievement is
		// re-posted on every death.
		m_currentAttempts++;
		PlayerPrefs.SetInt("attempts", m_currentAttempts);

		if (m_currentAttempts >= 100) {
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_01");
		}

		// Per-mode tries since the last success. Level-type modes show it as "TRIES n", and Score
		// resets it to 0 after a win.
		int tryCount = PlayerPrefs.GetInt("Attempts" + m_currentMode);
		PlayerPrefs.SetInt("Attempts" + m_currentMode, tryCount + 1);

		if (ZSingleton<GameModesController>.Instance.GetCurrentMode.m_ModeType == ModeType.Level) {
			m_textTries2.color = Color.black;
			if (m_currentAttempts == 0) {
				m_textTries2.text = string.Empty;
			} else {
				m_textTries2.text = "TRIES " + (tryCount + 1);
			}
		} else if (m_currentMode == (int)GameModes.Lava) {
			m_objectBottle.transform.parent = null;
			m_objectCamera.GetComponent<CameraLavaMode>().StopLava();
		} else{
			m_textTries2.text = string.Empty;
		}

		// The mode's own death hook runs after the shared bookkeeping.
		ZSingleton<GameModesController>.Instance.GetCurrentMode.Gamescene_Die();

        // Started by name after a 0.5 second delay, so mode changes, the shop and the home screen
        // can cancel it.
        if( !m_winTrophyNoInterrupt ){
            StartCoroutine ("CheckUnlockItem_Sequence");
        }

		// Deleting the key resets the mode's first-try success count, so it counts first-try wins
		// since the last death.
		PlayerPrefs.DeleteKey(m_modePerfectsPref);

		// Lifetime failures across modes; the special bottle flag is set once, at 1,000,000.
		string l_key = "UniversalFailures";
		PlayerPrefs.SetInt(l_key, PlayerPrefs.GetInt(l_key) + 1);
		if (PlayerPrefs.GetInt(l_key) >= 1000000 && !PlayerPrefs.HasKey("specialBottle6")) {
			PlayerPrefs.SetInt("specialBottle6", 1);
		}

		// reset rigidbody
		if( GetCurrentMode() == (int)GameModes.Kick ){
			WaterBottle.Instance.RigidBody2D.bodyType = RigidbodyType2D.Dynamic;
		}
	}

	private IEnumerator CheckUnlockItem_Sequence(){
        // The delay lets the miss animation start before the unlock sequence may take over.
        yield return new WaitForSeconds(0.5f);
        CheckUnlockItem ();
	}

	/// <summary>
	/// Both keys are built per mode in SetupLevel, which has to run before Score or Die uses them.
	/// </summary>
	private string m_modePerfectsPref;
	private string m_totalSuccessPref;
	/// <summary>
	/// Makes "&lt;mode&gt; MODE" appear once after Play or ChangeMode instead of on every level
	/// setup.
	/// </summary>
	private bool m_modeNameShown;
	public CameraWallsObj m_CameraWallsCtrl;

	public void MoveCamera(Vector3 _bottlePos) {
        // Camera moves are ignored while a loot box unlocks.
        if (ZSingleton<ZLootBoxUnlock>.Instance.m_isCurrentlyUnlocking || m_eState == GAME_STATE.UNLOCK) { return; }

        LeanTween.cancel( m_objectCamera );

		// Old camera tweens are cancelled before the mode's camera hook, so two moves cannot
		// fight.
		ZSingleton<GameModesController>.Instance.GetCurrentMode.Gamescene_MoveCamera(_bottlePos);

		// remap death plane to camera's x value
		Vector3 floorObjetPosition = m_objectFloorDieObject.transform.localPosition;
		// The death plane follows the camera's x, so a fall anywhere in view still hits it.
		floorObjetPosition.x = Camera.main.transform.localPosition.x;
		m_objectFloorDieObject.transform.localPosition = floorObjetPosition;
	}

	/// <summary>
	/// True for the modes whose camera stays fixed: Free, BottleCap, Tower, Endless, Marker, Drone
	/// and Table.
	/// </summary>
	public bool isCameraStatic(){
		int getMode = GetMode();
		return getMode == (int)GameModes.Free || getMode == (int)GameModes.BottleCap || getMode == (int)GameModes.Tower || getMode == (int)GameModes.Endless || getMode == (int)GameModes.Marker || getMode == (int)GameModes.Drone || getMode == (int)GameModes.Table;
	}

	public void AnimateCoin(int p_numberOfLoops = 2) {
		m_objCoinGroup.transform.localScale = new Vector3(1.29f, 1.29f, 1.29f);
		LeanTween.cancel(m_objCoinGroup);
		// Pulses the coin group twice, then calls AddRewardCoins when the tween completes.
		LeanTween.scale(m_objCoinGroup, m_objCoinGroup.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f), 0.01f).setLoopPingPong().setLoopCount(p_numberOfLoops).setEase(LeanTweenType.easeInOutSine).setOnComplete(AddRewardCoins);
	}

	/// <summary>
	/// Enlarges the score to 1.5 and back over two ping-pong loops.
	/// </summary>
	public void ScoreTextTween(){
        GameObject l_scoreObj = m_ScoreRectTransform.gameObject;
		float l_multiplier = 1.5f;
		LeanTween.cancel(l_scoreObj);
		LeanTween.scale (l_scoreObj, new Vector2 (l_multiplier, l_multiplier), 0.235f).setLoopCount(2).setLoopPingPong().setEase(LeanTweenType.easeOutCubic);
	}

	/// <summary>
	/// Handles a successful landing. The score goes up by the given amount (Matrix: 1 or 2), the
	/// best is saved, and trophies and coin drops are checked. Level-type modes also get a tries
	/// message, and counters, achievements, effects and the mode's score hook follow.
	/// </summary>
	public void Score(int score) {
		m_TrophyBadgeTutorialObj.SetActive(false);
		m_ePrevState = GAME_STATE.IDLE;
		// These platform modes also move to the next platform, reset the bottle and refresh the
		// camera.
		if (m_currentMode == (int)GameModes.Zen || m_currentMode == (int)GameModes.Space || m_currentMode == (int)GameModes.CapLevel || m_currentMode == (int)GameModes.Challenge || m_currentMode == (int)GameModes.City || m_currentMode == (int)GameModes.Inferno) {
			m_currentScore += score;
			m_textScore.text = string.Empty + m_currentScore;
			m_textScoreShadow.text = string.Empty + m_currentScore;
			m_currentLevel = m_currentScore;

			// Runs after the level was raised to the new score, because the new target's position
			// comes from m_currentLevel.
			RefreshPlatforms();

			m_objectBottle.transform.localEulerAngles = Vector3.zero;
			WaterBottle.Instance.Reset();

			UpdateCamera();

            ScoreTextTween();
		} else if (m_currentMode == (int)GameModes.Voice || m_currentMode == (int)GameModes.Shoot || m_currentMode == (int)GameModes.Kick || m_currentMode == (int)GameModes.Stack || m_currentMode == (int)GameModes.Level || m_currentMode == (int)GameModes.Impossible || m_currentMode == (int)GameModes.Target) {
			// These modes only update score and level here; their own hook does the rest.
			m_currentScore += score;
			m_textScore.text = string.Empty + m_currentScore;
			m_textScoreShadow.text = string.Empty + m_currentScore;
			m_currentLevel = m_currentScore;
		} else if (m_currentMode == (int)GameModes.Endless || m_currentMode == (int)GameModes.BottleCap || m_currentMode == (int)GameModes.Free || m_currentMode == (int)GameModes.Tower || m_currentMode == (int)GameModes.Marker || m_currentMode == (int)GameModes.Drone || m_currentMode == (int)GameModes.Table || m_currentMode == (int)GameModes.Lava || m_currentMode == (int)GameModes.Fidget || m_currentMode == (int)GameModes.Trash || m_currentMode == (int)GameModes.ThreeDimension){
			// These modes also return to IDLE so the next flip is accepted.
			m_currentScore += score;
			m_textScore.text = string.Empty + m_currentScore;
			m_textScoreShadow.text = string.Empty + m_currentScore;
			m_currentLevel = m_currentScore;
			m_eState = GAME_STATE.IDLE;
		} else if (m_currentMode == (int)GameModes.Matrix) {
            // Matrix counts the bottle's full turns: more than one gives 2 points and a sound,
            // otherwise 1.
            int _getTotalRotation = m_objectBottle.GetComponent<CheckTotalRotation> ().finalRotation;

			if (_getTotalRotation > 1) {
				ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.WinSpacey);
			}

			m_currentScore += _getTotalRotation > 1 ? 2 : 1;
			m_textScore.text = string.Empty + m_currentScore;
			m_textScoreShadow.text = string.Empty + m_currentScore;
			m_currentLevel = m_currentScore;
			m_eState = GAME_STATE.IDLE;
		}

		//Pref Setting
		GameMode l_currentMode = ZSingleton<GameModesController>.Instance.GetCurrentMode;
		string l_prefKey = l_currentMode.m_saveName;

		// Same best-score save as in Die: a higher score is written and the level follows.
		if (m_currentScore > PlayerPrefs.GetInt(l_prefKey)) {
			PlayerPrefs.SetInt(l_prefKey, m_currentScore);
			PlayerPrefs.Save();
			// update current level
			m_currentLevel = m_currentScore;
		}

		// Endless never checks trophies.
		bool l_foundTrophy = false;
		if (m_currentMode != (int) GameModes.Endless) {
			l_foundTrophy = CheckForTrophy ();
		}
        // A coin may drop when no trophy was won on this landing, or during a HighScore trophy
        // run; Challenge never drops one here.
        if (!l_foundTrophy || m_winTrophyNoInterrupt) {
            if (m_currentMode != (int)GameModes.Challenge) {
                var _getShootMode = (GameMode_Shoot)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Shoot];

                m_textTries2.text = string.Empty;
                if (m_currentMode == (int)GameModes.Shoot) {
                    // In Shoot the bottle is moved onto the duck body before the coin position is
                    // taken.
                    m_objectBottle.transform.position = _getShootMode.m_DuckBodyObj.transform.position;
                }

                // Coin rhythm: Endless every 5th score (5, 10, …), Lava, Fidget, Shoot, Kick and
                // Free every 3rd, Table never, Matrix only on a multi-turn flip, and all other
                // modes on every score.
                bool l_isTime = false;
                switch (m_currentMode) {
                    case ( (int)GameModes.Endless ) :
                        if ((m_currentScore % 5) == 0) {
                            l_isTime = true;
                        }
                        break;
                    case ( (int)GameModes.Lava ) :
                    case ( (int)GameModes.Fidget ) :
                    case ( (int)GameModes.Shoot ) :
                    case ( (int)GameModes.Kick ) :
                    case ( (int)GameModes.Free ) :
                        if ((m_currentScore % 3) == 0) {
                            l_isTime = true;
                        }
                        break;
                    case ( (int)GameModes.Table ) : {break;}
                    case ( (int)GameModes.Matrix ) : {
                        int _getTotalRotation = WaterBottle.Instance.gameObject.GetComponent<CheckTotalRotation>().finalRotation;
                        l_isTime = _getTotalRotation > 1;
                        break;
                    }
                    default :
                        l_isTime = true;
                        break;

                }

                if (l_isTime) {
                    // Shoot drops the coin at the shoot mode's object; the others drop it up and
                    // to the right of the bottle.
                    ZSingleton<SingleCoinGroup>.Instance.ShowCoin (m_currentMode == ((int)GameModes.Shoot) ? _getShootMode.transform.position : m_objectBottle.transform.position + new Vector3(1f, 3f, 0f));
                }
            }
        }

		// Level-type modes rate the win by tries (saved failures plus this one): 1 master, 2 epic,
		// 3 amazing, 4 no sweat, 5 done, 6–15 not bad, 16–29 cool, 30–49 at last, 50 and up
		// grandma.
		if (ZSingleton<GameModesController>.Instance.GetCurrentMode.m_ModeType == ModeType.Level) {
			int l_attempt = PlayerPrefs.GetInt("Attempts" + m_currentMode);
			l_attempt++;

			string l_message = l_attempt <= 1 ? "MASTER FLIP AT FIRST TRY!" : l_attempt <= 2 ? "EPIC FLIP IN " + l_attempt + " TRIES!" : l_attempt <= 3 ? "AMAZING JUST " + l_attempt + " TRIES!" : l_attempt <= 4 ? "NO SWEAT IN " + l_attempt + " TRIES!" : l_attempt <= 5 ? "DONE IN " + l_attempt + " TRIES!" : l_attempt <= 15 ? "NOT BAD JUST " + l_attempt + " TRIES!" : l_attempt >= 50 ? "GRANDMA FLIP IN " + l_attempt + " TRIES!" : l_attempt >= 30 ? "AT LAST IN " + l_attempt + " TRIES!" : "COOL FLIP IN " + l_attempt + " TRIES!" ;

			// A first-try win raises the mode's first-try count since the last death, and some
			// modes post an achievement once it reaches their threshold (e.g. Level needs 7).
			if (l_attempt <= 1) {
				m_isMasterFlip = true;
				PlayerPrefs.SetInt(m_modePerfectsPref, PlayerPrefs.GetInt(m_modePerfectsPref) + 1);

				int l_countPerfect = PlayerPrefs.GetInt(m_modePerfectsPref);
				switch (m_currentMode) {
					case (int)GameModes.Level:
					ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievementWithCondition(l_countPerfect >= 7, "ACHIEVEMENT_ID_02");
					break;

					case (int)GameModes.Zen:
					ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievementWithCondition(l_countPerfect >= 10, "ACHIEVEMENT_ID_03");
					break;

					case (int)GameModes.Space:
					ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievementWithCondition(l_countPerfect >= 4, "ACHIEVEMENT_ID_04");
					break;

					case (int)GameModes.CapLevel:
					ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievementWithCondition(l_countPerfect >= 2, "ACHIEVEMENT_ID_05");
					break;

					case (int)GameModes.City:
					ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievementWithCondition(l_countPerfect >= 5, "ACHIEVEMENT_ID_06");
					break;

					case (int)GameModes.Inferno:
					ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievementWithCondition(l_countPerfect >= 3, "ACHIEVEMENT_ID_07");
					break;
				}
			}

			m_textTries2.text = l_message;

			m_textTries2.color = new Color32(255, 224, 57, 255);
			// Success resets this mode's tries so the next level starts counting from zero.
			PlayerPrefs.SetInt("Attempts" + m_currentMode, 0);
			AnimateTriesText(l_attempt);
		}
		// Lifetime successes per mode; some modes feed it as progress toward an achievement target
		// (e.g. Endless toward 2500).
		PlayerPrefs.SetInt(m_totalSuccessPref, PlayerPrefs.GetInt(m_totalSuccessPref) + 1);
		int l_count = PlayerPrefs.GetInt(m_totalSuccessPref);

		// Shoot and Voice do not count toward universal flips; the special bottle flag is set
		// once, at 1,000,000.
		if (m_currentMode != (int)GameModes.Shoot && m_currentMode != (int)GameModes.Voice) {
			string l_key = "UniversalTotalFlips";
			PlayerPrefs.SetInt(l_key, PlayerPrefs.GetInt(l_key) + 1);

			int l_totalFlips = PlayerPrefs.GetInt(l_key);
			if (l_totalFlips >= 1000000 && !PlayerPrefs.HasKey("specialBottle7")) {
				PlayerPrefs.SetInt("specialBottle7", 1);
			}
		}
		switch (m_currentMode) {
			case (int)GameModes.Endless:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_08", l_count, 2500);
			break;

			case (int)GameModes.Impossible:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_09", l_count, 1000);
			break;

			case (int)GameModes.BottleCap:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_10", l_count, 500);
			break;

			case (int)GameModes.Free:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_11", l_count, 2000);
			break;

			case (int)GameModes.Marker:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_12", l_count, 2500);
			break;

			case (int)GameModes.Table:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_13", l_count, 3000);
			break;

			case (int)GameModes.Lava:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_14", l_count, 1000);
			break;

			case (int)GameModes.Fidget:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_15", l_count, 1000);
			break;

			case (int)GameModes.Stack:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_16", l_count, 2000);
			break;

			case (int)GameModes.Shoot:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_17", l_count, 1000);
			break;
		}

		// Has to run before m_isMasterFlip is cleared below, since it reads the flag to keep the
		// first-try streak.
		CheckAchievementStatus();
		// During a run, HighScore modes change the header from "HIGHSCORE" to "SCORE".
		if (getModeType == ModeType.HighScore) {
			setGradeHeaderTxt = "SCORE";
		}
		m_isMasterFlip = false;

		// Level-like modes scroll the parallax to the bottle's new x.
		if (m_currentMode == (int)GameModes.Level || m_currentMode == (int)GameModes.Impossible || m_currentMode == (int)GameModes.Zen || m_currentMode == (int)GameModes.Challenge || m_currentMode == (int)GameModes.Space || m_currentMode == (int)GameModes.CapLevel || m_currentMode == (int)GameModes.Inferno) {
			ZSingleton<GameModesController>.Instance.m_parallaxObj.UpdateBackground(m_objectBottle.transform.position.x);
		}

		// Shoot skips the shared score sound and the perfect particles.
		if( m_currentMode != (int)GameModes.Shoot ){
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioScore);
			m_objectParticlePerfect.GetComponent<ParticleSystem>().Clear();
			m_objectParticlePerfect.transform.position = WaterBottle.Instance.gameObject.transform.position;
			m_objectParticlePerfect.SetActive(true);
			m_objectParticlePerfect.GetComponent<ParticleSystem>().Play();

		}

		// The mode's own score hook runs last, after all shared state is updated.
		ZSingleton<GameModesController>.Instance.GetCurrentMode.Gamescene_Score(score);
	}

	/// <summary>
	/// Checks the mode's next trophy: m_TrophiesCount[mode] is the index of the next threshold in
	/// m_trophyScores. With thresholds [10, 25, 50] and count 1, a score of 25 wins it and the
	/// count becomes 2. Returns true only when a trophy is won on this call.
	/// </summary>
	public bool CheckForTrophy() {
        // During a HighScore trophy run no further trophy is awarded until SetupLevel clears the
        // flag.
        if( m_winTrophyNoInterrupt ){ return false; }

		List<int> _getScoreTrophiesList = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_trophyScores;
		int _trophyCount = m_TrophiesCount[m_currentMode];

		// An empty threshold list, or every trophy already won, means nothing to check and the
		// panel stays as it is.
		if (_getScoreTrophiesList.Count < 1 || _trophyCount > _getScoreTrophiesList.Count - 1) {
			return false;
		}

		m_NextTrophyPanel.gameObject.SetActive (true);
		if( m_currentScore >= _getScoreTrophiesList [_trophyCount] ){
            if (getModeType == ModeType.HighScore) {
                // HighScore modes keep the run going and switch into trophy-run mode; other modes
                // play the coin group and, through the true result, skip the coin drop in Score.
                m_winTrophyNoInterrupt = true;

                ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.WinSpacey);
                m_NextTrophyPanel.UpdateTrophyTween( false );
				RewardsCoinAnimation.Instance.SetNextTrophyObjective(true);
            }
            else {
                m_NextTrophyPanel.UpdateTrophyTween( true );
				RewardsCoinAnimation.Instance.SpawnCoinGroup(0, true);
            }
			// The new count is saved under the same key Start reads.
			m_TrophiesCount [m_currentMode]++;
			PlayerPrefs.SetInt ("Trophy" + m_currentMode.ToString () + "Count", m_TrophiesCount [m_currentMode]);
			return true;
		}
		else {
			m_NextTrophyPanel.UpdateTrophyTween( false );
			return false;
		}
	}

	public bool CanUnlockNextBottle {
		get {
			// An unlock needs enough coins for the current price, bottles left to unlock, and no
			// unlock already running.
			return m_currentHits >= GetCurrentShopPrice () && m_currentPurchaseCount < ZSingleton<BottleDataMgr>.Instance.bottlesToUnlockCount && !ZSingleton<ZLootBoxUnlock>.Instance.m_isCurrentlyUnlocking;
		}
	}

	/// <summary>
	/// Goes negative once coins exceed the price, e.g. 130 coins at price 120 gives −10.
	/// </summary>
	public int getCoinsLeftToUnlockBottle {
		get { return GetCurrentShopPrice() - m_currentHits; }
	}

	/// <summary>
	/// Starts the loot-box sequence when a bottle is affordable. It does nothing during the coin
	/// animation, in Challenge or in the shop. The unlock flag it sets blocks Update, MoveCamera
	/// and SetupLevel, and the gameplay UI is hidden.
	/// </summary>
	public void CheckUnlockItem() {
        if (RewardsCoinAnimation.Instance.IsAnimating) { return; }

		if (m_currentMode == (int)GameModes.Challenge) { return; }
		if (m_eState == GAME_STATE.SHOP) { return; }

		if (CanUnlockNextBottle) {
            ZSingleton<ZAudioMgr>.Instance.StopSFX(WaterBottle.Instance.m_audioDieBurn);

            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

            // The flag and the raycast blocker stay on until the loot-box code clears them.
            ZSingleton<ZLootBoxUnlock>.Instance.m_isCurrentlyUnlocking = true;
            ZSingleton<ZLootBoxUnlock>.Instance.m_RaycastBlockerObj.SetActive (true);
            m_NextTrophyPanel.DisappearNotification();
            // After 1 second DoUnlockSequence runs, and 0.4 seconds after that UnlockNewItem picks
            // the bottle.
            LeanTween.delayedCall (1f, DoUnlockSequence );

			m_objectCamera.GetComponent<CameraLavaMode>().enabled = false;

			m_RewardsButtonRect.gameObject.SetActive(false);
			m_textModeBanner.text = string.Empty;
            m_BadgeButtonUI.gameObject.SetActive(false);
            UpperLeftButton.gameObject.SetActive(false);
			m_BottomButtonsPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Pulses the coins and plays the buy sound, then hands over to UnlockNewItem.
	/// </summary>
	private void DoUnlockSequence(){
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		m_textModeBanner.text = string.Empty;
		m_objCoinGroup.transform.localScale = new Vector3(1.29f, 1.29f, 1.29f);
		LeanTween.cancel(m_objCoinGroup);
		LeanTween.scale(m_objCoinGroup, m_objCoinGroup.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f), 0.01f).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeInOutSine);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioBuy);
		LeanTween.delayedCall(0.4f, UnlockNewItem);
	}

	private void AnimateTriesText(int p_currentTries) {
        // Other wins pulse the tries text from 0.8 scale.
        if( !m_isMasterFlip ){
			m_objMasterFlipBanner.gameObject.SetActive(false);
			LeanTween.cancel(m_textTries2.gameObject);
			m_textTries2.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			LeanTween.scale(m_textTries2.gameObject, m_textTries2.gameObject.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f), 0.2f).setLoopCount(2).setLoopPingPong().setEase(LeanTweenType.easeInOutExpo);
        } else {
			// A first-try win hides the tries text and shows the master banner and share button;
			// the banner shrinks from 0.74 to 0.54.
			m_textTries2.text = string.Empty;
            ZSingleton<ZAudioMgr>.Instance.PlaySFX (AudioClips.masterFlipTune);
			m_objMasterFlipBanner.gameObject.SetActive(true);
			instance.ShowInGameShareBtn(true);
            LeanTween.cancel(m_objMasterFlipBanner.gameObject);
            m_objMasterFlipBanner.transform.localScale = new Vector3(0.74f, 0.74f, 0.74f);
            LeanTween.scale (m_objMasterFlipBanner.gameObject, m_objMasterFlipBanner.gameObject.transform.localScale - new Vector3(0.2f, 0.2f, 0.2f), 0.2f).setEase(LeanTweenType.easeInOutCubic);
        }
	}

	public void ShowInGameShareBtn(bool p_isShowShareBtn){
		m_btnInGameShare.gameObject.SetActive(p_isShowShareBtn);
	}

	/// <summary>
	/// Keeps the streak of consecutive first-try wins and posts achievements for it, for exact
	/// level milestones and for per-mode score targets.
	/// </summary>
	private void CheckAchievementStatus() {
		// check one shot achievement
		if (m_isMasterFlip) {
			// Any win that was not a first try resets the streak to 0.
			PlayerPrefs.SetInt("achievement_onetries", PlayerPrefs.GetInt("achievement_onetries") + 1);
		} else {
			PlayerPrefs.SetInt("achievement_onetries", 0);
		}

		// Only the win that makes the streak exactly 5 posts this achievement.
		if (PlayerPrefs.GetInt("achievement_onetries") == 5) {
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_18");
		}

		// Check for score milestones
		switch (m_currentLevel) {
		// A milestone is posted only when the level equals one of these values exactly.
		case 100:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_19");
			break;
		case 500:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_20");
			break;
		case 1000:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_21");
			break;
		case 2500:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_22");
			break;
		case 5000:
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_23");
			break;
		}

		// for each mode in current mode
		switch (m_currentMode) {
			// Two kinds of mode goals follow: some pass the score as progress toward a target,
			// others post only the highest tier reached, the lower tiers having been posted
			// earlier as the score rose through them.
			case ((int)GameModes.Level) :
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_24", m_currentScore, 50);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_25", m_currentScore, 250);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_26", m_currentScore, 1000);
				break;
			case ((int)GameModes.Endless) :
				if (m_currentScore >= 500) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_27");
				} else if (m_currentScore >= 100) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_28");
				} else if (m_currentScore >= 25) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_29");
				}
				break;
			case ((int)GameModes.Impossible) :
				if (m_currentScore >= 100) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_30");
				} else if (m_currentScore >= 40) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_31");
				} else if (m_currentScore >= 15) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_32");
				}
				break;
			case ((int)GameModes.Zen) :
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_33", m_currentScore, 100);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_34", m_currentScore, 500);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_35", m_currentScore, 1000);
				break;
			case ((int)GameModes.Space) :
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_36", m_currentScore, 30);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_37", m_currentScore, 200);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_38", m_currentScore, 1000);
				break;
			case ((int)GameModes.BottleCap) :
				if (m_currentScore >= 50) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_39");
				} else if (m_currentScore >= 15) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_40");
				} else if (m_currentScore >= 5) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_41");
				}
				break;
			case ((int)GameModes.Free) :
				if (m_currentScore >= 500) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_42");
				} else if (m_currentScore >= 300) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_43");
				} else if (m_currentScore >= 30) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_44");
				}
				break;
			case ((int)GameModes.CapLevel) :
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_45", m_currentScore, 25);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_46", m_currentScore, 150);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_47", m_currentScore, 500);
				break;
			case ((int)GameModes.Tower) :
				if (m_currentScore >= 5) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_48");
				} else if (m_currentScore >= 2) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_49");
				} else if (m_currentScore >= 1) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_50");
				}
				break;
			case ((int)GameModes.Challenge) :
				break;
			case ((int)GameModes.City) :
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_51", m_currentScore, 50);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_52", m_currentScore, 250);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_53", m_currentScore, 1000);
				break;
			case ((int)GameModes.Marker) :
				if (m_currentScore >= 500) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_54");
				} else if (m_currentScore >= 300) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_55");
				} else if (m_currentScore >= 30) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_56");
				}
				break;
			case ((int)GameModes.Drone) :
				if (m_currentScore >= 60) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_57");
				} else if (m_currentScore >= 20) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_58");
				} else if (m_currentScore >= 5) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_59");
				}
				break;
			case ((int)GameModes.Table) :
				if (m_currentScore >= 500) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_60");
				} else if (m_currentScore >= 250) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_61");
				} else if (m_currentScore >= 35) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_62");
				}
				break;
			case ((int)GameModes.Lava) :
				if (m_currentScore >= 100) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_63");
				} else if (m_currentScore >= 50) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_64");
				} else if (m_currentScore >= 10) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_65");
				}
				break;
			case ((int)GameModes.Fidget) :
				if (m_currentScore >= 75) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_66");
				} else if (m_currentScore >= 35) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_67");
				} else if (m_currentScore >= 15) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_68");
				}
				break;
			case ((int)GameModes.Inferno) :
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_69", m_currentScore, 30);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_70", m_currentScore, 200);
				ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_71", m_currentScore, 1000);
				break;
			case ((int)GameModes.Stack) :
				if (m_currentScore >= 150) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_72");
				} else if (m_currentScore >= 50) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_73");
				} else if (m_currentScore >= 15) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_74");
				}
				break;
			case ((int)GameModes.Voice) :
				if (m_currentScore >= 75) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_75");
				} else if (m_currentScore >= 40) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_76");
				} else if (m_currentScore >= 15) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_77");
				}
				break;
			case ((int)GameModes.Shoot) :
				if (m_currentScore >= 500) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_78");
				} else if (m_currentScore >= 300) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_79");
				} else if (m_currentScore >= 100) {
					ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_80");
				}
				break;
		}
	}

	public int GetLevel() {
		// Impossible, Drone and Matrix report the run score; the other modes report the stored
		// level.
		return (m_currentMode == (int)GameModes.Impossible || m_currentMode == (int)GameModes.Drone || m_currentMode == (int)GameModes.Matrix) ? m_currentScore : m_currentLevel;
	}

	/// <summary>
	/// Starts play from the menu: Home button, gameplay camera, IDLE, then a fresh level with one
	/// camera move flagged as coming from a button.
	/// </summary>
	public void Play() {
		m_modeNameShown = false;

        m_UpperLeftButton.SwitchButton( UpperLeftButtonSpr.Home, () => {
            ShowHomeUI();
        });
		m_NextTrophyPanel.gameObject.SetActive(false);
		m_NextTrophyPanel.ChangeRectTransform(false);
		m_ModeSelectController.gameObject.SetActive(false);

        SetInGameCamera ();
        m_eState = GAME_STATE.IDLE;

		m_textTries2.gameObject.SetActive(true);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        m_menuObjectsParent.SetActive (false);
		m_objectNoInternet.SetActive(false);
		Camera.main.transform.position = new Vector3(0f, 0f, -38f);

		m_eState = GAME_STATE.IDLE;
        m_TrophyBadgeTutorialObj.SetActive(false);

		// SetupLevel has to run before MoveCamera, since the camera follows the bottle placed by
		// the setup.
		SetupLevel();
		isChangeModeFromButton = true;
		MoveCamera(m_objectBottle.transform.position);
		isChangeModeFromButton = false;
	}

    private void RefreshModeArrowsText() {
        List<GameMode> _getGameModeList = ZSingleton<GameModesController>.Instance.m_gameModes;
        int _getListCount = _getGameModeList.Count;
        // Wraps at both ends: with 20 modes, mode 19 shows mode 0 as next and mode 0 shows mode 19
        // as previous.
        int _getNextArrayId = m_currentMode + 1 >= _getListCount ? 0 : m_currentMode + 1;
        int _getPrevArrayId = m_currentMode - 1 < 0 ? _getListCount - 1 : m_currentMode - 1;

        m_textNextMode.text = _getGameModeList[_getNextArrayId].m_modeName;
        m_textPrevMode.text = _getGameModeList[_getPrevArrayId].m_modeName;
    }

	public void ForceChangeMode(int p_modeSelected) {
		// Deactivates the old mode before the controller index changes, so its active flag is
		// cleared.
		ZSingleton<GameModesController>.Instance.SetCurrentModeActive = false;
		ZSingleton<GameModesController>.Instance.m_currentMode = p_modeSelected;
		ChangeMode(p_modeSelected);
	}

	/// <summary>
	/// Switches to another mode. It clears per-run state and the platform chain, reloads the new
	/// mode's best, saves the choice under "Mode" and rebuilds the level if in play, results or
	/// mode select. In the menu it only updates the menu scene, and it cancels any pending unlock
	/// check.
	/// </summary>
	public void ChangeMode(int p_modeSelected) {
        RewardsCoinAnimation.Instance.NormalizeReferenceUIScale();
		m_modeNameShown = false;

		m_currentlyHasBonusCoin = false;
		m_NextTrophyPanel.gameObject.SetActive(false);
		m_objMasterFlipBanner.gameObject.SetActive(false);
		m_currentMode = p_modeSelected;
		// Clearing all three platforms makes the next RefreshPlatforms spawn a fresh current
		// platform.
		m_currentPlatform = null;
		m_prevPlatform = null;
		m_targetPlatform = null;

		RefreshModeArrowsText ();
		RefreshMode();
        
		ShowInGameShareBtn(false);
		ZSingleton<ZAnalytics>.Instance.SendModesButton();
		m_textModeBanner.text = string.Empty;
		PlayerPrefs.SetInt("Mode", m_currentMode);
		ResetModeText ();

		// Play, results and mode select rebuild a level right away; the menu (START) only updates
		// the menu bottle and mode.
		if (m_eState == GAME_STATE.IDLE || m_eState == GAME_STATE.RESULTS || m_eState == GAME_STATE.MODE_SELECT) {
			SetupLevel();
			// Runs after SetupLevel, so it also cancels tweens that SetupLevel and the mode just
			// started; ShowTutorial then restarts the tutorial arrow.
			LeanTween.reset();
			ShowTutorial();
			ParallaxBg l_Parallax = ZSingleton<GameModesController>.Instance.m_parallaxObj;
			if (l_Parallax.gameObject.activeInHierarchy) {
				l_Parallax.Reset();
				// Fidget starts the parallax at x 50; other modes start at the bottle's x.
				l_Parallax.InitBackground((m_currentMode == (int) GameModes.Fidget ) ? 50f : WaterBottle.Instance.transform.position.x);
			}
		} else if (m_eState == GAME_STATE.START) {
			m_objMainMenuScene.SetCurrentMode();
		}

		normalizeBadgeUI();

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		ZSingleton<SingleCoinGroup>.Instance.NormalizeCoins();

		// Cancel any coroutines left
		StopCoroutine("CheckUnlockItem_Sequence");
		isChangeModeFromButton = false;
	}

	public void RefreshModeNameOnTab() {
		m_textModeBanner.text = string.Empty;
	}

	public void SwitchMode(bool _isNext) {
		
		GameModesController l_getGameModeController = ZSingleton<GameModesController>.Instance;
		l_getGameModeController.SetCurrentModeActive = false;
		int l_Mode = l_getGameModeController.m_currentMode;
		// Mathf.Repeat wraps the index: with 20 modes, going back from 0 gives 19 and going
		// forward from 19 gives 0.
		l_getGameModeController.m_currentMode = (int)Mathf.Repeat(l_Mode + ((_isNext) ? +1 : -1 ), l_getGameModeController.m_gameModes.Count);
		isChangeModeFromButton = true;
		ChangeMode(l_getGameModeController.m_currentMode);
	}
    
	public void ResetModeText() {

		string modeScriptText = string.Empty;

		if (m_currentMode == (int)GameModes.Challenge ) {
			// Challenge shows "HIGHSCORE" before any tries or at level 1, and "SCORE" otherwise.
			modeScriptText = ((GameMode_Challenge)ZSingleton<GameModesController>.Instance.GetCurrentMode).m_currentTries == 0 || m_currentLevel == 1 ? "HIGHSCORE" : "SCORE";

		} else if (getModeType == ModeType.HighScore ) {
			modeScriptText = "HIGHSCORE";

		} else {
			modeScriptText = "LEVEL";
		}

		setGradeHeaderTxt = modeScriptText;
	}

	/// <summary>
	/// Writes the header and its shadow together.
	/// </summary>
	public string setGradeHeaderTxt {
		set {
			m_textLevel.text = value;
			m_textLevelShadow.text = value;
		}
	}
        
	public void RemoveAds() {
		ZSingleton<ZIAPMgr>.Instance.InitInAppPurchase(ZGameMgr.instance.IAP_ID_REMOVEADS);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

		ZSingleton<ZAnalytics>.Instance.SendNoAdsButton();
	}

	public void FollowUs() {
        Application.OpenURL(ZGameMgr.instance.FOLLOWUS_URL_ANDROID);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	string m_screenshotText;
	string m_screenshotPath;
	/// <summary>
	/// Captures the screen and shares it once the file appears; the old file is deleted first so
	/// the polling only sees the new capture.
	/// </summary>
	public void ShareScreenshotWithText(string text) {
		
		string screenShotName = "screenshot.png";
		m_screenshotText = text;
		// On mobile, Unity writes a relative screenshot name under persistentDataPath, which is
		// the path built here.
		m_screenshotPath = Application.persistentDataPath + "/" + screenShotName;
		File.Delete (m_screenshotPath);
		ScreenCapture.CaptureScreenshot (screenShotName);

		// Started by name so ShareScreenshotRoutine can stop it by name.
		StartCoroutine ("ScreenshotWriteCheck");
	}

	private IEnumerator ScreenshotWriteCheck() {
		// Checks for the file every 0.5 seconds and starts the share on the first frame it exists.
		while (true) {
			if (File.Exists (m_screenshotPath)) {
				ShareScreenshotRoutine ();
				yield return null;
			} else {
				yield return new WaitForSeconds (0.5f);
			}
		}
	}

	private void ShareScreenshotRoutine() {
		StartCoroutine(AndroidShare (m_screenshotText, m_screenshotPath, string.Empty, ZGameMgr.instance.GAME_HASHTAG));
		// Stops the polling coroutine after one share starts.
		StopCoroutine ("ScreenshotWriteCheck");
	}

	IEnumerator AndroidShare(string shareText, string imagePath, string url, string subject="")
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + imagePath);

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
		currentActivity.Call("startActivity", chooser);

		yield break;
	}

	public void Share(string shareText, string imagePath, string url, string subject="") {
	}
		
	public void SharePhoto() {
		ZSingleton<ZAnalytics>.Instance.SendShareButton();

		// optional android permissions
		if (UniAndroidPermission.IsPermitted (AndroidPermission.WRITE_EXTERNAL_STORAGE)) {
			// With write permission, sharing goes through the follow-us manager; otherwise
			// permission is requested and this method is passed as the callback to run again.
			ZSingleton<ZFollowUsMgr>.Instance.Share();
		} else {
			UniAndroidPermission.RequestPermission (AndroidPermission.WRITE_EXTERNAL_STORAGE, SharePhoto);
		}
	}

	public void OpenLeaderboard() {
		Debug.Log(ZSingleton<GameModesController>.Instance.GetCurrentMode.m_AndroidLb);
		ZSingleton<ZPlatformCenterMgr>.Instance.ShowLeaderboardUI(ZSingleton<GameModesController>.Instance.GetCurrentMode.m_AndroidLb);
	}
        
	public void LikeUs() {
		Application.OpenURL(ZGameMgr.instance.LIKEUS_URL_ANDROID);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}
		
	public void gameplayObjectsOff() {
        ZSingleton<SingleCoinGroup>.Instance.NormalizeCoins();

		m_objectBottle.gameObject.SetActive(false);
		m_BadgeButtonUI.gameObject.SetActive(false);
	}

	public GameObject m_objectShop;
	public BoxCollider2D m_bottleCollider;
	public BoxCollider2D m_bottleSideCollider;
	public BoxCollider2D m_bottleEndCollider;
	/// <summary>
	/// Set by RefreshPlatforms when it places the bonus coin; SetupLevel keeps the coin visible
	/// while it is set, and the timer stays paused.
	/// </summary>
	[HideInInspector] public bool m_currentlyHasBonusCoin;
	private int m_currentCoinLevel;
	/// <summary>
	/// The platform chain: previous (hidden on the next advance), current (under the bottle) and
	/// target (the next landing spot).
	/// </summary>
	[HideInInspector] public GameObject m_prevPlatform;
	[HideInInspector] public GameObject m_currentPlatform;
	[HideInInspector] public GameObject m_targetPlatform;
	/// <summary>
	/// The score recorded at the last RefreshPlatforms.
	/// </summary>
	private int updScore;

    /// <summary>
    /// Opens the shop. It resets the scene, cancels pending unlock checks and tweens, remembers the
    /// state to return to (except UNLOCK), hides gameplay objects and enters SHOP, which stops flip
    /// input.
    /// </summary>
    public void ShowShopScreen(bool p_willAnimate = true) {
		m_objMainMenuScene.gameObject.SetActive(false);
		ResetScene();
		StopCoroutine("CheckUnlockItem_Sequence");
        RewardsCoinAnimation.Instance.NormalizeReferenceUIScale();
        m_currentlyHasBonusCoin = false;
		m_objectCamera.GetComponent<CameraLavaMode> ().enabled = false;
        m_TrophyBadgeTutorialObj.SetActive(false);
		LeanTween.reset();
		m_NextTrophyPanel.DisappearNotification();
		// Coming from an unlock keeps the earlier previous state, so SetBird returns to where play
		// was.
		if (m_eState != GAME_STATE.UNLOCK) {
			m_ePrevState = m_eState;
		}
		m_textModeBanner.text = "SHOP";

		Camera.main.orthographic = true;
		gameplayObjectsOff ();
		m_objectShop.gameObject.SetActive (true);

        m_UpperLeftButton.SwitchButton( UpperLeftButtonSpr.Return, () => {
            ShopScene.instance.Back();
        });
		ShopScene.instance.ShowShop(p_willAnimate);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		ZSingleton<ZAnalytics>.Instance.SendShopButton();

		m_eState = GAME_STATE.SHOP;
        mouseDown = false;
	}

	public void RateUs() {
		Application.OpenURL(ZGameMgr.instance.RATEUS_URL_ANDROID);
		ZSingleton<ZAnalytics>.Instance.SendRateUsButton();
	}

	public void BuyCoins() {
		ZSingleton<ZIAPMgr>.Instance.InitInAppPurchase(ZGameMgr.instance.IAP_ID_COIN2);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}            

	public void Resume() {
		ZGameMgr.instance.Resume();
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	/// <summary>
	/// Outside the IAP path, no amount is added: the balance is reloaded from "Hit", so the new
	/// total has to be saved there first. It then plays sound, updates the display, posts coin
	/// achievements and, outside HighScore modes, checks for an unlock.
	/// </summary>
	public void AddCoins(int index, bool playSound = false, bool isRewarded = false, int _addedFromiAP = 0) {

		m_currentHits = PlayerPrefs.GetInt("Hit");

		// new int to prevent from adding amount every time we call AddCoin (int)
		if (_addedFromiAP > 0) {
			// IAP coins are added and saved at once; this path returns before achievements and the
			// unlock check.
			m_currentHits += _addedFromiAP;
			PlayerPrefs.SetInt("Hit", m_currentHits);
			DisplayCoins(true);
			return;
		}

        if( playSound ){
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCoin);
        }

        // Display coins only if it is a "welcome back"/"24hrs rewards"/"catchup" ad
        if( isRewarded ){ DisplayCoins(true); }

		// Post achievement
		if (m_currentHits >= 100) {
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_81");
		} else if (m_currentHits >= 50) {
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_82");
		}

		// HighScore modes skip the unlock check here; Die triggers it after a run instead.
		if (ZSingleton<GameModesController>.Instance.GetCurrentMode.m_ModeType != ModeType.HighScore) {
			CheckUnlockItem ();
		}
	}

	public void AddRewardCoins() {
		AddCoins (1, true, true);
	}

	/// <summary>
	/// Formats the coins label, sizes the font to its length, sets the progress bar and the chest
	/// sprite.
	/// </summary>
	public void DisplayCoins(bool p_willPlaySfx = false) {
		string hitsString = m_currentHits + "/" + GetCurrentShopPrice() + m_stringSuffix;

		m_textHit.text = hitsString;
		// Longer labels get smaller fonts: "120/250" (7 chars) gets 100, "1500/2500" (9 chars)
		// gets 80.
		if (hitsString.Length >= 12) {
			m_textHit.fontSize = 55;
		}
		else if (hitsString.Length >= 10) {
			m_textHit.fontSize = 75;
		}
		else if (hitsString.Length >= 8) {
			m_textHit.fontSize = 80;
		}
		else if (hitsString.Length >= 6) {
			m_textHit.fontSize = 100;
		}
		else {
			m_textHit.fontSize = 115;
		}

		// Clamped, so 300 coins at price 250 fills the bar fully.
		m_imgFlipsTopBar.fillAmount = Mathf.Clamp((float)m_currentHits / (float)GetCurrentShopPrice(), 0f , 1f);

        if( p_willPlaySfx ){
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCoin);
        }

        RefreshChestSprite();
	}

    public void RefreshChestSprite () {
        m_imgChestHolder.sprite = IsItemToUnlockRare () ? m_sprRareChest : m_sprCommonChest;
    }

	public void RestoreAds() {
		ZSingleton<ZIAPMgr>.Instance.RestorePurchases();
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

		ZSingleton<ZAnalytics>.Instance.SendRestoreIAPButton();
	}
        
	public void MoreGames() {
		Application.OpenURL(ZGameMgr.instance.MOREGAMES_URL_ANDROID);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

        ZSingleton<ZAnalytics>.Instance.SendMoreGamesButton();
	}

    /// <summary>
    /// Selects a bottle from an id like "rare_3" (rarity "rare", index 3) and saves it; SetBird
    /// applies it. An id without "_" or with a non-numeric index throws.
    /// </summary>
    public void UseBird (string p_itemId) {
        string[] splitString = p_itemId.Split(new string[]{"_"}, System.StringSplitOptions.None);

        string rarity = splitString[0];
        int bottleId = int.Parse (splitString[1]);

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

        m_currentItemRarity = rarity;
        m_currentBird = bottleId;

        PlayerPrefs.SetInt("currentBird", m_currentBird);
        PlayerPrefs.SetString("currentRarity", m_currentItemRarity);
    }

	/// <summary>
	/// Applies the chosen bottle and leaves the shop. Coming from play it rebuilds the level and
	/// returns to IDLE; coming from the menu it restores the menu and the settings button.
	/// </summary>
	public void SetBird() {
		PlayerPrefs.SetString("currentRarity", m_currentItemRarity);
        SetupBird ();
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		ZSingleton<ZAnalytics>.Instance.SendUseChar(m_currentBird);
        m_rootUIScore.gameObject.SetActive (true);
        m_rootMain.gameObject.SetActive (true);
		Camera.main.transform.eulerAngles = new Vector3(10, 10, 0);

		if (m_ePrevState == GAME_STATE.IDLE || m_ePrevState == GAME_STATE.UNLOCK || m_ePrevState == GAME_STATE.RESULTS) {
			isChangeModeFromButton = true;

            m_UpperLeftButton.SwitchButton( UpperLeftButtonSpr.Home, () => {
                ShowHomeUI();
            });
			MoveCamera(m_objectBottle.transform.position);
			SetupLevel();
			isChangeModeFromButton = false;
            m_eState = GAME_STATE.IDLE;
		} else if (m_ePrevState == GAME_STATE.START) {
			SetupMainMenuScene();
			m_BottomButtonsPanel.SetActive(true);

            // set the button to settings
            m_UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Settings, () => 
            {
                SettingsMenuVisible(true);
            });

            m_eState = GAME_STATE.START;
		}
	}

	void SetupBird() {
        WaterBottle.Instance.SetWaterBottle (m_currentItemRarity, m_currentBird);
	}

	//New Shop Methods
	public int GetCurrentShopPrice(){
		// Price of the next unlock, indexed by how many bottles were bought.
		return m_listPrices[m_currentPurchaseCount];
	}

	/// <summary>
	/// Decides whether the next unlock is rare from the 7-step pattern, then falls back when a pool
	/// is empty. Purchase 1 is rare unless no rares remain, and purchase 2 is common unless no
	/// commons remain. The lists must be current, which CheckPurchasableBottles makes them.
	/// </summary>
	public bool IsItemToUnlockRare () {
		bool ret = false;
		// occurence
		ret = m_listOfRareOccurences[m_currentPurchaseCount % m_listOfRareOccurences.Count];

		// if no more rare to unlock
		if (ret && m_listRareItemsToUnlock.Count == 0) {ret = false;}

		// no more common unlock
		if (ret == false && m_listItemsToUnlock.Count == 0) {ret = true;}

		return ret;
	}

	public void UnlockNewItem() {
		// The lists are rebuilt on every unlock so bottles bought since the last call drop out.
		m_listItemsToUnlock.Clear ();
		m_listRareItemsToUnlock.Clear ();

        // Force State to shop first
		m_eState = GAME_STATE.SHOP;

		// SHOP state is forced first so gameplay input stays off while the loot box runs.
		CheckPurchasableBottles ();

        bool isRareSpawn = IsItemToUnlockRare ();

        // Determine unlock rarity first
        string _unlockId = string.Empty;
        if (isRareSpawn && m_listRareItemsToUnlock.Count >= 1) {
            // Any remaining bottle of the chosen rarity is equally likely.
            int randIndex = Random.Range( 0, m_listRareItemsToUnlock.Count );
            int unlockId = m_listRareItemsToUnlock[randIndex];
            _unlockId = "rare_" + unlockId;
        }
        else if (!isRareSpawn && m_listItemsToUnlock.Count >= 1) {
            int randIndex = UnityEngine.Random.Range( 0, m_listItemsToUnlock.Count );
            int unlockId = m_listItemsToUnlock[randIndex];
            _unlockId = "common_" + unlockId;
        }

        // When neither pool has a candidate, no loot box starts.
        if (_unlockId != string.Empty) {
            ZSingleton<ZLootBoxUnlock>.Instance.StartLootBox(_unlockId, m_listPrices[m_currentPurchaseCount]);
        }
	}

	/// <summary>
	/// Appends every unowned bottle that is not ad-only to the two unlock lists; it does not clear
	/// them, so UnlockNewItem clears them first.
	/// </summary>
	public void CheckPurchasableBottles() {
		for (int i = 0; i < ZSingleton<BottleDataMgr>.Instance.m_BottleCommonNames.Length; i++) {
			// Check to exclude those that can only be unlocked by watching an ad
			bool excludeCheck = (ZSingleton<BottleDataMgr>.Instance.m_CommonBottleWithAds.IndexOf(i) == -1);
			// Bottles listed as ad-only are left out of the coin unlocks.
			if (!excludeCheck) { continue; }

			// Boolean flag for determining if bottle is to be added to the list
			bool addToListCheck = (PlayerPrefs.GetInt("birdbought" + i) == 0);

			if (addToListCheck) {
				m_listItemsToUnlock.Add(i);
			}
		}

		for (int i = 0; i < ZSingleton<BottleDataMgr>.Instance.m_BottleRareNames.Length; i++) {
			// Check to exclude those that can only be unlocked by watching an ad
			bool excludeCheck = (ZSingleton<BottleDataMgr>.Instance.m_RareBottleWithAds.IndexOf(i) == -1);
			if (!excludeCheck) { continue; }

			// Boolean flag for determining if bottle is to be added to the list
			bool addToListCheck = (PlayerPrefs.GetInt("rareBottle" + i) == 0);

			if (addToListCheck) {
				m_listRareItemsToUnlock.Add(i);
			}
		}
	}

	/// <summary>
	/// Takes the current price from the balance and saves it, without moving to the next price.
	/// </summary>
	public void PurchaseItem() {
        m_currentHits -= m_listPrices[m_currentPurchaseCount];
		PlayerPrefs.SetInt("Hit", m_currentHits);
	}

	public int GetScore {
		get { return m_currentScore; }
	}

	/// <summary>
	/// Pays the current price, marks the bottle owned under "rareBottle" or "birdbought", moves to
	/// the next price and saves. It then counts owned bottles for the collection achievement.
	/// </summary>
	public void ConfirmBirdPurchase(int count, string p_itemRarity) {
		m_currentHits -= m_listPrices[m_currentPurchaseCount];
		PlayerPrefs.SetInt("Hit", m_currentHits);

		// Implemented code for rare

		string l_savePref = p_itemRarity == "rare" ? "rareBottle" : "birdbought";
		// The rarity string picks the key family: "rare" uses rareBottle, anything else
		// birdbought.
		PlayerPrefs.SetInt(l_savePref + count, 1);

		ZSingleton<ZAnalytics>.Instance.SendSpendShopItemEvent("birdbought" + count, m_listPrices[m_currentPurchaseCount]);
		ZSingleton<ZAnalytics>.Instance.SendCharComplete("char", m_currentPurchaseCount);

		// Raising the count moves the price, the rare pattern and the unlock limit to the next
		// slot.
		m_currentPurchaseCount++;
		PlayerPrefs.SetInt("currentPurchaseCount", m_currentPurchaseCount);
		PlayerPrefs.Save ();

		m_textHit.text = m_currentHits + "/" + GetCurrentShopPrice() + m_stringSuffix;

		int totalBoughtBottles = 0;
		// Counts owned bottles among 36 common and 12 rare slots; 15 or more posts the
		// achievement.
		for (int i = 0; i < 36; i++) {
			if (PlayerPrefs.GetInt("birdbought" + i) == 1) {
				totalBoughtBottles++;
			}
		}
		for (int i = 0; i < 12; i++) {
			if (PlayerPrefs.GetInt("rareBottle" + i) == 1) {
				totalBoughtBottles++;
			}
		}

		if (totalBoughtBottles >= 15) {
			ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_83");
		}

		DisplayCoins();
	}

	public void OpenAchievements() {
		ZSingleton<ZPlatformCenterMgr>.Instance.OpenAchievements();
	}
		
	/// <summary>
	/// Loads the mode's saved value as the level, and ResetScore then sets the score to it.
	/// </summary>
	private void RefreshMode() {
		m_currentLevel = PlayerPrefs.GetInt(ZSingleton<GameModesController>.Instance.GetCurrentMode.m_saveName);
		ResetScore();
	}

	private void setGameplayButtons( bool _isGameplay ){
		m_MasterFlipSharePanel.SetActive (_isGameplay);
	}

	/// <summary>
	/// Rebuilds the current mode's level. It is skipped during an unlock. Otherwise it resets the
	/// per-mode pref keys, UI, pools, platform chain, colliders and score state, lets the mode
	/// build its level, applies camera and colours, sets the tries text and bottle skin, then picks
	/// IDLE or the mode-select preview.
	/// </summary>
	public void SetupLevel() {
		if (ZSingleton<ZLootBoxUnlock>.Instance.m_isCurrentlyUnlocking || m_eState == GAME_STATE.UNLOCK) { return; }
		// A new level ends any trophy run.
		m_winTrophyNoInterrupt = false;
		m_modePerfectsPref = "PerfectTries" + m_currentMode.ToString ();
		m_totalSuccessPref = "TotalSuccess" + m_currentMode.ToString ();

		setTutorialsVisibleFalse();

        m_RewardsButtonRect.anchoredPosition = m_RewardsBtnPos;
        SwapBottomMenuButtons( false );

		Camera.main.transform.eulerAngles = new Vector3(10, 10, 0);

        m_ScoreRectTransform.gameObject.SetActive( true );

		m_bottleDead = false;

		DisplayCoins(false);

		setGameplayButtons( true );
		m_BottomButtonsPanel.SetActive (true);

        m_ScoreRectTransform.localScale = Vector2.one;

		mouseDown = false;
		// Returns pooled objects before new platforms spawn; the platform fields are cleared right
		// after so nothing points at a returned object.
		ZSingleton<ZObjectMgr>.Instance.ResetAll();

		m_prevPlatform = null;
		m_currentPlatform = null;
		m_targetPlatform = null;

		m_objectBottle.SetActive (true);
		if (!m_currentlyHasBonusCoin) {
			m_objectCoin.SetActive(false);
		}

		Camera.main.orthographic = true;
		m_objectMiss.SetActive(false);
		m_objectSuccess.SetActive(false);

		m_textHit.gameObject.SetActive(true);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        m_textModeBanner.text = string.Empty;
		if (!m_ModeSelectController.gameObject.activeInHierarchy) {
			ZSingleton<ZAnalytics>.Instance.SendLevelStart(ZSingleton<GameModesController>.Instance.GetCurrentMode.m_modeName.ToLower(), m_currentLevel, m_currentAttempts);
		}

		// Restores the bottle colliders to their default sizes, since some modes change them.
		m_bottleCollider.offset = new Vector2(0, -1.89f);
		m_bottleSideCollider.offset = Vector2.zero;
		m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);
		m_objectBottleHolder.transform.localEulerAngles = Vector3.zero;
		m_objectBottle.GetComponent<Collider2D>().sharedMaterial = null;
		m_bottleEndCollider.gameObject.SetActive(true);

		// The score checker is added only when missing, so repeated setups never stack a second
		// copy.
		if (m_bottleSideCollider.GetComponent<WaterBottleScoreChecker>() == null) {
			m_bottleSideCollider.gameObject.AddComponent (typeof(WaterBottleScoreChecker));
		}

		m_currentScore = 0;
		m_currentLevel = 0;
		// After this, level and score both equal the mode's saved value when the mode's setup hook
		// runs.
		RefreshMode ();

		ResetModeText();
		ResetScene();

		// The mode is marked active before its setup hook runs.
		ZSingleton<GameModesController>.Instance.SetCurrentModeActive = true;
        ZSingleton<GameModesController>.Instance.GetCurrentMode.Gamescene_SetupLevel();

		UpdateCamera();

		LevelColors l_colors = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_modeColors;

        m_materialGround.GetComponent<Renderer> ().material.SetColor("_Color", l_colors.ground);

        m_objectFloorObject.transform.position = new Vector3 (m_objectBottle.transform.position.x, m_objectFloorObject.transform.position.y, m_objectFloorObject.transform.position.z);

		// Level-type modes show saved tries, hidden at 0; Challenge refreshes its own UI.
		if (ZSingleton<GameModesController>.Instance.GetCurrentMode.m_ModeType == ModeType.Level) {
			int l_count = PlayerPrefs.GetInt("Attempts" + m_currentMode);
			m_textTries2.text = l_count == 0 ? string.Empty : "TRIES " + l_count.ToString();
		} else if (m_currentMode == (int)GameModes.Challenge) {
			((GameMode_Challenge)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Challenge]).RefreshChallengeUI();
		} else {
			m_textTries2.text = string.Empty;
		}

        SetupBird ();

		// START and SHOP are kept; any other state becomes IDLE.
		if (m_eState != GAME_STATE.START && m_eState != GAME_STATE.SHOP) {
			m_eState = GAME_STATE.IDLE;
		}

		// With the mode selector open the level becomes a preview: MODE_SELECT state, trophy panel
		// in place, gameplay buttons and tutorials hidden, and a preview camera.
		if (m_ModeSelectController.gameObject.activeInHierarchy) {
			m_eState = GAME_STATE.MODE_SELECT;
            m_TrophyBadgeTutorialObj.SetActive(false);

            m_textModeBanner.text = string.Empty;

			m_NextTrophyPanel.gameObject.SetActive (true);
			m_NextTrophyPanel.placeStaticAndUpdate();
			m_MasterFlipSharePanel.SetActive( false );
			m_BottomButtonsPanel.SetActive(false);
            setTutorialsVisibleFalse();

			m_textTries2.text = string.Empty;

			// fix camera position
			ModeSelect_SetCamView();
		} else {
			// In play the dead walls follow the new camera.
			m_CameraWallsCtrl.RefreshDeadWalls();
			
			// The mode name shows on the first setup after Play or ChangeMode.
			if (!m_modeNameShown) {
				m_textTries2.text = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_modeName + " MODE";
				m_modeNameShown = true;
			}
		}

		// Tutorials are decided last, once the state and target platform are final.
		ShowTutorial();
	}

	private void ModeSelect_SetCamView() {

		isChangeModeFromButton = false;
		LeanTween.cancel(m_objectCamera);

		// The mode supplies the preview position and size; a zero position falls back to the
		// normal camera update.
		PreviewCamSettings l_cameraSettings = ZSingleton<GameModesController>.Instance.GetCurrentMode.GameScene_SetupPreviewCamera ();

		Vector3 l_cameraPos = l_cameraSettings.m_cameraPos;
		Camera.main.transform.position = l_cameraSettings.m_cameraPos;
		Camera.main.orthographicSize = l_cameraSettings.m_refOrthoSize;

		if (l_cameraPos == Vector3.zero) { UpdateCamera (); }
	}

	private void ShowTutorial() {
		// The hand and arrow tutorial shows only in Level mode at level 2 or below during play; it
		// needs m_targetPlatform to be set with a PlatformObject.
		if (m_currentLevel <= 2 && m_currentMode == (int)GameModes.Level && m_eState == GAME_STATE.IDLE) {
			LeanTween.cancel (m_objectTutorialArrow);
			m_objectTutorialArrow.SetActive(true);
			m_objectTutorial.SetActive(true);
			m_objectTutorialArrow.transform.position = m_targetPlatform.GetComponent<PlatformObject>().spawnArea.transform.position;
			m_objectTutorialArrow.GetComponent<ZJumper>().Move();
			m_scriptTutorialHand.gameObject.SetActive(true);
			m_scriptTutorialHand.AnimateUpperRight (m_objectBottle.transform.position + new Vector3 (0, 2f, -15f));
			// The text tutorial appears only at level 1.
			m_objectTextTutorial.SetActive (m_currentLevel == 1);
		} else {
			m_objectTutorialArrow.SetActive(false);
			m_scriptTutorialHand.gameObject.SetActive(false);
			m_objectTextTutorial.SetActive (false);
		}
	}

	/// <summary>
	/// Puts the shared scene back to defaults: pools reset, parallax and ground placed, lighting,
	/// colours, gravity 8, bottle pose and collider sizes. The score checker is added if it is
	/// missing.
	/// </summary>
	public void ResetScene() {

		ZSingleton<ZObjectMgr>.Instance.ResetAll();

		ZSingleton<GameModesController>.Instance.m_parallaxObj.transform.position = new Vector3(40.4f, 0f, 0f);
		m_isMasterFlip = false;
		WaterBottle.Instance.gameObject.SetActive(true);
		WaterBottle.Instance.RigidBody2D.constraints = RigidbodyConstraints2D.None;
		m_materialGround.gameObject.SetActive(true);
		float l_posY = 0f;

		// Ground height per mode: Marker −18.5, Drone −18.82, others −19.
		switch ( (GameModes)ZSingleton<GameModesController>.Instance.m_currentMode) {
		case GameModes.Marker:
			l_posY = -18.5f;
			break;
		case GameModes.Drone:
			l_posY = -18.82f;
			break;
		default:
			l_posY= -19f;
			break;
		}

		Vector3 l_groundPos = m_materialGround.transform.localPosition;
		l_groundPos.y = l_posY;
		m_materialGround.transform.localPosition = l_groundPos;
		m_directionalLight.gameObject.SetActive(true);
		m_directionalLight.intensity = 0.8f;
		m_objectBottle.GetComponent<Collider2D>().sharedMaterial = null;
		m_objectBottle.transform.parent = null;
		m_bottleEndCollider.gameObject.SetActive(true);

		LevelColors l_colors = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_modeColors;

		m_objectCamera.GetComponent<Camera>().backgroundColor = l_colors.background;
		m_imgOverlay.color = l_colors.background;

		m_objectCamera.GetComponent<CameraLavaMode>().enabled = false;
		m_objectBottle.transform.localEulerAngles = Vector3.zero;
		WaterBottle.Instance.Reset();
		// Gravity 8 is the shared default; modes can change it in their own setup.
		WaterBottle.Instance.SetGravity(8f);
		m_objectBottleHolder.transform.localEulerAngles = Vector3.zero;
		m_directionalLight.color = new Color32(234, 234, 227, 255);
		m_objectFloorObject.gameObject.SetActive(true);
		m_bottleHolder.gameObject.SetActive(true);
		m_bottleCollider.size = new Vector2(1.77f, 0.61f);
		m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

		if (!m_bottleSideCollider.GetComponent<WaterBottleScoreChecker>()) {
			m_bottleSideCollider.gameObject.AddComponent<WaterBottleScoreChecker>();
		}
	}

	public void normalizeBadgeUI () {
		m_BadgeButtonUI.gameObject.SetActive (true);
        m_BadgeButtonUI.refreshBadgeUI();
	}
        
    public bool AreOtherWindowsActiveInHeirarchy() {
        return m_SettingsObject.gameObject.activeInHierarchy || m_CreditsObject.gameObject.activeInHierarchy || m_IapObject.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// The badge tutorial appears only with 1 to 10 trophies in total and no settings, credits or
    /// IAP window open.
    /// </summary>
    public void ShowBadgeTutorial() {
        if (getTotalTrophies <= 10 && getTotalTrophies >= 1 && !AreOtherWindowsActiveInHeirarchy()) {
            m_TrophyBadgeTutorialObj.SetActive(true);
        }
    }

	public void ShowHomeUI() {
        // Goes back to the menu: scene reset, mode deactivated, pending unlock check cancelled,
        // Settings button, menu scene and START state.
        ResetScene();
        ZSingleton<GameModesController>.Instance.SetCurrentModeActive = false;
        ShowBadgeTutorial ();
        RewardsCoinAnimation.Instance.NormalizeReferenceUIScale();
        StopCoroutine("CheckUnlockItem_Sequence");
        m_currentlyHasBonusCoin = false;

        setGameplayButtons( false );
        setTutorialsVisibleFalse();

        // set the button to settings
        m_UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Settings, () => 
        {
            SettingsMenuVisible(true);
        });

		startInteractionFunction();
		m_ScoreRectTransform.gameObject.SetActive(true);
		m_NextTrophyPanel.DisappearNotification();
        normalizeBadgeUI ();
        m_textMiss.text = string.Empty;
		m_BottomButtonsPanel.SetActive (true);
		m_textModeBanner.text = string.Empty;
		m_objMasterFlipBanner.gameObject.SetActive (false);
		m_btnInGameShare.SetActive (false);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		SetupMainMenuScene();
		m_menuObjectsParent.SetActive (true);
		SwapBottomMenuButtons( true );

		m_eState = GAME_STATE.START;
        mouseDown = false;
	    // On the home screen the rewards button sits 80.1 units above its gameplay spot.
	    m_RewardsButtonRect.anchoredPosition = new Vector2(m_RewardsBtnPos.x, m_RewardsBtnPos.y + 80.1f);
	}

	/// <summary>
	/// Camera tier from the level: 100+ gives 3, 40+ gives 2, 20+ gives 1, below 20 gives 0 (e.g.
	/// 45 gives 2).
	/// </summary>
	public int GetCameraLevel{
		get{
			if (m_currentLevel >= 100) {
				return 3;
			} else if (m_currentLevel >= 40) {
				return 2;
			} else if (m_currentLevel >= 20) {
				return 1;
			} else {
				return 0;
			}
		}
	}

	private void UpdateCamera() {
		LeanTween.cancel(Camera.main.gameObject);
		// Far clip is reset to 1000 in case a mode changed it.
		Camera.main.farClipPlane = 1000f;

		// The mode positions the camera first; the size set next overwrites any size it chose, and
		// gameplayFixView may overwrite that again.
		ZSingleton<GameModesController>.Instance.GetCurrentMode.GameScene_UpdateCamera();

		//common fix for most of game mode: (see mode( stick mode and some modes override this function )
		Camera.main.orthographicSize = m_refOrthoSize;

		gameplayFixView ();
	}

	/// <summary>
	/// Returns a platform step for a level: x is the horizontal gap from the previous platform, y
	/// the height and z the prefab index.
	/// </summary>
	public Vector3 GetPlatform(int _getLevel) {
        // Zen, City and Inferno build their own platforms; other modes use the Level mode's tuning
        // table.
        switch( (GameModes)ZSingleton<GameModesController>.Instance.m_currentMode ) {
            case GameModes.Zen:
            case GameModes.City:
            case GameModes.Inferno:
            return ZSingleton<GameModesController>.Instance.GetCurrentMode.Gamescene_GetPlatform (_getLevel);

            default:
                int[] l_levelIds = ((GameMode_Zen)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Zen]).m_controlledRandomDefaultValues;
                Vector3[] levelTuning = ((GameMode_Level)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Level]).m_levelTuning;

                // Levels below 299 index the table directly, so it needs at least 299 entries.
                // Later levels cycle through Zen's id list: with 10 ids, level 299 uses ids[0] and
                // level 310 uses ids[1].
                return (_getLevel >= 299) ? levelTuning[l_levelIds[(_getLevel - 299) % l_levelIds.Length]] : levelTuning [_getLevel];
        }
	}
        
	/// <summary>
	/// Returns the x of the current platform as the sum of the steps before it, e.g. steps 20 and
	/// 25 give 45 at level 2.
	/// </summary>
	private float GetCurrentWidth() {
		float width = 0f;

		int l_currLevel = m_currentLevel;
		// In mode select, Level-type modes preview from level 1 and others from level 0.
		if (m_ModeSelectController.gameObject.activeInHierarchy) {
			l_currLevel = (ModeType.Level == ZSingleton<GameModesController>.Instance.GetCurrentMode.m_ModeType) ? 1 : 0;
		}
		for (int i = 0; i < l_currLevel; i++) {
			width += GetPlatform(i).x;
		}

		return width;
	}

	private GameObject GetCurrentPlatform() {
		float width = GetCurrentWidth ();

        int l_currLevel = m_currentLevel;

		if (m_ModeSelectController.gameObject.activeInHierarchy) {
			l_currLevel = (ModeType.Level == ZSingleton<GameModesController>.Instance.GetCurrentMode.m_ModeType) ? 1 : 0;
        }

        Vector3 posYScale = GetPlatform(l_currLevel);

        // The z component, floored, picks the prefab and x, y set the spawn point.
        GameObject obj = SpawnObject(Mathf.FloorToInt(posYScale.z), new Vector2(width, posYScale.y));
        obj.GetComponent<PlatformObject>().currentNumber = l_currLevel;

        LeanTween.cancel(obj);
        // Height-locked platforms ignore the table height and use their own default height.
        if (obj.GetComponent<PlatformObject>().isHeightLock) {
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.GetComponent<PlatformObject>().defaultHeight, 0f);
        }
        // Moving platforms start with their tweens cancelled and the bottle placed on their spawn
        // area.
        switch (obj.GetComponent<PlatformObject>().isMoving) {
            case MOVESTATES.MOVELEFTRIGHT:
            case MOVESTATES.MOVEUPDOWN:
                m_objectBottle.transform.position = obj.GetComponent<PlatformObject>().spawnArea.transform.position;
                break;
        }

        return obj;
	}

	private void EnablePlatform(GameObject p_obj) {
		LeanTween.cancel(p_obj);
	}

	/// <summary>
	/// Spawns the first 40 platforms in a row; here each x already includes that platform's own
	/// step.
	/// </summary>
	private void SpawnDebugPlatforms() {
		float width = 0f;

		for (int i = 0; i < 40; i++) {
            Vector3 posYScale = GetPlatform(i);
            width += posYScale.x;

            GameObject obj = SpawnObject(Mathf.FloorToInt(posYScale.z), new Vector2(width, posYScale.y));
            obj.GetComponent<PlatformObject>().currentNumber = m_currentLevel;
            LeanTween.cancel(obj);
			if (obj.GetComponent<PlatformObject>().isHeightLock) {
				obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.GetComponent<PlatformObject>().defaultHeight, 0f);
			}
		}
	}

	/// <summary>
	/// Moves the platform chain forward. The first call only creates the current platform; later
	/// calls hide the previous one and shift current and target down. Then a new target is spawned
	/// one step ahead. Call it after raising m_currentLevel.
	/// </summary>
	public void RefreshPlatforms() {

		float width = GetCurrentWidth();

        bool l_hasCurrent = m_currentPlatform != null;
		
		// has to check if m_CurrentPlatform is null else a new current platform will be created
		// if current platform has not been implemented, create first
		if (!l_hasCurrent) {
			// No current platform yet, after a setup or mode change, so one is spawned at the
			// current level.
			m_currentPlatform = GetCurrentPlatform();
		} else {
			
			if (m_prevPlatform != null) {
				m_prevPlatform.gameObject.SetActive(false);
            }

			// The old target becomes the platform the bottle stands on, and its movement tween is
			// stopped.
			m_prevPlatform = m_currentPlatform;
			m_currentPlatform = m_targetPlatform;
			LeanTween.cancel(m_currentPlatform);
		}

		int l_currLevel = m_currentLevel;
        int l_targetLevel = m_currentLevel + 1;
		if (m_ModeSelectController.gameObject.activeInHierarchy) {
			l_currLevel = (ModeType.Level == ZSingleton<GameModesController>.Instance.GetCurrentMode.m_ModeType) ? 1 : 0;
            l_targetLevel = l_currLevel + 1;
        }

        Vector3 posYScale = GetPlatform(l_targetLevel);

        // Target x is current x plus the current step: with steps 20, 25, 30, 35 at level 3, 75 +
        // 35 = 110.
        float trueWidth = width + GetPlatform(l_currLevel).x;
        GameObject obj = SpawnObject (Mathf.FloorToInt (posYScale.z), new Vector2 (trueWidth, posYScale.y));
		obj.GetComponent<PlatformObject>().currentNumber = l_targetLevel;

		// Inferno targets always slide left and right; every other mode's targets stay still.
		if (m_currentMode == (int)GameModes.Inferno) {
			obj.GetComponent<PlatformObject>().isMoving = MOVESTATES.MOVELEFTRIGHT;
		} else {
			obj.GetComponent<PlatformObject>().isMoving = MOVESTATES.STATIC;
		}

		LeanTween.cancel(obj);

		switch (obj.GetComponent<PlatformObject>().isMoving) {
		case MOVESTATES.MOVELEFTRIGHT:
			LeanTween.cancel(obj);
			// Moving targets swing 8 units to one side and back, taking 2 to 5 seconds per leg.
			LeanTween.moveLocalX(obj, obj.transform.localPosition.x - 8f, Random.Range(2f, 5f)).setLoopPingPong();
			break;
		case MOVESTATES.MOVEUPDOWN:
			LeanTween.cancel(obj);
			LeanTween.moveLocalY(obj, obj.transform.localPosition.y - 8f, Random.Range(2f, 5f)).setLoopPingPong();
			break;
		}

		if (obj.GetComponent<PlatformObject>().isHeightLock) {
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.GetComponent<PlatformObject>().defaultHeight, 0f);
		}

		m_targetPlatform = obj;

        // The armed bonus coin goes onto the new target; it is not placed during mode select.
        if (m_willShowBonusCoin && !m_ModeSelectController.gameObject.activeInHierarchy){
			m_willShowBonusCoin = false;
			m_currentlyHasBonusCoin = true;
			m_bonusCoinTimer = 0f;
			m_objectCoin.gameObject.SetActive(true);
			m_objectCoin.transform.position = m_targetPlatform.GetComponent<PlatformObject>().spawnArea.transform.position;
		}

		updScore = m_currentScore;
	}

    /// <summary>
    /// Rebuilds the current and target platforms from scratch at m_currentLevel with the same
    /// layout rules as RefreshPlatforms, and returns the current one.
    /// </summary>
    private GameObject ResetPlatforms() {
        float maxWidth = 0f;

        for (int i = 0; i < m_currentLevel; i++) {
            maxWidth += GetPlatform(i).x;
        }

		ZSingleton<ZObjectMgr>.Instance.ResetAll();

        Vector3 posYScale = GetPlatform(m_currentLevel);
        GameObject obj = SpawnObject( Mathf.FloorToInt(posYScale.z), new Vector2(maxWidth, posYScale.y));
        obj.GetComponent<PlatformObject>().currentNumber = m_currentLevel;
        if (obj.GetComponent<PlatformObject>().isHeightLock) {
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.GetComponent<PlatformObject>().defaultHeight, 0f);
        }

        posYScale = GetPlatform(m_currentLevel + 1);
        // The target sits one step ahead, at the current x plus the current platform's step.
        GameObject targetObj = SpawnObject(Mathf.FloorToInt(posYScale.z), new Vector3(maxWidth + GetPlatform(m_currentLevel).x, posYScale.y, 0f));
        targetObj.GetComponent<PlatformObject>().currentNumber = m_currentLevel + 1;

        if (targetObj.GetComponent<PlatformObject>().isHeightLock) {
            targetObj.transform.localPosition = new Vector3(targetObj.transform.localPosition.x, targetObj.GetComponent<PlatformObject>().defaultHeight, 0f);
        }

        m_targetPlatform = targetObj;

        if( obj.GetComponent<PlatformObject>().isMoving == MOVESTATES.STATIC && 
			obj.GetComponent<PlatformObject>().isHeightLock && 
			m_currentMode == (int)GameModes.Lava
		){
            // In Lava a static, height-locked current platform carries the bottle as a child and
            // rises to 10 units below the target over 5 seconds.
            m_objectBottle.transform.parent = obj.transform;
            WaterBottle.Instance.RigidBody2D.isKinematic = false;
            LeanTween.cancel(obj);
            LeanTween.moveLocalY(obj.gameObject, targetObj.transform.localPosition.y - 10f, 5f);
        }

        // Moving current platforms are stopped with the bottle on them; moving targets start their
        // swing.
        if( obj.GetComponent<PlatformObject>().isMoving == MOVESTATES.MOVELEFTRIGHT ){
        	LeanTween.cancel(obj);
			m_objectBottle.transform.position = obj.GetComponent<PlatformObject>().spawnArea.transform.position;
        }

		if( targetObj.GetComponent<PlatformObject>().isMoving == MOVESTATES.MOVELEFTRIGHT ){
			LeanTween.cancel(targetObj);
        	LeanTween.moveLocalX(targetObj, targetObj.transform.localPosition.x - 8f, Random.Range(2f, 5f)).setLoopPingPong();
		}

		if( obj.GetComponent<PlatformObject>().isMoving == MOVESTATES.MOVEUPDOWN ){
			LeanTween.cancel(obj);
			m_objectBottle.transform.position = obj.GetComponent<PlatformObject>().spawnArea.transform.position;
		}

		if( targetObj.GetComponent<PlatformObject>().isMoving == MOVESTATES.MOVEUPDOWN ){
			LeanTween.cancel(targetObj);
			LeanTween.moveLocalY(targetObj, targetObj.transform.localPosition.y - 8f, Random.Range(2f, 5f)).setLoopPingPong();
		}

        return obj;
    }

	// For platforms, in case you want to rotate it
	private void Rotate180() {
		// These four methods chain forever: rotate to 180°, wait 1 second, rotate to 360°, wait 1
		// second, repeat until the target's tweens are cancelled.
		LeanTween.cancel(m_targetPlatform);
		LeanTween.rotateLocal(m_targetPlatform.gameObject, new Vector3(0f, 0f, 180f), 1f).setOnComplete(Pause1);
	}

	private void Pause1() {
		LeanTween.cancel(m_targetPlatform);
		LeanTween.delayedCall(1f, Rotate360);
	}

	private void Rotate360() {
		LeanTween.cancel(m_targetPlatform);
		LeanTween.rotateLocal(m_targetPlatform.gameObject, new Vector3(0f, 0f, 360f), 1f).setOnComplete(Pause2);
	}

	private void Pause2() {
		LeanTween.cancel(m_targetPlatform);
		LeanTween.delayedCall(1f, Rotate180);
	}

    public GameObject SpawnObject (int index, Vector3 position) {
        GameObject _prefabObj = m_listPlatformPrefabObjects[index];
        // The pool spawns by prefab name, so each prefab needs a unique name and must be
        // registered first, as Start does for the whole list.
        return ZSingleton<ZObjectMgr>.Instance.SpawnRegisteredObject(_prefabObj.name , position);
    }

	/// <summary>
	/// Resets the header to "Level" and makes the score equal the level; Challenge and Lava display
	/// the saved best instead.
	/// </summary>
	private void ResetScore() {
		m_textLevel.text = "Level";
		m_textLevelShadow.text = "Level";

		string l_saveName = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_saveName;
		m_currentScore = m_currentLevel;

		if (m_currentMode == (int)GameModes.Challenge) {
			setScoreText = PlayerPrefs.GetInt(l_saveName).ToString();
		} else if (m_currentMode == (int)GameModes.Lava) {
			m_textScore.text = string.Empty + PlayerPrefs.GetInt(l_saveName);
			m_textScoreShadow.text = string.Empty + PlayerPrefs.GetInt(l_saveName);

		} else {
			m_textScore.text = string.Empty + m_currentScore;
			m_textScoreShadow.text = string.Empty + m_currentScore;
		}
	}

	public void BadgeLeaderboard() {

		int total = 0;

		for (int i = 0; i < m_currentBadgeIndex; i++) {
			total += m_FlippyBadgesWindow.getBadgePoint(i);
		}
        // Posts the total trophy count to the total-trophies leaderboard.
        ZSingleton<ZPlatformCenterMgr>.Instance.PostScore(getTotalTrophies, "LEADERBOARD_ID_TOTAL_TROPHIES");
	}

    [Space]
    [SerializeField]
    private PopupScript m_PopupObject;
    /// <summary>
    /// Activates the shared popup and fills it for the given kind.
    /// </summary>
    public void InitiatePopUp( PopUps _WhichPopUp ){
      m_PopupObject.gameObject.SetActive(true);
      m_PopupObject.InitPopup( _WhichPopUp );
    }

	[SerializeField]
	private BadgeMenuUIScript m_BadgeButtonUI;
	[SerializeField]
	private RectTransform m_ScoreRectTransform;
    
    // For Settings
    public SettingsController m_SettingsObject;
    [SerializeField]
    private IapController m_IapObject;
	public CreditsController m_CreditsObject;
	public RectTransform m_RewardsButtonRect;
    [SerializeField]
    private UpperLeftButtonObj m_UpperLeftButton;
    /// <summary>
    /// Gameplay anchor of the rewards button, captured in InitInterface before ShowHomeUI shifts
    /// it.
    /// </summary>
    private Vector2 m_RewardsBtnPos;

    public UnityEngine.Color getHexColor(string _getColor)
    {
        UnityEngine.Color rgbaColor;

        // Adds the "#" prefix, so "FF0000" parses as opaque red.
        UnityEngine.ColorUtility.TryParseHtmlString("#" + _getColor, out rgbaColor);
        return rgbaColor;
    }

    /// <summary>
    /// Reads the controller's index rather than the cached m_currentMode; ForceChangeMode and
    /// SwitchMode set both.
    /// </summary>
    public int GetMode() {
        return ZSingleton<GameModesController>.Instance.m_currentMode;
    }

	public ModeType getModeType {
		get { return ZSingleton<GameModesController>.Instance.GetCurrentMode.m_ModeType; }
	}

    public UpperLeftButtonObj UpperLeftButton {
        get { return m_UpperLeftButton; }
    }

    [SerializeField]
    private NextTrophyPanel m_NextTrophyPanel;

    [SerializeField]
    private UnityEngine.GameObject[] m_SwappableMenuButtons;

    /// <summary>
    /// Base orthographic size used by UpdateCamera and gameplayFixView.
    /// </summary>
    [HideInInspector] public float m_refOrthoSize;
	[HideInInspector] public float m_refModeWidth;
    [HideInInspector] public bool m_hasNotch;

    private void InitInterface() {
        // For Level Ups
        m_NextTrophyPanel.InitiateNextTrophy ();

        // Settings Object
        m_SettingsObject.gameObject.SetActive(false);

        // Recorded once at start so SetupLevel and ShowHomeUI can restore or offset it.
        m_RewardsBtnPos = m_RewardsButtonRect.anchoredPosition;

        // Fills the unlock lists so the chest sprite shows the right rarity from the start.
        CheckPurchasableBottles();
        RefreshChestSprite();
    }

    public void SettingsMenuVisible( bool _toVisible ) {
        UnityEngine.Debug.Log("ButtonPA");
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown,1.0f);

		m_TrophyBadgeTutorialObj.SetActive(false);

        m_SettingsObject.gameObject.SetActive(_toVisible);
    }

    [HideInInspector] public float m_NotchOffset = 25f;

    // For Mode Select
    public ModeSelectController m_ModeSelectController;

    // For Mode Select
    public void ShowModeSelect() {
        // Opens mode select: cancels pending unlock checks, stops lava, shows the selector with
        // the gameplay camera, remembers the state and enters MODE_SELECT. SetupLevel then sees
        // the open selector and builds a preview.
        StopCoroutine("CheckUnlockItem_Sequence");
		m_NextTrophyPanel.DisappearNotification();
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

		m_objectCamera.GetComponent<CameraLavaMode>().StopLava();
		m_ModeSelectController.gameObject.SetActive (true);
        SetInGameCamera ();
        m_menuObjectsParent.SetActive (false);
		m_objectNoInternet.SetActive(false);
		Camera.main.transform.position = new Vector3(0f, 0f, -38f);

		m_ePrevState = m_eState;
		m_eState = GAME_STATE.MODE_SELECT;

		SetupLevel();
		startInteractionFunction();
	}

    // For Cleanup
    public void SwapBottomMenuButtons(bool _isMenu) {
        // Even positions (0, 2, …) show on the menu and odd positions (1, 3, …) in gameplay; with
        // four buttons, the menu shows 0 and 2.
        for( int i = 0; i < m_SwappableMenuButtons.Length; i++ ){
            bool _setMenu = false;

            if( (i+1) % 2 == 0 ){
                if( !_isMenu ){ _setMenu = true; }
            } else {
                if( _isMenu ){ _setMenu = true; }
            }

            m_SwappableMenuButtons[i].SetActive( _setMenu );
        }
    }

    public void menuButtonCallback (int _getIndex) {
		// Menu buttons are ignored while the bottle is flipping.
		if (WaterBottle.Instance != null) {
			if (WaterBottle.Instance.isFlipped == 1) { return; }
		}

        // 0 goes home from play or opens achievements from the menu, 1 opens credits, 2 opens the
        // IAP window when no unlock runs, and 99 plays a 10000 coin group.
        switch (_getIndex){
            case 0:
                if (m_eState != GAME_STATE.START) {
                    ShowHomeUI ();
                }
                else {
                    ZSingleton<ZPlatformCenterMgr>.Instance.OpenAchievements ();
                }
                break;
            case 1:
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown,1.0f);
                m_CreditsObject.gameObject.SetActive (true);
                break;
            case 2:
                if (!ZSingleton<ZLootBoxUnlock>.Instance.m_isCurrentlyUnlocking && !m_IapObject.gameObject.activeInHierarchy) { m_IapObject.gameObject.SetActive (true); }
                break;
            case 99:
				RewardsCoinAnimation.Instance.SpawnCoinGroup(10000);
                break;
    	}

		m_TrophyBadgeTutorialObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fits the orthographic size to the screen. Modes that fix the camera use the screen aspect,
    /// and the others divide the width, clamped to 500–650, by a height reference. Tower, Endless
    /// and Matrix keep their size.
    /// </summary>
    public void gameplayFixView() {
	    bool l_isCameraFixMode = (m_currentMode ==(int)GameModes.Endless || m_currentMode ==(int)GameModes.BottleCap || m_currentMode ==(int)GameModes.Free || m_currentMode ==(int)GameModes.Tower
		                       || m_currentMode ==(int)GameModes.Marker|| m_currentMode == (int)GameModes.Drone || m_currentMode == (int) GameModes.Table
		                       || m_currentMode == (int) GameModes.Fidget || m_currentMode == (int) GameModes.Stack || m_currentMode == (int)GameModes.Voice
		                       || m_currentMode == (int) GameModes.Shoot || m_currentMode == (int) GameModes.Kick || m_currentMode == (int) GameModes.Trash);

	    // Integer division: a 1920 px high screen gives 640 + 700 = 1340.
	    float ogHeight = Screen.height / 3 + 700f;
	    // On 1080×1920, a fixed mode gets 1080 / 1920 = 0.5625 and another mode gets 650 / 1340 ≈
	    // 0.485.
	    float fixedRatio = l_isCameraFixMode ? (float) Screen.width/(float) Screen.height : Mathf.Clamp(Screen.width, 500f, 650f) / ogHeight;

	    if (m_currentMode != (int)GameModes.Tower && m_currentMode != (int) GameModes.Endless && m_currentMode != (int) GameModes.Matrix) {
		    Camera.main.orthographicSize = m_refModeWidth / fixedRatio / m_refOrthoSize;
	    }
    }

	public void OpenIAPWindow() {
		InitiatePopUp(PopUps.CoinsIAP);
	}

	// Tab UI
	public GameObject[] m_newTutorialPanels;
    public GameObject m_TrophyBadgeTutorialObj;

    /// <summary>
    /// Counts lifetime hits in Tower and Drone and posts each as progress toward 2000.
    /// </summary>
    public void CheckHitAchievement() {
		switch (m_currentMode) {
		case (int)GameModes.Tower:
			PlayerPrefs.SetInt("TowerHits", PlayerPrefs.GetInt("TowerHits") + 1);
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_84", PlayerPrefs.GetInt("TowerHits"), 2000);
			break;
		case (int)GameModes.Drone:
			PlayerPrefs.SetInt("DroneHits", PlayerPrefs.GetInt("DroneHits") + 1);
			ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievemenIncremented("ACHIEVEMENT_ID_85", PlayerPrefs.GetInt("DroneHits"), 2000);
			break;
		}
	}

    /// <summary>
    /// Its badge points are summed in BadgeLeaderboard up to m_currentBadgeIndex.
    /// </summary>
    [SerializeField] private FlippyBadgesWindow m_FlippyBadgesWindow;

    // To get current Badge data for texts and icon
    [HideInInspector] public int m_currentBadgeIndex;

    public void iPhoneXResolutionFix() {
    }


    [Space]
    public RectTransform m_BgTopUi;
    public RectTransform m_BadgesTrophyRect;
    public RectTransform m_TopPanelRect;

    [Header("iPhone X")]
    [SerializeField] private RectTransform[] m_iPhoneXResolutionAffects;

    // Rework on Ingame UI Order
    [Space]
    public GameObject m_MasterFlipSharePanel;

    [SerializeField]
    private GameObject m_BottomButtonsPanel;

    private void setTutorialsVisibleFalse() {
        for (int i = 0; i < m_newTutorialPanels.Length; i++) {
            m_newTutorialPanels[i].SetActive(false);
        }
    }

    public NextTrophyPanel NextTrophyPanel {
        get { return m_NextTrophyPanel; }
    }

    /// <summary>
    /// One trophy count per mode, in mode order; Start fills it from the saved counts.
    /// </summary>
    private List<int> m_TrophiesCount = new List<int>();

    /// <summary>
    /// Sums every mode's trophies; the badge tutorial and leaderboard use it.
    /// </summary>
    public int getTotalTrophies {
        get {
            int _getTotal = 0;

            foreach ( int _getValue in m_TrophiesCount ) { _getTotal += _getValue; }

            return _getTotal;
        }
    }
		
    public PopupScript PopupObject {
        get { return m_PopupObject; }
    }

    public List<int> TrophiesCount {
        get { return m_TrophiesCount; }
        set { m_TrophiesCount = value; }
    }

    public bool IsPointerOverUIObject
    {
        get{
            // Raycasts all event-system raycasters at the mouse position; any hit at all counts as
            // over UI.
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
            return results.Count > 0;
        }
    }

    public BadgeMenuUIScript BadgeButtonUI {
        get { return m_BadgeButtonUI; }
        set { m_BadgeButtonUI = value; }
    }

    public bool trophyBadgeUIVisible {
        set { m_BadgeButtonUI.gameObject.SetActive(value); }
    }

    /// <summary>
    /// Coins per badge: 0 gives 100, 1 gives 200, 2 gives 350, 3 gives 500, and any other index
    /// gives 1000.
    /// </summary>
    public int getBadgeCoinsAmount(int _getIndex) {
        return _getIndex == 0 ? 100 : (
            _getIndex == 1 ? 200 : (
            _getIndex == 2 ? 350 : (
            _getIndex == 3 ? 500 : 1000)));
    }
}

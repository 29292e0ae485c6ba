/*
 * Drives the item-unlock screen in a fixed order. ShowUnlock resets the visuals, stores the item
 * id, fills the price text and drops the gift in. UnlockBirdAnim then shows only the chosen item's
 * child and grows it from zero scale. LeanTween completion and delayed calls chain on to
 * UnlockBirdAnim2 and UnlockBirdAnim3, which reveal the result text, sounds, particles and the
 * play and share buttons. PlayFromUnlock or CloseButton then hide the screen and return to play or
 * to the shop. The rest of the file holds shared enums, serializable structs and leaderboard
 * constants.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ZUnlockManager : ZSingleton<ZUnlockManager> 
{

	public GameObject m_rootUnlock;

	/// <summary>
	/// Parent whose children are the unlockable items, one per item id in child order; it is scaled
	/// from zero to 40 during the reveal.
	/// </summary>
	public GameObject m_rootUnlockObject;

	public GameObject m_objectPanindaButton;
	public GameObject m_objectCloseButton;

	public GameObject m_objectGift;

	public GameObject m_objectCelebrationParticle;

	public GameObject m_objectUnlockPlayButton;

	public GameObject m_objectShareUnlock;
	
	public Sprite m_currentUnlockImage;

	public GameObject m_unlockBackgroundImage;
	
	public AudioClip m_audioSwoosh;
	public AudioClip m_audioWinSpacey;
	public AudioClip m_audioSuccess;
	public AudioClip m_audioButton;

	public Text m_textUnlockText;
	public Text m_textPaninda;
	public Text m_textUnlock;
	public Text m_textItemUnlocked;


	//for shop
	public int m_itemId = 0;

	// Update is called once per frame
	void Update () 
	{
	    // Pressing P opens the unlock screen for item 1 at a price of 1.
	    if (Input.GetKeyDown(KeyCode.P))
		{
			ShowUnlock(1,1);
		}
	}

	public void CloseButton()
	{
		// Hides the item and the whole unlock screen, then reopens the shop; nothing here changes
		// which item is shown or bought.
		this.m_rootUnlockObject.gameObject.SetActive(false);

		this.m_rootUnlock.gameObject.SetActive(false);

		GameScene.instance.ShowShopScreen(true);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	public void UnlockBirdAnim()
	{
		// Relies on m_itemId set by ShowUnlock; while it still holds its initial 0, the first
		// child is the one shown.
		BuyBirdFromScreen(m_itemId); 

		// Restores full opacity so the fade below always starts from a visible gift, even if an
		// earlier fade left it transparent.
		this.m_objectGift.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		
		this.m_rootUnlockObject.gameObject.SetActive(true);
		LeanTween.alpha(m_objectGift, 0, 0.75f);
		// ShowUnlock shrank the root to zero, so this grows the item from nothing to scale 40 over
		// 1.5 s; UnlockBirdAnim2 runs only once that finishes.
		LeanTween.scale(this.m_rootUnlockObject,new Vector3(40,40,40),1.5f).setOnComplete(UnlockBirdAnim2).setEase(LeanTweenType.easeOutExpo);
		this.m_textPaninda.text = string.Empty;
		
		// Hiding the button stops a second press from restarting the sequence while it runs.
		this.m_objectPanindaButton.SetActive(false);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}
	
	private void UnlockBirdAnim2()
	{
		this.m_textPaninda.text = "UNLOCKED!";
		// Pulses the text to 0.7 scale and back once: two ping-pong loops of 0.2 s each.
		LeanTween.scale(this.m_textPaninda.gameObject, new Vector3(0.7f, 0.7f, 0.7f), 0.2f).setEase(LeanTweenType.easeInOutCubic).setLoopCount(2).setLoopPingPong();
		
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		// The play and share buttons appear 3 s after the reveal, while the sounds below start at
		// once rather than after this delay.
		LeanTween.delayedCall(3f,UnlockBirdAnim3);
		//Play Sound of unlocked
		
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioSuccess);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioWinSpacey);

		// Turning the particle object off before on makes it re-enable even when it is already
		// active, so its effect starts again.
		this.m_objectCelebrationParticle.gameObject.SetActive(false);
		this.m_objectCelebrationParticle.gameObject.SetActive(true);
	}
	
	private void UnlockBirdAnim3()
	{
		this.m_objectUnlockPlayButton.SetActive(true);
		// Same one-time pulse as the text, to 0.18 scale and back in two 0.2 s loops.
		LeanTween.scale(this.m_objectUnlockPlayButton, new Vector3(0.18f, 0.18f, 0.18f), 0.2f).setEase(LeanTweenType.easeInOutCubic).setLoopCount(2).setLoopPingPong();


		this.m_objectShareUnlock.SetActive(true);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	/// <summary>
	/// Leaves the unlock screen for gameplay: hides the screen and particles, shows the score and
	/// main UI, fades the background and hands the game back in the IDLE state.
	/// </summary>
	public void PlayFromUnlock()
	{

		this.m_rootUnlockObject.gameObject.SetActive(false);
		

		this.m_rootUnlock.SetActive(false);
		this.m_objectCelebrationParticle.gameObject.SetActive(false);
		GameScene.instance.m_rootUIScore.gameObject.SetActive(true);
		GameScene.instance.m_rootMain.gameObject.SetActive(true);
		LeanTween.alpha(this.m_unlockBackgroundImage, 0, 0.2f);

		//play sound of button
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		GameScene.instance.m_eState = GAME_STATE.IDLE;
	}

	/// <summary>
	/// Opens the screen for one item. p_itemId must be a valid child index of m_rootUnlockObject
	/// for the later reveal, and p_price only feeds the label, e.g. 150 gives "150 FLIPS".
	/// </summary>
	public void ShowUnlock(int p_itemId,int p_price)
	{
		this.m_textPaninda.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-117);
		this.m_objectGift.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		// Zero scale keeps the item hidden until UnlockBirdAnim grows it.
		this.m_rootUnlockObject.transform.localScale = Vector3.zero;
		this.m_objectShareUnlock.SetActive(false);

		// The gift starts 80 units up and bounces down 60 to rest at y = 20 over 0.5 s.
		this.m_objectGift.transform.localPosition = new Vector3(0,80,0);

		this.m_rootUnlock.SetActive(true);
		LeanTween.moveLocal(this.m_objectGift,m_objectGift.transform.localPosition - new Vector3(0,60,0),0.5f).setEase(LeanTweenType.easeOutBounce);

		//Set texts
		this.m_textUnlockText.text = string.Empty + p_price + " FLIPS";
		this.m_objectUnlockPlayButton.SetActive(false);
		this.m_textPaninda.text = "UNLOCK NOW!";
		this.m_textItemUnlocked.text = string.Empty;


		this.m_objectPanindaButton.SetActive(true);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

		// Stored for UnlockBirdAnim, which passes it to BuyBirdFromScreen.
		this.m_itemId = p_itemId;

	    ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioSwoosh);
	}


	/// <summary>
	/// Deactivates every child, then activates only the one at p_itemId, so exactly one item is
	/// visible; p_itemId must lie within 0 to childCount - 1.
	/// </summary>
	public void BuyBirdFromScreen(int p_itemId)
	{
		for (int i = 0; i < m_rootUnlockObject.transform.childCount; i++)
		{
			this.m_rootUnlockObject.transform.GetChild(i).gameObject.SetActive(false);
		}

		this.m_rootUnlockObject.transform.GetChild(p_itemId).gameObject.SetActive(true);

	}

}

/// <summary>
/// Sound clip indices; Length = 17 equals the number of clips listed, so it can size or bound a
/// loop over them.
/// </summary>
public enum AudioClips
{
    buttonDown = 0,
    WinSpacey = 1,
    plunkBlip = 2,
    spaceSwoosh = 3,
    rocketBoom = 4,
    rocketShoot = 5,
    fastSwoosh = 6,
    tableFail = 7,
    tableHit = 8,
    masterFlipTune = 9,
    gunReload = 10,
    throwBottle = 11,
    bottleDead = 12,
    BottleHit = 13,
    fastJump = 14,
    stackJump = 15,
    throwyAngle = 16,
    Length = 17,
}

[Serializable]
enum CONTROL_TYPE
{
    HOLD,
    FLIP,
    NO_INPUT,
}

/// <summary>
/// Camera levels; the value indexes GameMode_Level.m_cameraSizes and m_cameraHeights, like
/// GameScene.GetCameraLevel (0 to 3). Tall is the last and closest (the smallest size).
/// </summary>
public enum CameraSize
{
    Tall = 3,
}

public enum CityPrefabs
{
    BIRD = 16,
    CAR = 17,
    CAT = 18,
    CLOWN = 19,
    HOTDOG = 20,
    LAMPOST = 21,
    TABLE = 22,
    PHONE_BOOTH = 23,
    SCAFFOLDING = 24,
    TRUCK = 25,
    WOMAN = 26,
    STOP_LIGHT = 27,
    DOG = 28,
    BUS = 29,
    BENCH = 30,
    TREE = 31,
    HYDRANT = 32,
    BALLOON = 33,
}

public enum FLYANIMTYPE
{
    FLYFROMLEFT,
    FLYFROMRIGHT,
    FLYFROMTOP,
    FLYFROMBOTTOM,
}

public enum GAME_STATE
{
    START,
    IDLE,
    SHOP,
    UNLOCK,
    AIMING,
    SHOOT,
    RESULTS,
    MODE_SELECT,
}

public enum GameModes
{
    Level,
    Endless,
    Impossible,
    Zen,
    Space,
    BottleCap,
    Free,
    CapLevel,
    Tower,
    Challenge,
    City,
    Marker,
    Drone,
    Table,
    Lava,
    Fidget,
    Inferno,
    Stack,
    Voice,
    Shoot,
    Trash,
    Target,
    Kick,
    ThreeDimension,
    Matrix,
}

public enum MNDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED,
}

public enum MOVESTATES
{
    STATIC,
    MOVELEFTRIGHT,
    MOVEUPDOWN,
    SPINNING,
}

public enum ModeType
{
    Level,
    HighScore,
}

public enum PopUps
{
    Badges = 0,
    CoinsIAP = 1,
    UnlockBottleNotEnoughCoins = 2,
    NoAdsAvailable = 3,
    ShowChangeLog = 4,
}

public enum REWARD_TYPES
{
    SHOP,
    SHARE,
    RATEUS,
    MOREGAMES,
    WATCHVIDEO,
    LIKEUS,
    FOLLOWUS,
    FOLLOW_TWITCH,
    SUBSCRIBE,
    LEADERBOARD,
    CHANGEMODE,
    INAPP,
    DOWNLOADGAMEBOTTLE,
    LIKEFLIPPYPAGE,
    CHECK_OTHER_MODES,
    GO_TO_MODESELECT,
    SHOW_DAILY_REWARDS,
}

/// <summary>
/// Indices the shop's buttons pass to ShopScene.ButtonCallback.
/// </summary>
public enum ShopButtonsOption
{
    GotMoney,
    SpecialBottle,
    Choose,
}

public enum StackMode_BlockSpeed
{
    Normal,
    Fast,
    Slow,
}

public enum TARGET_STATE
{
    IDLE,
    AIM,
    SHOOT,
}

public enum UpperLeftButtonSpr
{
    Settings,
    Return,
    Home,
}

public enum WindDirection
{
    LEFT,
    RIGHT,
}

public enum bottleRarity
{
    common,
    rare,
    special,
}

/// <summary>
/// One level of the three-dimension mode: where its platform sits and which object kind it uses.
/// </summary>
[Serializable]
public struct threeDimensionMode_Level
{
    public Vector2 m_platformPos;
    public threeDimensionMode_Objects m_object;
}

/// <summary>
/// Pairs an object's GameObject with a Y offset for its position.
/// </summary>
[Serializable]
public struct threeDimensionMode_Object
{
    public GameObject m_gameObject;
    public float m_yAdditivePos;
}

public enum threeDimensionMode_Objects
{
    Ladder,
    Box,
    Tree,
    RectGrass,
    Cart,
}

public enum ANIM_TYPE
{
	SHAKE_ONCE = 0,
	LOOP_ALPHA_INOUT,
	NONE,
}

/// <summary>
/// Leaderboard IDs for the classic, quick and endless high-score boards.
/// </summary>
public static class Constants
{
    public const string leaderboard_highscore_leaderboard_classic = "YOUR_CLASSIC_LEADERBOARD_ID";

	public const string leaderboard_highscore_leaderboard_quick= "YOUR_QUICK_LEADERBOARD_ID";
	
	public const string leaderboard_highscore_leaderboard_endless= "YOUR_ENDLESS_LEADERBOARD_ID";
}

/*
 * Plays the loot-box unlock cutscene and hands control back to the shop or to gameplay.
 * StartLootBox resets every scene object, parses the item id and starts a chain of LeanTween
 * animations; each step's setOnComplete callback calls the next step: Seq2, Seq2_0, Seq2_1, Seq3,
 * Seq5, Seq5_2 and Seq5_1. Seq5_1 shows the unlock button and banner, and the chain waits there
 * until LootUnlock_Seq6 continues it. Seq6 goes through Seq6_0 and Seq6_1, then UnlockBottle,
 * MidAir, DownwardBottle, ScreenShake and Seq7_1, and finally ShowShop. Rarity, numeric id and
 * full id are set once in StartLootBox and read by the later steps to pick sounds, effects, groups
 * and labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class ZLootBoxUnlock : ZSingleton<ZLootBoxUnlock>
{
    public GameObject m_RaycastBlockerObj;

    [Space]
    public GameObject m_objToUnlockTrail;
    public GameObject m_objRareBanner;

    public GameObject m_objUnlockScene;
    public GameObject m_objExplosion;
    public GameObject m_objExplosion2;
    public GameObject m_particleExplosion;
    public GameObject m_particleCharge;
    public GameObject m_mainUI;
    public GameObject m_scoreUI;
    public GameObject m_rootUnlockObject;

    public GameObject m_objRareGrp;
    public GameObject m_objCommonGrp;
    public GameObject m_particleImpact;
    public GameObject m_lootBoxJoint;

    public Color m_colorCommonItem;
    public Color m_colorRareItem;

    public GameObject m_objShineOverlay;
    public GameObject m_objUnlockTopBox;
    public GameObject m_objUnlockBottomBox;
    public GameObject m_objYellowBar;
    public GameObject m_txtLootBoxSlide;

    public GameObject m_objLootBox;
    public GameObject m_objToUnlock;
    public GameObject m_objUnlockParent;
    public GameObject m_objRareTag1;
    public GameObject m_objRareTag2;
    public GameObject m_objRareTxt;
    public Text m_txtUnlockPrice;

    public bool m_isColorFlicking;

    public GameObject m_objPriceGrp;
    public GameObject m_objButtonToUnlock;
    public GameObject m_objShopButton;
    public GameObject m_whiteFlash;

    public List<Sprite> m_sprLights = new List<Sprite>();

    public AudioClip m_audioButton;
    public AudioClip m_audioSlide;
    public AudioClip m_audioDrop;
    public AudioClip m_audioBottleDrop;
    public AudioClip m_audioIterate;
    public AudioClip m_audioSuccess;
    public AudioClip m_audioCelebrate;
    public AudioClip m_audioShake;
    public AudioClip m_audioOpenLock;
    public AudioClip m_audioShine;

    public AudioClip m_audioOpenChest;
    public AudioClip m_audioLights;

    public AudioClip m_audioRare;
    public AudioClip m_audioRareOpenChest;
    public AudioClip m_audioRareDrop;

    public int m_itemId;
    public string m_itemRarity;
    public string m_bottleItemID;

    public GameObject m_objParticleYellow;
    public GameObject m_objParticleDust;
    public GameObject m_objParticleRare;
    public GameObject m_objParticle;

    public List<string> m_listOfCommonBottleNames = new List<string>();
    public List<string> m_listOfRareBottleNames = new List<string>();
    public GameObject m_objShopBanner;
    public Text m_textUnlock;
    public Text m_textUnlockText;
    public GameObject m_textRarity;


    public float m_lightsSpeed;
    public bool m_isRareItem;
    public bool m_isCurrentlyUnlocking;
    /// <summary>
    /// Local Y of the shop banner before the sequence moves it. Seq5_1 tweens the banner back to
    /// this value.
    /// </summary>
    float m_normalBannerYPos;

    /// <summary>
    /// Makes the banner Y get captured only on the first StartLootBox call. Every later call parks
    /// the banner at y 450, so a second capture would store 450 instead of the resting position.
    /// </summary>
    bool m_isInit;
    /// <summary>
    /// Set to 0.1 in Seq6_0. IncrementinShakeSpeed lowers it but never lets it fall below 0.1.
    /// </summary>
    float m_shakeSpeed;
    bool m_isLightsFlickering = true;

    /// <summary>
    /// Six-step rarity pattern read by IsItemRare. The saved purchase count modulo 6 picks the
    /// entry, so counts 1 and 5 (and 7, 11, …) give true.
    /// </summary>
    List<bool> m_listOfRareOccurences = new List<bool> {
        false, true, false, false, false, true
    };

    public void CloseWhiteClash()
    {
        m_whiteFlash.gameObject.SetActive(false);
    }

    public void StartLootBox(string p_itemId, int p_price)
    {
        if (!m_isInit)
        {
            m_normalBannerYPos = m_objShopBanner.transform.localPosition.y;
            m_isInit = true;
        }

        m_RaycastBlockerObj.SetActive(true);
        m_objUnlockScene.gameObject.SetActive(true);

        m_isCurrentlyUnlocking = true;

        m_objRareBanner.gameObject.SetActive(false);

        m_objToUnlockTrail.gameObject.SetActive(true);

        m_particleExplosion.gameObject.SetActive(false);

        m_mainUI.gameObject.SetActive(false);
        m_scoreUI.gameObject.SetActive(false);

        // Picks the rare or plain box art from GameScene's own rarity check, not from the p_itemId
        // passed in here.
        UpdateLootBoxByRarity();

        m_objParticleDust.gameObject.SetActive(false);
        m_isColorFlicking = false;
        m_lightsSpeed = 0.3f;
        m_isLightsFlickering = true;
        m_objRareTxt.gameObject.SetActive(false);

        m_rootUnlockObject.gameObject.SetActive(true);
        m_rootUnlockObject.transform.localScale = new Vector3(1, 1, 1);
        m_objYellowBar.transform.localScale = new Vector3(1, 0, 1);
        // Shine overlay and slide text both start left at x -309. Seq2 sweeps the shine to 306 and
        // back, and Seq3 sends the text off to 309.
        m_objShineOverlay.transform.localPosition = new Vector3(-309, 0, 0);
        m_lootBoxJoint.transform.localEulerAngles = Vector3.zero;

        m_txtLootBoxSlide.transform.localPosition = new Vector3(-309, 0, 0);
        m_txtLootBoxSlide.transform.localScale = Vector3.zero;
        m_objToUnlock.transform.localEulerAngles = Vector3.zero;
        m_objToUnlock.GetComponent<ZRotator>().enabled = false;
        // Idle spin for the loot box. Seq6 and Seq6_1 set it to zero before the box is turned to
        // face the camera.
        m_objLootBox.GetComponent<ZRotator>().speed = new Vector3(0, 80, 0);
        m_objToUnlock.transform.localScale = new Vector3(2, 2, 2);
        m_objLootBox.transform.localPosition = new Vector3(0, 24, -16);

        m_objParticleRare.gameObject.SetActive(false);

        m_txtUnlockPrice.text = "" + p_price;

        m_txtLootBoxSlide.gameObject.SetActive(false);

        m_objYellowBar.gameObject.SetActive(true);
        // Item and box stay hidden until Seq5_2 drops the box in and Seq6_1 reveals the item.
        m_objToUnlock.SetActive(false);
        m_objLootBox.SetActive(false);

        // The game stays in the UNLOCK state until CloseUnlock sets START or PlayFromUnlock sets
        // IDLE.
        GameScene.instance.m_eState = GAME_STATE.UNLOCK;

        m_objButtonToUnlock.gameObject.SetActive(false);
        m_objShopButton.gameObject.SetActive(false);
        m_objShopBanner.gameObject.SetActive(false);
        // Banner and button are parked off their resting spots. Seq5_1 tweens them in, the button
        // from y -230 to -165.
        m_objShopBanner.transform.localPosition = new Vector3(0, 450, 0);
        m_objButtonToUnlock.transform.localPosition = new Vector3(0, -230, 0);

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioSlide);

        m_bottleItemID = p_itemId;

        // The id must have the form rarity, underscore, number. For example, "rare_3" gives rarity
        // "rare" and id 3. Without an underscore, s_split[1] throws; a non-numeric tail makes
        // int.Parse throw.
        string[] s_split = p_itemId.Split(new string[] { "_" }, System.StringSplitOptions.None);
        m_itemId = int.Parse(s_split[1]);
        m_itemRarity = s_split[0];

        // A rarity other than "common" or "rare" leaves the second explosion in whatever state it
        // was left.
        if (m_itemRarity == "common")
        {
            m_objExplosion2.gameObject.SetActive(false);
        }
        else if (m_itemRarity == "rare")
        {
            m_objExplosion2.gameObject.SetActive(true);
        }

        // Cancels tweens left on the bar so they don't fight the new scale tween.
        LeanTween.cancel(m_objYellowBar);
        LeanTween.scale(m_objYellowBar.gameObject, new Vector3(0.25f, 0.18f, 21f), 0.5f).setEase(LeanTweenType.easeInOutExpo);

        m_txtLootBoxSlide.gameObject.SetActive(true);
        LeanTween.cancel(m_txtLootBoxSlide);
        LeanTween.scale(m_txtLootBoxSlide, new Vector3(0.3f, 0.3f, 0.3f), 0.5f).setEase(LeanTweenType.easeOutSine);

        // Of the three parallel 0.5 s tweens, only this one carries the callback that advances the
        // sequence to Seq2.
        LeanTween.moveLocalX(m_txtLootBoxSlide, 0, 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(LootUnlock_Seq2);
    }


    /// <summary>
    /// Launches the revealed item. In 0.3 s the item rises 50 local units, and the camera moves to
    /// the item's world Y plus 50 while its rotation is reset. Over 1 s the item spins around the
    /// negative X axis, four turns for "rare" and one otherwise, and grows from scale 2 to 3 over
    /// 0.7 s. MidAir runs after 0.3 s while the spin and growth continue.
    /// </summary>
    void UnlockBottle(string p_itemRarirty)
    {
        GameObject s_camObj = Camera.main.gameObject;
        LeanTween.cancel(m_objToUnlock.gameObject);
        // This cancel also ends the endless ping-pong camera wobble that Seq6_0 started.
        LeanTween.cancel(s_camObj);

        LeanTween.moveLocalX(m_objToUnlock, 0, 0.7f);
        LeanTween.rotateLocal(s_camObj, new Vector3(0, 0, 0), 0.3f);
        LeanTween.moveLocalY(s_camObj, m_objToUnlock.transform.position.y + 50, 0.3f);
        LeanTween.moveLocalY(m_objToUnlock, m_objToUnlock.transform.localPosition.y + 50, 0.3f).setOnComplete(MidAir);

        float s_spinAngle = p_itemRarirty == "rare" ? 360 * 4 : 360;
        LeanTween.rotateAroundLocal(m_objToUnlock, new Vector3(-1, 0, 0), s_spinAngle, 1.0f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scale(m_objToUnlock, new Vector3(3, 3, 3), 0.7f).setEase(LeanTweenType.easeInOutQuad);
    }

    /// <summary>
    /// Hides the box and lowers the camera to the item's Y minus 5. The item's tween to its current
    /// local Y moves nothing; it only holds the item for 0.5 s before DownwardBottle.
    /// </summary>
    void MidAir()
    {
        m_objLootBox.gameObject.SetActive(false);
        GameObject s_camObj = Camera.main.gameObject;

        LeanTween.moveY(s_camObj, m_objToUnlock.transform.position.y - 5, 0.5f);
        LeanTween.moveLocalY(m_objToUnlock, m_objToUnlock.transform.localPosition.y, 0.5f).setOnComplete(DownwardBottle);
    }

    /// <summary>
    /// Fast 0.15 s drop: the camera goes to local Y 388 and the item to local X and Y 0, keeping
    /// its Z.
    /// </summary>
    void DownwardBottle()
    {
        GameObject s_camObj = Camera.main.gameObject;
        LeanTween.moveLocalY(s_camObj, 388, 0.15f);
        LeanTween.moveLocal(m_objToUnlock, new Vector3(0, 0, m_objToUnlock.transform.localPosition.z), 0.15f).setOnComplete(ScreenShake);
    }

    /// <summary>
    /// Landing feedback for the loot box drop in Seq5_2. It restarts the dust particles and shakes
    /// the camera.
    /// </summary>
    void ScreenShakeImpact()
    {
        m_objParticleDust.gameObject.SetActive(true);
        m_objParticleDust.GetComponent<ParticleSystem>().Stop();
        m_objParticleDust.GetComponent<ParticleSystem>().Play();
        ZCameraMgr.instance.DoShake();
    }

    /// <summary>
    /// Landing feedback for the item. Impact and dust particles restart from the beginning (Stop,
    /// then Play), and the explosion shows only for "rare" and is hidden for any other rarity. The
    /// item then settles to local Y 0 over 0.25 s, which leads to Seq7_1.
    /// </summary>
    void ScreenShake()
    {
        m_particleImpact.gameObject.SetActive(true);
        m_particleImpact.GetComponent<ParticleSystem>().Stop();
        m_particleImpact.GetComponent<ParticleSystem>().Play();

        m_objParticleDust.gameObject.SetActive(true);
        m_objParticleDust.GetComponent<ParticleSystem>().Stop();
        m_objParticleDust.GetComponent<ParticleSystem>().Play();

        if (m_itemRarity == "rare")
        {
            m_objExplosion.gameObject.SetActive(true);
            m_objExplosion.GetComponent<ParticleSystem>().Stop();
            m_objExplosion.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            m_objExplosion.gameObject.SetActive(false);
        }

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioDrop);
        LeanTween.moveLocalY(m_objToUnlock, 0, 0.25f).setOnComplete(LootUnlock_Seq7_1);
        ZCameraMgr.instance.DoShake();
    }

    /// <summary>
    /// Switches both box halves between two variants. Child 0 shows when the next item is rare and
    /// child 1 otherwise, so each half needs at least two children.
    /// </summary>
    public void UpdateLootBoxByRarity()
    {
        GameScene.instance.CheckPurchasableBottles();
        bool s_isItemToUnlockRare = GameScene.instance.IsItemToUnlockRare();

        m_objUnlockTopBox.transform.GetChild(0).gameObject.SetActive(s_isItemToUnlockRare);
        m_objUnlockTopBox.transform.GetChild(1).gameObject.SetActive(!s_isItemToUnlockRare);

        m_objUnlockBottomBox.transform.GetChild(0).gameObject.SetActive(s_isItemToUnlockRare);
        m_objUnlockBottomBox.transform.GetChild(1).gameObject.SetActive(!s_isItemToUnlockRare);
    }

    /// <summary>
    /// With no saved purchase count, GetInt returns 0, which picks index 0 (false). For example, a
    /// count of 8 gives 8 % 6 = 2, also false.
    /// </summary>
    bool IsItemRare
    {
        get
        {
            int s_purchaseCount = PlayerPrefs.GetInt("currentPurchaseCount");
            int s_raremod = s_purchaseCount % m_listOfRareOccurences.Count;
            return m_listOfRareOccurences[s_raremod];
        }
    }

    #region Trigger_Sequence
    /// <summary>
    /// Shine sweep to the right with a sound. Seq2_0 sweeps it back the same way.
    /// </summary>
    public void LootUnlock_Seq2()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioShine);
        LeanTween.moveLocalX(m_objShineOverlay, 306, 0.5f).setEase(LeanTweenType.easeOutElastic).setEase(LeanTweenType.easeOutSine).setOnComplete(LootUnlock_Seq2_0);
    }

    public void LootUnlock_Seq2_0()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioShine);
        LeanTween.moveLocalX(m_objShineOverlay, -309, 0.5f).setEase(LeanTweenType.easeOutElastic).setEase(LeanTweenType.easeOutSine).setOnComplete(LootUnlock_Seq2_1);
    }

    /// <summary>
    /// The slide text already reached x 0 in StartLootBox, so this tween moves nothing and only
    /// adds a 0.5 s pause before Seq3.
    /// </summary>
    public void LootUnlock_Seq2_1()
    {
        LeanTween.moveLocalX(m_txtLootBoxSlide, 0, 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(LootUnlock_Seq3);
    }

    /// <summary>
    /// Exit of the banner intro. The text shrinks and slides off to x 309 while the yellow bar
    /// collapses to zero height. The bar's tween is the one that calls Seq5.
    /// </summary>
    public void LootUnlock_Seq3()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioSlide);

        LeanTween.cancel(m_objYellowBar);
        LootUnlock_Seq4();
        LeanTween.scale(m_txtLootBoxSlide, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveLocalX(m_txtLootBoxSlide, 309, 0.5f).setEase(LeanTweenType.easeOutSine);

        LeanTween.scale(m_objYellowBar.gameObject, new Vector3(1.0f, 0f, 1.0f), 0.5f).setEase(LeanTweenType.easeInOutExpo).setOnComplete(LootUnlock_Seq5);
    }

    public void LootUnlock_Seq4()
    {
    }

    public void LootUnlock_Seq5()
    {
        m_objYellowBar.gameObject.SetActive(false);
        // Short 0.3 s gap between hiding the bar and dropping the loot box in.
        LeanTween.delayedCall(0.3f, LootUnlock_Seq5_2);
    }

    /// <summary>
    /// Switches from the menu to the chest stage. It resets the game scene and turns the camera
    /// into a perspective camera with a fixed 73° field of view, position and tilt. It hides the
    /// shop if one exists and drops the box to local Y 2 in 0.1 s, which triggers
    /// ScreenShakeImpact.
    /// </summary>
    public void LootUnlock_Seq5_2()
    {
        GameScene.instance.ResetScene();
        GameModesController.Instance.SetCurrentModeActive = false;
        Camera.main.orthographicSize = 20;
        Camera.main.fieldOfView = 73;
        Camera.main.orthographic = false;
        Camera.main.transform.position = new Vector3(-388, 401.5f, -37.5f);
        Camera.main.transform.eulerAngles = new Vector3(35, 0, 0);
        GameScene.instance.gameplayObjectsOff();
        Camera.main.backgroundColor = GameScene.instance.m_normalCameraBkgColor;

        m_RaycastBlockerObj.SetActive(false);

        if (ShopScene.instance != null)
        {
            ShopScene.instance.gameObject.SetActive(false);
        }
        m_objLootBox.gameObject.SetActive(true);

        LeanTween.moveLocalY(m_objLootBox.gameObject, 2, 0.1f).setEase(LeanTweenType.easeOutExpo).setOnComplete(ScreenShakeImpact);

        m_objParticleDust.gameObject.SetActive(true);
        m_objParticleDust.GetComponent<ParticleSystem>().Stop();
        m_objParticleDust.GetComponent<ParticleSystem>().Play();

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioDrop);
        // Moving to the current Z changes nothing; this is a 1 s wait before Seq5_1.
        LeanTween.moveLocalZ(m_objLootBox, m_objLootBox.transform.localPosition.z, 1).setOnComplete(LootUnlock_Seq5_1);
    }

    public void LootUnlock_Seq5_1()
    {
        m_objButtonToUnlock.gameObject.SetActive(true);
        m_textUnlock.gameObject.SetActive(true);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioIterate);

        // Any rarity other than "common" is labelled "RARE CHEST".
        string s_chestType = m_itemRarity == "common" ? "CHEST" : "RARE CHEST";
        m_textUnlock.text = string.Format("UNLOCK <color=#FFE86BFF>{0}</color>", s_chestType);

        m_objShopBanner.gameObject.SetActive(true);

        LeanTween.cancel(m_objShopBanner.gameObject);
        // Raises the banner by the notch offset on notched screens. For example, a resting Y of
        // 300 with an offset of 40 ends at 260.
        LeanTween.moveLocal(m_objShopBanner.gameObject, new Vector3(0.0f, m_normalBannerYPos - (GameScene.instance.m_hasNotch ? GameScene.instance.m_NotchOffset : 0.0f), 0.0f), 0.5f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.cancel(m_objButtonToUnlock);
        LeanTween.moveLocal(m_objButtonToUnlock, new Vector3(0, -165, 0), 0.5f).setEase(LeanTweenType.easeInOutSine);

        // The rarity label follows m_isRareItem, a flag separate from m_itemRarity.
        m_textRarity.gameObject.SetActive(m_isRareItem);
    }

    /// <summary>
    /// Plays the lock sound, then uses a 1 s alpha tween to 1 as a delay before Seq6_0.
    /// </summary>
    public void LootUnlock_Seq_0()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioOpenLock);
        LeanTween.alpha(m_objLootBox, 1.0f, 1.0f).setOnComplete(LootUnlock_Seq6_0);
    }

    /// <summary>
    /// Charge-up. The camera wobbles ±3° around Z every 0.05 s in an endless ping-pong and creeps
    /// forward 5 units. The Y move ends first, at 2.03 s, and opens the lid through OpenChest. The
    /// Z move ends 0.2 s later, at 2.23 s, and calls Seq6_1, whose UnlockBottle cancels the wobble.
    /// </summary>
    public void LootUnlock_Seq6_0()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioLights);
        GameObject s_camObj = Camera.main.gameObject;
        m_shakeSpeed = 0.1f;

        m_particleCharge.gameObject.SetActive(true);
        LeanTween.cancel(s_camObj);
        LeanTween.rotateZ(s_camObj, 3, 0.05f).setLoopPingPong().setEase(LeanTweenType.easeSpring);
        LeanTween.moveZ(s_camObj, s_camObj.transform.position.z + 5, 2.23f).setOnComplete(LootUnlock_Seq6_1);
        LeanTween.moveY(s_camObj, s_camObj.transform.position.y - 2, 2.03f).setOnComplete(OpenChest);
    }

    /// <summary>
    /// Snaps the lid joint to 90° around X in 0.05 s and swaps the charge particles for the
    /// explosion.
    /// </summary>
    void OpenChest()
    {
        LeanTween.cancel(m_lootBoxJoint);
        LeanTween.rotateX(m_lootBoxJoint, 90, 0.05f).setEase(LeanTweenType.easeInElastic);
        m_particleCharge.gameObject.SetActive(false);
        m_particleExplosion.gameObject.SetActive(true);
    }

    /// <summary>
    /// Lowers m_shakeSpeed by 0.1 with a floor of 0.1; for example, 0.3 becomes 0.2, and 0.1
    /// becomes 0 and is clamped back to 0.1. It reschedules itself after each pair of ping-pong
    /// loops, so once started it repeats until the camera's tweens are cancelled.
    /// </summary>
    public void IncrementinShakeSpeed()
    {
        GameObject s_camObj = Camera.main.gameObject;
        m_shakeSpeed -= 0.1f;

        if (m_shakeSpeed <= 0.1f)
        {
            m_shakeSpeed = 0.1f;
        }

        LeanTween.rotateZ(s_camObj, 3, 0.1f).setLoopPingPong().setLoopCount(2).setOnComplete(IncrementinShakeSpeed).setEase(LeanTweenType.easeInOutExpo);
    }

    /// <summary>
    /// Reveal step. It fixes the camera Z at -41.5, stops the box spin and turns the box to Y 0. It
    /// shows the won model and plays the open sound for the item's rarity. Then it hides the banner
    /// and launches the item with UnlockBottle.
    /// </summary>
    public void LootUnlock_Seq6_1()
    {
        ZSingleton<ZAudioMgr>.Instance.StopSFX(m_audioLights);
        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -41.5f);

        m_objLootBox.GetComponent<ZRotator>().speed = Vector3.zero;
        LeanTween.rotateY(m_objLootBox, 0, 0.1f).setEase(LeanTweenType.easeInOutCubic);
        BuyBirdFromScreen(m_itemId);

        m_objButtonToUnlock.gameObject.SetActive(false);

        if (m_itemRarity == "common")
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioOpenChest);
        }
        else
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioRareOpenChest);
        }

        m_lightsSpeed = 1.0f;
        m_isLightsFlickering = false;

        m_objToUnlock.gameObject.SetActive(true);

        m_objShopBanner.gameObject.SetActive(false);
        m_textUnlock.gameObject.SetActive(false);
        UnlockBottle(m_itemRarity);

        m_objParticle.gameObject.SetActive(true);
        m_objParticle.GetComponent<ParticleSystem>().Stop();
        m_objParticle.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Continues the chain after Seq5_1. The purchase is confirmed and the item marked in use here,
    /// before any reveal animation. The box then turns to zero rotation over 0.5 s and goes on to
    /// Seq6_0.
    /// </summary>
    public void LootUnlock_Seq6()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        m_objLootBox.GetComponent<ZRotator>().speed = Vector3.zero;
        LeanTween.rotateLocal(m_objLootBox, Vector3.zero, 0.5f).setOnComplete(LootUnlock_Seq6_0).setEase(LeanTweenType.easeInOutCubic);
        m_lightsSpeed = 0.1f;
        m_textUnlock.gameObject.SetActive(false);
        m_objShopBanner.gameObject.SetActive(false);
        m_objButtonToUnlock.gameObject.SetActive(false);
        GameScene.instance.ConfirmBirdPurchase(m_itemId, m_itemRarity);
        GameScene.instance.UseBird(m_bottleItemID);

    }

    /// <summary>
    /// Alternates the rare text between white and yellow. ColorFlicker and ColorFlicker1 call each
    /// other through 0.3 s tweens to the text's current X, which act as timers. The loop ends at
    /// the next step after m_isColorFlicking turns false; StartLootBox sets it to false.
    /// </summary>
    public void ColorFlicker()
    {
        if (!m_isColorFlicking)
        {
            return;
        }

        m_objRareTxt.GetComponent<Text>().color = Color.white;
        LeanTween.moveX(m_objRareTxt, m_objRareTxt.transform.position.x, 0.3f).setOnComplete(ColorFlicker1);
    }

    public void ColorFlicker1()
    {
        if (!m_isColorFlicking)
        {
            return;
        }

        m_objRareTxt.GetComponent<Text>().color = Color.yellow;
        LeanTween.moveX(m_objRareTxt, m_objRareTxt.transform.position.x, 0.3f).setOnComplete(ColorFlicker);
    }

    public void LootUnlock_Seq7()
    {
        if (m_itemRarity == "rare")
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCelebrate);
        }
    }

    /// <summary>
    /// Final showcase. The item starts rotating, the banner shows the item name and bounces twice,
    /// growing by 1.05 on each axis (scale 1 becomes 2.05 and back) and rising 105 units. An alpha
    /// tween on this object then acts as a 3 s timer before Seq7_2.
    /// </summary>
    public void LootUnlock_Seq7_1()
    {

        m_objToUnlock.GetComponent<ZRotator>().enabled = true;
        m_objToUnlock.GetComponent<ZRotator>().speed = new Vector3(0, 80, 0);

        string s_name = "";
        m_objToUnlockTrail.gameObject.SetActive(false);
        if (m_itemRarity == "rare")
        {
            // For a rarity other than "rare" or "common", the name stays empty and the rare banner
            // keeps its state.
            s_name = "" + ZSingleton<BottleDataMgr>.Instance.GetRareData(m_itemId);
            m_objRareBanner.gameObject.SetActive(true);
        }
        else if (m_itemRarity == "common")
        {
            s_name = "" + ZSingleton<BottleDataMgr>.Instance.GetCommonData(m_itemId);
            m_objRareBanner.gameObject.SetActive(false);
        }


        m_textUnlock.text = "UNLOCKED<color=#FFE86BFF> " + s_name + "</color>";
        m_objShopBanner.gameObject.SetActive(true);
        m_textUnlock.gameObject.SetActive(true);

        float s_scale = 1.05f;
        LeanTween.cancel(m_objShopBanner.gameObject);
        LeanTween.scale(m_objShopBanner.gameObject, m_objShopBanner.transform.localScale + new Vector3(s_scale, s_scale, s_scale), 0.1f).setLoopPingPong().setLoopCount(2);
        LeanTween.moveLocalY(m_objShopBanner.gameObject, m_objShopBanner.transform.localPosition.y + 105f, 0.1f).setLoopPingPong().setLoopCount(2);

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        LeanTween.alpha(gameObject, 0.0f, 3).setOnComplete(LootUnlock_Seq7_2);

    }

    void TestExplosion()
    {
        m_objExplosion.gameObject.SetActive(true);
        m_objExplosion.GetComponent<ParticleSystem>().Stop();
        m_objExplosion.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Alternative rare ending. It shows the rare text, starts the color flicker and pops the text
    /// by 0.1 twice, then calls Seq7_1_2.
    /// </summary>
    public void LootUnlock_Seq_7_1_1()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioDrop);
        m_objRareTxt.gameObject.SetActive(true);
        m_isColorFlicking = true;
        ColorFlicker();
        LeanTween.cancel(m_objRareTxt);
        LeanTween.scale(m_objRareTxt.gameObject, m_objRareTxt.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f), 0.05f).setLoopPingPong().setLoopCount(2).setOnComplete(LootUnlock_Seq7_1_2);
    }

    /// <summary>
    /// Plays the rare particles and shine sound, then waits 5 s through an alpha tween before
    /// Seq7_2.
    /// </summary>
    public void LootUnlock_Seq7_1_2()
    {
        m_objParticleRare.gameObject.SetActive(true);
        m_objParticleRare.GetComponent<ParticleSystem>().Stop();
        m_objParticleRare.GetComponent<ParticleSystem>().Play();

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioShine);
        LeanTween.alpha(base.gameObject, 0.0f, 5).setOnComplete(LootUnlock_Seq7_2);
    }

    public void LootUnlock_Seq7_2()
    {
        ShowShop();
    }

    /// <summary>
    /// Ends the cutscene. It clears the unlocking flag, returns the camera to orthographic with a
    /// (10,10,0) tilt at Z -38, restores both UI roots, stops the item's tweens, hides the unlock
    /// root and opens the shop screen.
    /// </summary>
    public void ShowShop()
    {
        m_isCurrentlyUnlocking = false;

        Camera.main.orthographic = true;
        Camera.main.transform.eulerAngles = new Vector3(10, 10, 0);

        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -38.0f);
        m_particleImpact.gameObject.SetActive(false);
        m_mainUI.gameObject.SetActive(true);
        m_scoreUI.gameObject.SetActive(true);
        LeanTween.cancel(m_objToUnlock.gameObject);
        m_rootUnlockObject.SetActive(false);
        GameScene.instance.UseBird(m_bottleItemID);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);


        GameScene.instance.UpperLeftButton.gameObject.SetActive(true);
        GameScene.instance.ShowShopScreen(true);
        m_rootUnlockObject.gameObject.SetActive(false);

    }

    public void ShowUnlockBgOff()
    {
        m_rootUnlockObject.gameObject.SetActive(false);
    }


    /// <summary>
    /// "common" uses the common group; every other rarity uses the rare group. p_itemId selects the
    /// child inside that group.
    /// </summary>
    public void BuyBirdFromScreen(int p_itemId)
    {

        if (m_itemRarity == "common")
        {
            m_objCommonGrp.gameObject.SetActive(true);
            m_objRareGrp.gameObject.SetActive(false);
            EnableItem(m_objCommonGrp, p_itemId);

        }
        else
        {
            m_objCommonGrp.gameObject.SetActive(false);
            m_objRareGrp.gameObject.SetActive(true);
            EnableItem(m_objRareGrp, p_itemId);
        }
    }

    /// <summary>
    /// Hides every child, then shows child p_itemId; for example, "rare_3" shows the fourth child.
    /// An id at or past childCount makes GetChild fail after all children are already hidden.
    /// </summary>
    public void EnableItem(GameObject p_objGrp, int p_itemId)
    {
        for (int i = 0; i < p_objGrp.transform.childCount; i++)
        {
            p_objGrp.transform.GetChild(i).gameObject.SetActive(false);
        }
        p_objGrp.transform.GetChild(p_itemId).gameObject.SetActive(true);

    }

    /// <summary>
    /// Leaves the unlock screen for the start state. It applies the won item, hides the unlock root
    /// and closes the shop screen.
    /// </summary>
    public void CloseUnlock()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        GameScene.instance.UseBird(m_bottleItemID);
        GameScene.instance.SetBird();

        m_rootUnlockObject.gameObject.SetActive(false);

        GameScene.instance.ShowShopScreen(false);
        GameScene.instance.m_eState = GAME_STATE.START;
    }

    /// <summary>
    /// Leaves the unlock screen straight into play. It clears the unlocking flag, applies the won
    /// item, restores the score and main roots through GameScene, sets up the level and enters the
    /// IDLE state.
    /// </summary>
    public void PlayFromUnlock()
    {
        m_isCurrentlyUnlocking = false;

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        GameScene.instance.UseBird(m_bottleItemID);
        GameScene.instance.SetBird();

        m_rootUnlockObject.gameObject.SetActive(false);
        GameScene.instance.m_rootUIScore.gameObject.SetActive(true);
        GameScene.instance.m_rootMain.gameObject.SetActive(true);
        GameScene.instance.SetupLevel();
        GameScene.instance.m_eState = GAME_STATE.IDLE;
    }
    #endregion

}

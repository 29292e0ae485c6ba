/*
 * Drives one on-screen reward button that offers a single reward or promotion at a time, chosen
 * from per-offer countdowns and completion flags saved in PlayerPrefs. Start seeds the flags and
 * sets every countdown from its offer's initial delay, and Update lowers all countdowns by the
 * frame time. WillShowRewardSuccess reports whether any offer is due. ShowRewardSuccess then picks
 * the first due offer in a fixed priority order, pushes the other countdowns back and fills the
 * button through ShowButton. ActionButton runs the chosen action. Actions that leave the app set
 * m_startInterrupt, so OnApplicationFocus pays the coins and saves the completion flag once focus
 * returns. Rewarded video pays through the ad result callback instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Runtime.InteropServices;

[System.Serializable]
public struct DownloadGameStruct{
   public string m_gameIconPath;
   public Sprite m_gameIcon;

   public string m_GameName;

   public string m_AndroidLink;
   public string m_AppleLink;
}

public class ZRewardsMgr: MonoBehaviour {
   public static ZRewardsMgr instance;

   /// <summary>
   /// Key prefix for clicked cross-promo games, with the game's index in m_DownloadGamesList
   /// appended (index 2 gives "clickedGameAd2"). Only the presence of the key is checked, and a
   /// present key removes that game from later picks.
   /// </summary>
   public const string m_gamesPref = "clickedGameAd";

   /// <summary>
   /// Index of the cross-promo game picked by WillShowRewardSuccess, or -1 when none is pending.
   /// ShowButton reads it and resets it to -1.
   /// </summary>
   private int m_currentGameAdIndex;
   /// <summary>
   /// Keeps the picked index after m_currentGameAdIndex is reset, so ActionButton can still mark
   /// the right game as clicked.
   /// </summary>
   private int m_selectedGameAdIndex;

   /// <summary>
   /// Per-offer settings read here: initial and recurring countdowns, icon, colours, display name,
   /// coin value and reward type.
   /// </summary>
   public ZRewardData m_rewardNewChar;
   public ZRewardData m_rewardWatchVideo;
   public ZRewardData m_rewardShare;
   public ZRewardData m_rewardLikeUs;
   public ZRewardData m_rewardFollowUs;
   public ZRewardData m_rewardSubscribe;
   public ZRewardData m_rewardFollowTwitch;
   public ZRewardData m_rewardMoreGames;
   public ZRewardData m_rewardRateUs;
   public ZRewardData m_rewardLeaderboard;
   public ZRewardData m_rewardShop;
   public ZRewardData m_rewardChangeMode;
   public ZRewardData m_rewardInApp;
   public ZRewardData m_rewardDownloadForBottle;
   public ZRewardData m_rewardLikeFlippyBottleFb;
   public ZRewardData m_rewardCheckOtherModes;
   public ZRewardData m_rewardShowDailyRewards;



   public GameObject m_objectGetCash;
   public GameObject m_objectShop;
   public GameObject m_objectCasino;
   public GameObject m_objectButtons;

   public Image m_imageIcon;
   public Text m_text;
   public Text m_textDisplay;
   public Text m_textEarned;

   public AudioClip m_audioButton;

   public string REWARD_TITLE;
   public string REWARD_MESSAGE;

  

   /// <summary>
   /// Type of the offer on the button, read by ActionButton and OnApplicationFocus to decide what
   /// to run and what to save.
   /// </summary>
   public REWARD_TYPES m_currentRewardType;
   private ZRewardData m_currentRewardData;

   /// <summary>
   /// Countdowns in seconds, one per offer. An offer is due once its value is zero or below. Update
   /// keeps lowering them with no floor, so they can go far negative until reset.
   /// </summary>
   public float m_currentIncentifiedAdsTime;
   public float m_currentRateUsTime;
   public float m_currentLikeUsTime;
   public float m_currentMoreGamesTime;
   public float m_currentFollowUsTime;
   public float m_currentSubscribeTime;
   public float m_currentFollowTwitchTime;
   public float m_currentShareTime;
   public float m_currentLeaderboardTime;
   public float m_currentInAppTime;
   public float m_currentCrossPromoTime;
   public float m_currentLikeFlippyBottleFbTime;
   public float m_currentCheckOtherModesTime;
   public float m_currentShowDailyRewardsTime;

  

   private Color m_colorBase;
   private Color m_colorHighlight;
   /// <summary>
   /// True while an external action (like, follow, rate and similar) is pending. OnApplicationFocus
   /// pays only while it is set, then clears it.
   /// </summary>
   private bool m_startInterrupt;

   /// <summary>
   /// Coin amount of the offer on display. A value of zero means returning to the app saves the
   /// flag but spawns no coins.
   /// </summary>
   private int m_currentRewardValue;
   [Header("Rewards Image")]
   [SerializeField] private Image m_RewardsInnerImg;
   [SerializeField] private Image m_RewardsOuterImg;
   /// <summary>
   /// Blink colours copied from the shown offer. The coroutine reads entries 0 and 1, so each offer
   /// needs at least two.
   /// </summary>
   private Color[] m_innerColors;

  

   [Space]
   [Header("Cross Promo")]
   [SerializeField] private DownloadGameStruct[] m_DownloadGamesList;

   [Space]
   [Header("Mode Select")]
   [SerializeField] private List<GameModes> listOfModesToPrioritize;
   [SerializeField] private List<GameModes> listOfModesSecondPriority;

   GameModes m_selectedGameMode;

   DownloadGameStruct m_currentDownloadGame;

   /// <summary>
   /// Decided in ShowButton for the check-other-modes offer and read back in ActionButton: true
   /// opens the mode-select screen, false switches straight to m_selectedGameMode.
   /// </summary>
   bool willShowModeSelect;
   // Use this for initialization
   void Start () {
      // Set in Start rather than Awake, so other scripts see null here until this component's
      // Start has run.
      instance = this;

      // Seeds missing completion flags with 0. Every check treats 0 as "not done yet", so a new
      // player is eligible for each offer.
      if(!PlayerPrefs.HasKey("rewardsShare")) {
         PlayerPrefs.SetInt("rewardsShare", 0);
      }
      if(!PlayerPrefs.HasKey("rewardLikeUs")) {
         PlayerPrefs.SetInt("rewardLikeUs", 0);
      }
      if(!PlayerPrefs.HasKey("rewardFollowUs")) {
         PlayerPrefs.SetInt("rewardFollowUs", 0);
      }
      if(!PlayerPrefs.HasKey("rewardMoreGames")) {
         PlayerPrefs.SetInt("rewardMoreGames", 0);
      }
      if(!PlayerPrefs.HasKey("rewardRateUs")) {
         PlayerPrefs.SetInt("rewardRateUs", 0);
      }
      if(!PlayerPrefs.HasKey("rewardSubscribe")) {
         PlayerPrefs.SetInt("rewardSubscribe", 0);
      }
      if(!PlayerPrefs.HasKey("rewardFollowTwitch")) {
         PlayerPrefs.SetInt("rewardFollowTwitch", 0);
      }
      if(!PlayerPrefs.HasKey("rewardFlippyPageLike")) {
         PlayerPrefs.SetInt("rewardFlippyPageLike", 0);
      }
      if(!PlayerPrefs.HasKey("rewardCheckOtherModes")) {
         PlayerPrefs.SetInt("rewardCheckOtherModes", 0);
      }
      if(!PlayerPrefs.HasKey("rewardShowDailyRewards")) {
         PlayerPrefs.SetInt("rewardShowDailyRewards", 0);
      }

      // Runs once per install. When the key is absent, the rate-us and more-games flags are zeroed
      // so those two offers come back for players who had already completed them.
      if (!PlayerPrefs.HasKey("updateVersion3"))
      {
         PlayerPrefs.SetInt("updateVersion3", 1); // Change this number when adding new quests later on with users that have already played the game
         PlayerPrefs.SetInt("rewardRateUs", 0);
         PlayerPrefs.SetInt("rewardMoreGames", 0);
      }

      // No cross-promo game is picked until WillShowRewardSuccess finds one.
      m_currentGameAdIndex = -1;

      // Each offer waits its own initial delay before it can first appear.
      m_currentIncentifiedAdsTime = m_rewardWatchVideo.timeInitial;
      m_currentRateUsTime = m_rewardRateUs.timeInitial;
      m_currentLikeUsTime = m_rewardLikeUs.timeInitial;
      m_currentSubscribeTime = m_rewardSubscribe.timeInitial;
      m_currentMoreGamesTime = m_rewardMoreGames.timeInitial;
      m_currentFollowUsTime = m_rewardFollowUs.timeInitial;
      m_currentShareTime = m_rewardShare.timeInitial;
      m_currentLeaderboardTime = m_rewardLeaderboard.timeInitial;
      m_currentFollowTwitchTime = m_rewardFollowTwitch.timeInitial;
      m_currentInAppTime = m_rewardInApp.timeInitial;
      m_currentCrossPromoTime = m_rewardDownloadForBottle.timeInitial;
      m_currentLikeFlippyBottleFbTime = m_rewardLikeFlippyBottleFb.timeInitial;
      m_currentCheckOtherModesTime = m_rewardCheckOtherModes.timeInitial;
      m_currentShowDailyRewardsTime = m_rewardShowDailyRewards.timeInitial;

      m_startInterrupt = false;
   }
   // Update is called once per frame
   void Update () {
      // All countdowns run every frame, even while the button is hidden, so several offers can
      // become due at the same time.
      m_currentIncentifiedAdsTime -= Time.deltaTime;
      m_currentRateUsTime -= Time.deltaTime;
      m_currentLikeUsTime -= Time.deltaTime;
      m_currentSubscribeTime -= Time.deltaTime;
      m_currentFollowTwitchTime -= Time.deltaTime;
      m_currentMoreGamesTime -= Time.deltaTime;
      m_currentFollowUsTime -= Time.deltaTime;
      m_currentShareTime -= Time.deltaTime;
      m_currentLeaderboardTime -= Time.deltaTime;
      m_currentInAppTime -= Time.deltaTime;
      m_currentCrossPromoTime -= Time.deltaTime;
      m_currentLikeFlippyBottleFbTime -= Time.deltaTime;
      m_currentCheckOtherModesTime -= Time.deltaTime;
      m_currentShowDailyRewardsTime -= Time.deltaTime;
   }

   /// <summary>
   /// Called whenever a non-video offer is shown. It resets every countdown except the video one to
   /// its recurring delay, so no other offer is due right after. The caller then overwrites its own
   /// offer's countdown with recurring + 120.
   /// </summary>
   private void NormalizeTimeRecurring(){
      m_currentRateUsTime = m_rewardRateUs.timeReccuring;
      m_currentLikeUsTime = m_rewardLikeUs.timeReccuring;
      m_currentSubscribeTime = m_rewardSubscribe.timeReccuring;
      m_currentMoreGamesTime = m_rewardMoreGames.timeReccuring;
      m_currentFollowUsTime = m_rewardFollowUs.timeReccuring;
      m_currentShareTime = m_rewardShare.timeReccuring;
      m_currentLeaderboardTime = m_rewardLeaderboard.timeReccuring;
      m_currentFollowTwitchTime = m_rewardFollowTwitch.timeReccuring;
      m_currentInAppTime = m_rewardInApp.timeReccuring;
      m_currentCrossPromoTime = m_rewardDownloadForBottle.timeReccuring;
      m_currentLikeFlippyBottleFbTime = m_rewardLikeFlippyBottleFb.timeReccuring;
      m_currentCheckOtherModesTime = m_rewardCheckOtherModes.timeReccuring;
      m_currentShowDailyRewardsTime = m_rewardShowDailyRewards.timeReccuring;

      
   }

   /// <summary>
   /// Returns true if at least one offer is due. The cross-promo check comes first because it has a
   /// side effect: it picks a random unclicked game and stores its index for ShowRewardSuccess and
   /// ShowButton.
   /// </summary>
   public bool WillShowRewardSuccess() {

      

      // Example: with three games and only "clickedGameAd1" saved, the unclicked list is {0, 2}
      // and one of them is chosen at random.
      if(m_currentCrossPromoTime <= 0) {
         List<int> unclickedGameAds = new List<int>();
         // chose a random game ad to show
         for (int i = 0; i < m_DownloadGamesList.Length; i++)
         {
            if (!PlayerPrefs.HasKey(m_gamesPref + i.ToString())) {
               unclickedGameAds.Add(i);
            }
         }

         // all downloads done, add some cooldown time
         if(unclickedGameAds.Count > 0) {
            m_currentGameAdIndex = unclickedGameAds[Random.Range(0, unclickedGameAds.Count)];
            m_selectedGameAdIndex = m_currentGameAdIndex;
            return true;
         } else {
            // After the cooldown is set the countdown is positive, so the recursive call skips
            // this block and only evaluates the remaining offers. It recurses at most once.
            m_currentCrossPromoTime = (m_rewardDownloadForBottle.timeReccuring + 1000);
            return WillShowRewardSuccess();
         }
      }
      // Rate-us is the only flag compared with ZGameMgr.instance.UPDATE_NUMBER. OnApplicationFocus
      // stores UPDATE_NUMBER after rating, so the offer returns whenever UPDATE_NUMBER is raised
      // above the stored value. The flags below use <= 0 and stay off once a positive value is
      // saved.
      if(m_currentRateUsTime <= 0 && PlayerPrefs.GetInt("rewardRateUs") < ZGameMgr.instance.UPDATE_NUMBER) {
         return true;
      }
      if(m_currentLikeUsTime <= 0 && PlayerPrefs.GetInt("rewardLikeUs") <= 0) {
         return true;
      }
      if(m_currentMoreGamesTime <= 0 && PlayerPrefs.GetInt("rewardMoreGames") <= 0) {
         return true;
      }
      if(m_currentFollowUsTime <= 0 && PlayerPrefs.GetInt("rewardFollowUs") <= 0) {
         return true;
      }
      if(m_currentSubscribeTime <= 0 && PlayerPrefs.GetInt("rewardSubscribe") <= 0) {
         return true;
      }
      if(m_currentFollowTwitchTime <= 0 && PlayerPrefs.GetInt("rewardFollowTwitch") <= 0) {
         return true;
      }
      if (m_currentLikeFlippyBottleFbTime <= 0 && PlayerPrefs.GetInt("rewardFlippyPageLike") <= 0) {
         return true;
      }
      if (m_currentCheckOtherModesTime <= 0 && PlayerPrefs.GetInt("rewardCheckOtherModes") <= 0) {
         return true;
      }

      if (m_currentShowDailyRewardsTime <= 0 && PlayerPrefs.GetInt("rewardShowDailyRewards") <= 0) {
         return true;
      }
      // Video, share, leaderboard and in-app have no saved flag and depend only on their
      // countdowns.
      if (m_currentIncentifiedAdsTime <= 0) {
         return true;
      }
      if (m_currentShareTime <= 0) {
         return true;
      }
      if (m_currentLeaderboardTime <= 0) {
         return true;
      }
      if(m_currentInAppTime <= 0) {
         return true;
      }

      return false;
   }

   /// <summary>
   /// An else-if chain where the first match wins, in this order: cross-promo, daily rewards,
   /// video, other modes, rate, like, subscribe, Twitch, more games, follow, Facebook page, in-app.
   /// When nothing matches, the button is left untouched. The cross-promo branch needs the index
   /// set by WillShowRewardSuccess, so that method must run first.
   /// </summary>
   public void ShowRewardSuccess(){
      float randomTime = 120; // added to the recurring cooldown after getting a unique reward

      // Restart count saved per mode under "Attempts" plus the mode number (mode 2 gives
      // "Attempts2"). The check-other-modes offer needs at least 25.
      int restarts = PlayerPrefs.GetInt("Attempts" + GameScene.instance.GetCurrentMode());

      if (m_currentCrossPromoTime <= 0 && m_currentGameAdIndex != -1)
      {
         NormalizeTimeRecurring();
         m_currentCrossPromoTime = m_rewardDownloadForBottle.timeReccuring + randomTime;
         ShowButton(m_rewardDownloadForBottle);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.DOWNLOADGAMEBOTTLE;
      } else if (CanShowDailyRewards()) {
         NormalizeTimeRecurring();
         m_currentShowDailyRewardsTime = m_rewardShowDailyRewards.timeReccuring;
         ShowButton(m_rewardShowDailyRewards);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.SHOW_DAILY_REWARDS;
      } else if (m_currentIncentifiedAdsTime <= 0) {
         // The video branch skips NormalizeTimeRecurring, so the other offers keep counting down.
         // Video waits its recurring delay plus 60 seconds.
         m_currentIncentifiedAdsTime = m_rewardWatchVideo.timeReccuring + 60; // watch video
         ShowButton(m_rewardWatchVideo);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.WATCHVIDEO;
      }  else if (m_currentCheckOtherModesTime <= 0 && restarts >= 25) {
         NormalizeTimeRecurring();
         m_currentCheckOtherModesTime = m_rewardCheckOtherModes.timeReccuring + randomTime;
         ShowButton(m_rewardCheckOtherModes);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.CHECK_OTHER_MODES;
      }  
      else if (m_currentRateUsTime <= 0 && PlayerPrefs.GetInt("rewardRateUs") < ZGameMgr.instance.UPDATE_NUMBER) {
         NormalizeTimeRecurring();
         m_currentRateUsTime = m_rewardRateUs.timeReccuring + randomTime;
         ShowButton(m_rewardRateUs);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.RATEUS;
      } else if (m_currentLikeUsTime <= 0 && PlayerPrefs.GetInt("rewardLikeUs") <= 0) {
         NormalizeTimeRecurring();
         m_currentLikeUsTime = m_rewardLikeUs.timeReccuring + randomTime;
         ShowButton(m_rewardLikeUs);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.LIKEUS;
      }
           else if (m_currentSubscribeTime <= 0 && PlayerPrefs.GetInt("rewardSubscribe") <= 0) {
               NormalizeTimeRecurring();
               m_currentSubscribeTime = m_rewardSubscribe.timeReccuring + randomTime;
         ShowButton(m_rewardSubscribe);
               AnimateButton();
               m_currentRewardType = REWARD_TYPES.SUBSCRIBE;
           }
      else if (m_currentFollowTwitchTime <= 0 && PlayerPrefs.GetInt("rewardFollowTwitch") <= 0) {
         NormalizeTimeRecurring();
         m_currentFollowTwitchTime = m_rewardFollowTwitch.timeReccuring + randomTime;
         ShowButton(m_rewardFollowTwitch);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.FOLLOW_TWITCH;
      }
      else if (m_currentMoreGamesTime <= 0 && PlayerPrefs.GetInt("rewardMoreGames") <= 0) {
         NormalizeTimeRecurring();
         m_currentMoreGamesTime = m_rewardMoreGames.timeReccuring + randomTime;
         ShowButton(m_rewardMoreGames);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.MOREGAMES;
      } else if (m_currentFollowUsTime <= 0 && PlayerPrefs.GetInt("rewardFollowUs") <= 0) {
         NormalizeTimeRecurring();
         m_currentFollowUsTime = m_rewardFollowUs.timeReccuring + randomTime;
         ShowButton(m_rewardFollowUs);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.FOLLOWUS;
      }else if (m_currentLikeFlippyBottleFbTime <= 0 && PlayerPrefs.GetInt("rewardFlippyPageLike") <= 0) {
         NormalizeTimeRecurring();
         m_currentLikeFlippyBottleFbTime = m_rewardLikeFlippyBottleFb.timeReccuring + randomTime;
         ShowButton(m_rewardLikeFlippyBottleFb);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.LIKEFLIPPYPAGE;
      }
      else if (m_currentInAppTime <= 0) {
         NormalizeTimeRecurring();
         m_currentInAppTime = m_rewardInApp.timeReccuring + randomTime;
         ShowButton(m_rewardInApp);
         AnimateButton();
         m_currentRewardType = REWARD_TYPES.INAPP;
      }
   }

   /// <summary>
   /// Has two paths. On the first path, while the flag is still 0 and the current score is above 5,
   /// it returns true and ignores the result of CheckIfWillShowReward. On the second path, once
   /// ActionButton has saved the flag as 1, the offer needs both CheckIfWillShowReward to return
   /// true and its countdown to have run out.
   /// </summary>
   private bool CanShowDailyRewards() {
      
      if (PlayerPrefs.GetInt("rewardShowDailyRewards") <= 0 && GameScene.instance.GetScore > 5) {

         ZSingleton<DailyRewards>.Instance.CheckIfWillShowReward();

         Debug.Log("Can Show Daily Rewards " + PlayerPrefs.GetInt("rewardShowDailyRewards"));
         return true;
      }

      if (ZSingleton<DailyRewards>.Instance.CheckIfWillShowReward() && m_currentShowDailyRewardsTime <= 0) {
         Debug.Log("After 24 hours");
         return true;
      }
      return false;
   }

   /// <summary>
   /// Cancels any running tween and resets the scale to 1 first, so repeated calls do not compound.
   /// It then scales to 1.2 over 0.2 s and back using ping-pong with a loop count of 2.
   /// </summary>
   private void AnimateButton(){
      LeanTween.cancel(m_objectButtons);
      m_objectButtons.transform.localScale = Vector3.one;

      LeanTween.scale(m_objectButtons,m_objectButtons.transform.localScale + new Vector3(0.2f,0.2f,0.2f), 0.2f).setLoopCount(2).setLoopPingPong().setEase(LeanTweenType.easeInOutCubic);
   }
   /// <summary>
   /// Fills the shared button from the offer's data, then overrides the texts for cross-promo,
   /// check-other-modes and daily rewards. It keeps the data for the blink coroutine and for the
   /// later payout.
   /// </summary>
   private void ShowButton(ZRewardData data){
      m_objectButtons.SetActive(true);
      m_imageIcon.overrideSprite = data.icon;
      m_RewardsOuterImg.color = data.baseColor;
      m_RewardsInnerImg.color = data.m_innerColors[0];

      // Example: rewardValue 50 shows "EARN +50" above the offer name. A value of 0 shows the name
      // on top and "CHECK RIGHT NOW" below.
      if(data.rewardValue>0){
         m_text.text = "EARN +" + data.rewardValue;
         m_textDisplay.text = data.displayName;
      }else{
         m_text.text = data.displayName;
         m_textDisplay.text = "CHECK RIGHT NOW";
      }

      m_colorBase = data.baseColor;
      m_colorHighlight = data.highlightColor;
      m_innerColors = data.m_innerColors;
      m_currentRewardData = data;
      m_currentRewardValue = data.rewardValue;

      // m_currentGameAdIndex must be a valid index here; only WillShowRewardSuccess sets it.
      // Resetting it to -1 keeps the cross-promo branch from firing again until a new game is
      // picked.
      if(data.types == REWARD_TYPES.DOWNLOADGAMEBOTTLE) {
         m_currentDownloadGame = m_DownloadGamesList[m_currentGameAdIndex];

         m_imageIcon.overrideSprite = m_currentDownloadGame.m_gameIcon;
         m_text.text = "GET GAME";
         m_textDisplay.text = m_currentDownloadGame.m_GameName;

         m_currentGameAdIndex = -1;
      }
      else if (data.types == REWARD_TYPES.CHECK_OTHER_MODES) {
         // Random.Range with int arguments returns 0 to 99, so values 61 to 99 (39 of 100) open
         // the mode-select screen. The other 61 suggest one specific mode.
         willShowModeSelect = Random.Range(0, 100)>60;
         if (willShowModeSelect) {
            m_text.text = "CHECK MODES";
            m_textDisplay.text = "GIVE IT A TRY!";
         } else {
            m_selectedGameMode = GetRandomMode();

            string stringToDisplay = m_selectedGameMode.ToString().ToUpper();
            // The enum name of ThreeDimension is replaced by a short label. Every other mode shows
            // its upper-cased enum name.
            if(m_selectedGameMode == GameModes.ThreeDimension) {
               stringToDisplay = "3D";
            }
            m_text.text = "TOO HARD?";
            m_textDisplay.text = "TRY " + stringToDisplay + " MODE";
         }
      } else if (data.types == REWARD_TYPES.SHOW_DAILY_REWARDS) {
         m_text.text = "EARN COINS";
         m_textDisplay.text = "DAILY REWARDS";
      }
      // Stops by name before starting, so only one blink loop runs even when offers are shown back
      // to back.
      StopCoroutine("AnimateRewardsButton");
      StartCoroutine("AnimateRewardsButton");
   }
   /// <summary>
   /// Swaps both images every 0.5 s between the inner colour pair and the base/highlight pair, a
   /// full cycle each second. It loops until the next ShowButton stops it.
   /// </summary>
   private IEnumerator AnimateRewardsButton(){
      while(true){
         m_RewardsInnerImg.color = m_innerColors[0];
         m_RewardsOuterImg.color = m_innerColors[1];
         yield return new WaitForSeconds(0.5f);
         m_RewardsInnerImg.color = m_currentRewardData.baseColor;
         m_RewardsOuterImg.color = m_currentRewardData.highlightColor;
         yield return new WaitForSeconds(0.5f);
      }
   }



   /// <summary>
   /// Hides the button and plays the click sound, then runs the action for m_currentRewardType.
   /// Social and rate actions set both interrupt flags, and payout is left to OnApplicationFocus.
   /// Share, shop, mode and leaderboard actions set no interrupt here.
   /// </summary>
   public void ActionButton() {
      m_objectButtons.SetActive(false);
      ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

      switch(m_currentRewardType) {
         case REWARD_TYPES.FOLLOWUS:
            ZSingleton<ZFollowUsMgr>.Instance.FollowUs();
            m_startInterrupt = true;
            ZGameMgr.instance.m_startInterrupt = true;
            break;
         case REWARD_TYPES.LIKEUS:
            ZSingleton<ZFollowUsMgr>.Instance.LikeUs();
            m_startInterrupt = true;
            ZGameMgr.instance.m_startInterrupt = true;
            break;
            case REWARD_TYPES.SUBSCRIBE:
                  ZSingleton<ZFollowUsMgr>.Instance.Subscribe();
                  m_startInterrupt = true;
                  ZGameMgr.instance.m_startInterrupt = true;
                  break;
            case REWARD_TYPES.FOLLOW_TWITCH:
                  ZSingleton<ZFollowUsMgr>.Instance.FollowTwitch();
                  m_startInterrupt = true;
                  ZGameMgr.instance.m_startInterrupt = true;
                  break;
         case REWARD_TYPES.MOREGAMES:
            ZSingleton<ZFollowUsMgr>.Instance.MoreGames();
            m_startInterrupt = true;
            ZGameMgr.instance.m_startInterrupt = true;
            break;
         case REWARD_TYPES.RATEUS:
            ZSingleton<ZRateUsMgr>.Instance.RateUs();
            m_startInterrupt = true;
            ZGameMgr.instance.m_startInterrupt = true;
            break;
         case REWARD_TYPES.SHARE:
            ZSingleton<ZFollowUsMgr>.Instance.Share();
            ZSingleton<ZAnalytics>.Instance.SendShareComplete();
            break;
         case REWARD_TYPES.SHOP:
            m_objectShop.SetActive(true);
            ShopScene.instance.ShowShop(false);
            ZSingleton<ZAnalytics>.Instance.SendShopComplete();
            break;
         case REWARD_TYPES.WATCHVIDEO:
            ShowRewardedVideo();
            break;
         case REWARD_TYPES.CHANGEMODE:
            GameScene.instance.SwitchMode(true);
            break;
         case REWARD_TYPES.LEADERBOARD:
            // Online-only actions show the no-internet panel instead when offline.
            if(ZGameMgr.instance.isOnline) {
               GameScene.instance.OpenLeaderboard();
            } else {
               GameScene.instance.m_objectNoInternet.SetActive(true);
            }
            break;
         case REWARD_TYPES.INAPP:
            if(ZGameMgr.instance.isOnline) {
               GameScene.instance.BuyCoins();
            } else {
               GameScene.instance.m_objectNoInternet.SetActive(true);
            }
            break;
         case REWARD_TYPES.DOWNLOADGAMEBOTTLE:
            if(ZGameMgr.instance.isOnline) {
               // Marks the game as clicked before opening the link, using m_selectedGameAdIndex
               // because ShowButton has already reset m_currentGameAdIndex to -1.
               string link = m_currentDownloadGame.m_AndroidLink; // link for android
               PlayerPrefs.SetInt(m_gamesPref + m_selectedGameAdIndex.ToString(),1);
               Application.OpenURL(link);
            } else {
               GameScene.instance.m_objectNoInternet.SetActive(true);
            }
            break;
         case REWARD_TYPES.CHECK_OTHER_MODES:
            if(!willShowModeSelect) {

               ZSingleton<GameModesController>.Instance.SetCurrentModeActive = false; // keep modes off and everything else on
               ZSingleton<GameModesController>.Instance.m_currentMode = (int)m_selectedGameMode;

               GameScene.instance.isChangeModeFromButton = true;
               // The controller's mode index and the button flag are set before ChangeMode runs.
               GameScene.instance.ChangeMode((int)m_selectedGameMode);
             
            } else {
               GameScene.instance.ShowModeSelect();
            }
            break;
         case REWARD_TYPES.SHOW_DAILY_REWARDS:
            // Saving 1 ends the first-time path in CanShowDailyRewards. From then on the offer
            // returns only when DailyRewards reports a reward and the countdown has run out.
            PlayerPrefs.SetInt("rewardShowDailyRewards", 1);
            ZSingleton<DailyRewards>.Instance.Initialize();
            break;
         case REWARD_TYPES.LIKEFLIPPYPAGE:
            ZSingleton<ZFollowUsMgr>.Instance.LikeFbPage();
            m_startInterrupt = true;
            ZGameMgr.instance.m_startInterrupt = true;
            break;
      }
   }

   /// <summary>
   /// Unity calls this when focus changes. It acts only when an external action is pending and
   /// focus has been regained. Returning counts as completion: coins are paid when the value is
   /// positive, and UPDATE_NUMBER is saved under the offer's key so WillShowRewardSuccess stops
   /// offering it.
   /// </summary>
   void OnApplicationFocus(bool focusStatus){
      if(!m_startInterrupt || !focusStatus) return;



      if(m_currentRewardValue > 0) {
         RewardPlayer();
      }

      // Cleared before the switch, so a later focus event cannot pay or save a second time.
      m_startInterrupt = false;
      switch(m_currentRewardType) {
         case REWARD_TYPES.FOLLOWUS:
            PlayerPrefs.SetInt("rewardFollowUs", ZGameMgr.instance.UPDATE_NUMBER);
            ZSingleton<ZAnalytics>.Instance.SendFollowUsComplete();
            break;
         case REWARD_TYPES.LIKEUS:
            PlayerPrefs.SetInt("rewardLikeUs", ZGameMgr.instance.UPDATE_NUMBER);
            ZSingleton<ZAnalytics>.Instance.SendLikeUsComplete();
            break;
         case REWARD_TYPES.LIKEFLIPPYPAGE:
            // The Facebook-page offer saves its own flag but sends the same like-us analytics
            // event.
            PlayerPrefs.SetInt("rewardFlippyPageLike", ZGameMgr.instance.UPDATE_NUMBER);
            ZSingleton<ZAnalytics>.Instance.SendLikeUsComplete();
            break;
         case REWARD_TYPES.SUBSCRIBE:
            PlayerPrefs.SetInt("rewardSubscribe", ZGameMgr.instance.UPDATE_NUMBER);
            ZSingleton<ZAnalytics>.Instance.SendSubscribeComplete();
            break;
            case REWARD_TYPES.FOLLOW_TWITCH:
            PlayerPrefs.SetInt("rewardFollowTwitch", ZGameMgr.instance.UPDATE_NUMBER);
            ZSingleton<ZAnalytics>.Instance.SendFollowTwitchComplete();
            break;
         case REWARD_TYPES.MOREGAMES:
            PlayerPrefs.SetInt("rewardMoreGames", ZGameMgr.instance.UPDATE_NUMBER);
            ZSingleton<ZAnalytics>.Instance.SendMoreGamesComplete();
            break;
         case REWARD_TYPES.RATEUS:
            PlayerPrefs.SetInt("rewardRateUs", ZGameMgr.instance.UPDATE_NUMBER);
            ZSingleton<ZAnalytics>.Instance.SendRateUsComplete();
            break;
      }
   }

   /// <summary>
   /// Online, the payout runs after a 0.5 s delay. Offline, only the no-internet panel is shown and
   /// no coins are spawned for this attempt.
   /// </summary>
   private void RewardPlayer() {
      if(ZGameMgr.instance.isOnline) {
         LeanTween.delayedCall(0.5f, RewardPlayerRoutine);
      } else {
         GameScene.instance.m_objectNoInternet.SetActive(true);
      }
   }

   public void RewardPlayerRoutine() {
      // The event label is "reward" plus the enum name (for example "rewardLIKEUS"). The amount
      // comes from the offer last passed to ShowButton.
      ZSingleton<ZAnalytics>.Instance.SendEarnCoinsEvent("reward" + m_currentRewardType, m_currentRewardValue);
      RewardsCoinAnimation.Instance.SpawnCoinGroup(m_currentRewardValue, false);
      ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
   }

   private void ShowShop(){
      m_objectShop.SetActive(true);
   }

   /// <summary>
   /// Plays the rewarded placement only when it reports ready, clearing
   /// WaterBottle.Instance.isFlipped first. Otherwise the no-internet panel appears. The result is
   /// delivered to AdCallbackhanler.
   /// </summary>
   public void ShowRewardedVideo(){
      if (Advertisement.IsReady("rewardedVideo"))
        {
         WaterBottle.Instance.isFlipped = 0;
         var options = new ShowOptions { resultCallback = AdCallbackhanler };
         Advertisement.Show("rewardedVideo",options);
        }
      else
      {
         GameScene.instance.m_objectNoInternet.SetActive(true);
      }
   }

   /// <summary>
   /// Opens a native yes/no dialog. OnShowRewardedAdPopUpClose shows the rewarded placement with
   /// the same callback on YES, and does nothing on any other result.
   /// </summary>
   public void ShowRewardedAdPopup(string title,string message){
      MobileNativeDialog popUp = new MobileNativeDialog(title,message);
      popUp.OnComplete += OnShowRewardedAdPopUpClose;
   }
   void OnShowRewardedAdPopUpClose(MNDialogResult mNDialogResult)
   {
      if(mNDialogResult == MNDialogResult.YES) {
         var options = new ShowOptions { resultCallback = AdCallbackhanler };
         Advertisement.Show("rewardedVideo",options);
      }else{

      }
   }

   /// <summary>
   /// The roll is an int from 0 to 99 stored as a float. Values 31 to 99 (69 of 100) draw from the
   /// priority list, and 0 to 30 from the second list. Starting from the current mode forces at
   /// least one draw, and drawing repeats until the result differs from the current mode.
   /// </summary>
   private GameModes GetRandomMode() {
      float rand = Random.Range(0,100);

      GameModes ret = (GameModes)GameScene.instance.GetCurrentMode();

      if(rand > 30) {
         while((int)ret == GameScene.instance.GetCurrentMode()) {
            Debug.Log("ret: " + ret + "_" + GameScene.instance.GetCurrentMode());
            int randomModeIndex = Random.Range(0,listOfModesToPrioritize.Count);
            ret = listOfModesToPrioritize[randomModeIndex];
            
         }
      } else {
         while((int)ret == GameScene.instance.GetCurrentMode()) {
            Debug.Log("ret: " + ret + "_" + GameScene.instance.GetCurrentMode());
            int randomModeIndex = Random.Range(0,listOfModesSecondPriority.Count);
            ret = listOfModesSecondPriority[randomModeIndex];

            
         }
         
      }

      return ret;
   }

   /// <summary>
   /// Only a finished ad pays, through RewardPlayer, using the value ShowButton set for the video
   /// offer, and sends the completion event. Skipped and failed results give nothing.
   /// </summary>
   void AdCallbackhanler(ShowResult result){
        switch (result)
        {
            case ShowResult.Finished:
                // Reward player.
                RewardPlayer();
                ZSingleton<ZAnalytics>.Instance.SendEarnComplete();
                break;
            case ShowResult.Skipped:
                // This option is not normally available for rewarded videos.
                break;
            case ShowResult.Failed:
                break;
        }
   }
}

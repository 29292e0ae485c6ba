/*
 * Plays the reward sequence for earned coins. SpawnCoinGroup adds the coins to the saved "Hit"
 * total and flashes white. Without a trophy, it bursts the coins into a ring that flies off later.
 * With a trophy, it runs TrophyGetAnimation, which updates the badge prefs, flies the trophy to
 * its UI slot and, if the badge tier changed, chains BadgeGetAnimation. IsAnimating also drives a
 * raycast blocker, and both SpawnCoinGroup branches finish by clearing it. The badge sequence
 * waits until its window is deactivated, which ButtonCallback(0) does.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class RewardsCoinAnimation : MonoBehaviour
{
	public static RewardsCoinAnimation Instance;
	[Header("Audio")]
	[SerializeField]
	private AudioClip m_audioCoinGroup;
	[SerializeField]
	private AudioClip m_audioCelebrate, m_PlunkSound;

	/// <summary>
	/// Start offsets for the non-trophy burst, taken in coin order. There are 13 entries, so
	/// m_CoinObjects must not hold more coins than that.
	/// </summary>
	private List<Vector2> m_listOfDirections5 = new List<Vector2> { new Vector2(0f, 106f), 
		new Vector2(95f, -54f), 
		new Vector2(95f, 51f), 
		new Vector2(-95f, -54f), 
		new Vector2(-95f, 51f), 
		new Vector2(-4f, -3.5f), new Vector2(-5f, 0f), new Vector2(-4f, 3.5f), new Vector2(0f, -4f), new Vector2(-1f, 3f), new Vector2(-7f, 3f), new Vector2(-1f, 0f), new Vector2(-7f, 0f) };
	private List<Vector2> m_listOfDirections10 = new List<Vector2> { new Vector2(0f, 84f), 
		new Vector2(88f, 55f), 
		new Vector2(-88f, 55f), 
		new Vector2(88f,-75f), 
		new Vector2(-88f, -75f) };

	[Space]
	[SerializeField]
	private CoinParticle[] m_CoinObjects;
	[Header("UI Components")]
	[SerializeField]
	private Image m_RaycastBlocker;
	[SerializeField]
	private ParticleSystem m_objParticleSystemFx;
	[SerializeField]
	private Image m_objDarkOverlay, m_objWhiteOverlay;
	[SerializeField]
	private Text m_getCoinsText;
	[Space]
	[SerializeField]
	private RewardDescScript m_RewardDesc;
	[Header("Trophy")]
	[SerializeField]
	private Text m_TrophyNumText;
	[SerializeField]
	private CanvasGroup m_NewTrophyWindow;
	[SerializeField]
	private Transform m_trophyTransform;
	/// <summary>
	/// Captured once by CheckForInit, so every replay starts the trophy and badge from their first
	/// positions after earlier runs have moved them away.
	/// </summary>
	private Vector2 m_normalTrophyPos;
	[SerializeField]
	private Transform m_referenceUITrophy;
	[SerializeField]
	private Transform m_TrophyLights;
	[Header("Badge")]
	[SerializeField]
	private Transform m_BadgeWindowObj;
	[SerializeField]
	private Image m_BadgeImageComponent;
	[SerializeField]
	private Transform m_BadgeLights;
	[SerializeField]
	private Transform m_BadgeGetRect;
	[SerializeField]
	private CanvasGroup m_badgeCanvasGroup;
	[SerializeField]
	private CanvasGroup m_badgeButtonsGroup;
	[SerializeField]
	private Transform m_BadgeReferenceRect;
	private Vector2 m_normalBadgePos;
	/// <summary>
	/// Set only after the badge buttons finish fading in; until then ButtonCallback ignores
	/// presses.
	/// </summary>
	private bool m_badgeButtonOn;

	private bool m_isInit;

	/// <summary>
	/// Amount shown as "+N" by AnimateReceivedCoins.
	/// </summary>
	private int m_currentCoinsReceived;

	private bool m_isAnimating;
	/// <summary>
	/// Setting this also enables or disables the raycast blocker image, so input under the overlay
	/// is swallowed while a sequence runs.
	/// </summary>
	public bool IsAnimating{
		get{return m_isAnimating;}
		set{
			m_isAnimating = value;
			m_RaycastBlocker.enabled = value;
		}
	}

	// Use this for initialization
	void Start()
	{
		Instance = this;
		IsAnimating = false;
	}

	/// <summary>
	/// Must run before any sequence moves the trophy or badge; SpawnCoinGroup calls it first.
	/// </summary>
	void CheckForInit(){
		if(!m_isInit){
			m_normalTrophyPos = m_trophyTransform.transform.position;
			m_normalBadgePos = m_BadgeGetRect.transform.position;
			m_isInit = true;
		}
	}

	/// <summary>
	/// The coins are credited to the saved total immediately, before any animation plays.
	/// </summary>
	public void SpawnCoinGroup(int _coinValue = 100, bool _hasTrophy = false)
	{
		CheckForInit();
		IsAnimating = true;

		StartCoroutine("WhiteFlashSequence");

		m_objParticleSystemFx.gameObject.SetActive(true);
		// Stop followed by Play restarts the burst even if a previous one is still emitting.
		m_objParticleSystemFx.Stop();
		m_objParticleSystemFx.Play();
		ResetCoins();

		SetCoinsReceived(_coinValue);
		m_trophyTransform.gameObject.SetActive(_hasTrophy);

		if(_hasTrophy)
		{
			ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.WinSpacey);
			StartCoroutine(TrophyGetAnimation());
			// Fully opaque black overlay for a trophy, and opaque light grey for a plain coin
			// reward.
			m_objDarkOverlay.color = GameScene.instance.getHexColor ("000000FF");
		}
		else
		{
			AnimateReceivedCoins();
			int _cIdx = 0;
			// Each coin has its tween cancelled, is placed at the next offset at scale 0.6 and is
			// shown; the captured _cIdx advances once per coin.
			SetCoinsAction((_c)=>
			{
				float _setScale = .6f;
				LeanTween.cancel(_c.gameObject);
				_c.transform.localPosition = m_listOfDirections5[_cIdx];
				_c.transform.localScale = new Vector3(_setScale, _setScale);
				_c.gameObject.SetActive(true);
				_cIdx++;
			});
			// After 1.2 s, the same delay AnimateReceivedCoins uses before shrinking its text, the
			// coins fly off and IsAnimating is later cleared.
			LeanTween.delayedCall(1.2f,()=>{StartCoinMovement();});
			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCoinGroup);
			m_objDarkOverlay.color = GameScene.instance.getHexColor ("C3C3C3FF");
		}
	}

	void SetCoinsReceived(int _getCoins){
		// For example, 250 saved plus 100 gives 350, which is stored and copied into GameScene.
		int _addUp = PlayerPrefs.GetInt("Hit") + _getCoins;
		PlayerPrefs.SetInt("Hit", _addUp);
		GameScene.instance.m_currentHits = _addUp;
		m_currentCoinsReceived = _getCoins;
	}

	public void AnimateReceivedCoins(){
		m_getCoinsText.text = "+" + m_currentCoinsReceived.ToString();

		// Pops the text in from zero scale, then removes it after 1.2 s.
		m_getCoinsText.transform.localScale = Vector3.zero;
		LeanTween.cancel(m_getCoinsText.gameObject);
		LeanTween.scale(m_getCoinsText.gameObject, new Vector3(1f,1f,1f), 0.1f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.delayedCall(1.2f, RemoveCoinsReceived);
	}

	public void RemoveCoinsReceived(){
		LeanTween.cancel(m_getCoinsText.gameObject);
		LeanTween.scale(m_getCoinsText.gameObject, Vector3.zero, 0.1f).setEase(LeanTweenType.easeInOutSine);
		// Also hides the dark overlay that ResetCoins turned on.
		m_objDarkOverlay.gameObject.SetActive(false);
	}

	/// <summary>
	/// Every coin moves at speed 1. With _EndRewardAnimation set, IsAnimating clears 1.3 s later;
	/// otherwise it, and the blocker, are left as they are.
	/// </summary>
	public void StartCoinMovement(bool _EndRewardAnimation = true){
		float _speed = 1f;
		SetCoinsAction((_c)=>
		{
			_c.MoveCoin(_speed, true);
		});
		if(_EndRewardAnimation)
		{
			LeanTween.delayedCall(1.3f,()=>
			{
				IsAnimating = false;
			});
		}
	}

	/// <summary>
	/// Returns the coins to the centre, turns on the overlay, text and particle objects, and hides
	/// the reward description.
	/// </summary>
	void ResetCoins(){
		SetCoinsAction((_c) =>
			{
				_c.transform.localPosition = Vector3.zero;
			});
		m_objDarkOverlay.gameObject.SetActive(true);
		m_getCoinsText.gameObject.SetActive(true);
		m_objParticleSystemFx.gameObject.SetActive(true);
		m_RewardDesc.gameObject.SetActive(false);
	}

	void SetCoinsAction(Action<CoinParticle> _setAction){
		foreach (CoinParticle _CoinParticle in m_CoinObjects) 
		{
			_setAction.Invoke(_CoinParticle);
		}
	}

	/// <summary>
	/// Shows the white overlay for 0.05 s as a flash.
	/// </summary>
	IEnumerator WhiteFlashSequence(){
		m_objWhiteOverlay.gameObject.SetActive(true);
		yield return new WaitForSeconds(.05f);
		m_objWhiteOverlay.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reads the tier saved by SetNextTrophyObjective and copies it into GameScene. It then drops
	/// the window from 100 units above while fading it in, pops the badge and its lights, and fades
	/// in the buttons. After that it waits for the window to close, flies the badge into its
	/// reference slot and ends the sequence.
	/// </summary>
	IEnumerator BadgeGetAnimation(){
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCoinGroup);
		m_badgeCanvasGroup.alpha = 0f;
		LeanTween.cancel(m_BadgeGetRect.gameObject);
		int _badgeIndex = PlayerPrefs.GetInt("BadgeIndex");
		GameScene.instance.m_currentBadgeIndex = _badgeIndex;
		m_BadgeImageComponent.sprite = GameScene.instance.BadgeButtonUI.getBadgeSprite(_badgeIndex);
		GameScene.instance.BadgeLeaderboard();
		StartCoroutine(WhiteFlashSequence());
		m_objDarkOverlay.gameObject.SetActive(true);
		m_BadgeWindowObj.gameObject.SetActive(true);
		m_BadgeGetRect.gameObject.SetActive(true);
		m_BadgeGetRect.position = m_normalBadgePos;
		m_BadgeGetRect.localScale = Vector2.zero;
		m_BadgeLights.localScale = Vector2.zero;
		m_badgeButtonOn = false;
		m_badgeButtonsGroup.alpha = 0f;
		Vector2 _getPos = m_BadgeWindowObj.transform.position;
		_getPos.y += 100f;
		m_BadgeWindowObj.transform.position = _getPos;
		LeanTween.moveY(m_BadgeWindowObj.gameObject, _getPos.y - 100f, 0.5f).setEase(LeanTweenType.easeOutSine);
		// Moving at 4 alpha per second reaches 1 in about 0.25 s; the yield comes before each
		// step, so it advances once per frame.
		while(m_badgeCanvasGroup.alpha < 1){
			yield return new WaitForEndOfFrame();
			m_badgeCanvasGroup.alpha = Mathf.MoveTowards(m_badgeCanvasGroup.alpha, 1f, Time.deltaTime * 4);
		}
		yield return new WaitForSeconds(0.2f);
		LeanTween.scale(m_BadgeGetRect.gameObject, Vector2.one, 0.5f).setEase(LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds(0.25f);
		LeanTween.scale(m_BadgeLights.gameObject, Vector2.one, 0.75f).setEase(LeanTweenType.easeOutQuad);
		yield return new WaitForSeconds(0.75f);
		while(m_badgeButtonsGroup.alpha < 1){
			yield return new WaitForEndOfFrame();
			m_badgeButtonsGroup.alpha = Mathf.MoveTowards(m_badgeButtonsGroup.alpha, 1f, Time.deltaTime * 4);
		}
		m_badgeButtonOn = true;

		// Holds here until the badge window is deactivated.
		yield return new WaitUntil(()=> { return(!m_BadgeWindowObj.gameObject.activeInHierarchy); });
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.spaceSwoosh);
		m_objDarkOverlay.gameObject.SetActive(false);

		float _badgeMoveTime = 0.5f;
		LeanTween.move(m_BadgeGetRect.gameObject, m_BadgeReferenceRect.position, _badgeMoveTime).setEase(LeanTweenType.easeInOutSine);
		LeanTween.scale(m_BadgeGetRect.gameObject, new Vector2(0.1f, 0.1f), _badgeMoveTime).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(_badgeMoveTime);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.plunkBlip);
		GameScene.instance.DisplayCoins(true);
		m_BadgeGetRect.gameObject.SetActive(false);
		// Pulses the slot to 1.65 and back; NormalizeReferenceUIScale sets it back to 1.
		LeanTween.scale(m_BadgeReferenceRect.gameObject, new Vector2(1.65f, 1.65f), 0.5f).setEase(LeanTweenType.easeInOutSine).setRepeat(2).setLoopPingPong();
		GameScene.instance.BadgeButtonUI.refreshBadgeUI();
		yield return new WaitForSeconds(1f);
		EndAnimationFinal();
	}

	/// <summary>
	/// Maps the total trophy count, plus one when _setAdditive is set, to a badge tier saved as
	/// "BadgeIndex": 0 below 5, 1 from 5, 2 from 50, 3 from 100, 4 from 150 and 5 from 200. For
	/// example, 49 + 1 = 50 gives tier 2.
	/// </summary>
	public void SetNextTrophyObjective(bool _setAdditive = true){
		int _getTotalTrophies = GameScene.instance.getTotalTrophies;
		int _addAmount = (_setAdditive)? 1: 0;
		_getTotalTrophies += _addAmount;
		// The count shown for the current mode adds one unless m_winTrophyNoInterrupt is set.
		m_TrophyNumText.text = (GameScene.instance.TrophiesCount[GameScene.instance.GetCurrentMode()] + ((GameScene.instance.m_winTrophyNoInterrupt) ? 0 : 1)).ToString();
		if(_getTotalTrophies >= 200){
			PlayerPrefs.SetInt("BadgeIndex",5);
		}else if(_getTotalTrophies >= 150){
			PlayerPrefs.SetInt("BadgeIndex",4);
		}else if(_getTotalTrophies >= 100){
			PlayerPrefs.SetInt("BadgeIndex",3);
		}else if(_getTotalTrophies >= 50){
			PlayerPrefs.SetInt("BadgeIndex",2);
		}else if(_getTotalTrophies >= 5){
			PlayerPrefs.SetInt("BadgeIndex",1);
		}else{
			PlayerPrefs.SetInt("BadgeIndex",0);
		}

		int _getBadgeIndex = PlayerPrefs.GetInt("BadgeIndex");
		// The first time a tier is reached, "specialBottle" plus (tier - 1) is written (tier 2
		// writes "specialBottle1"), CoinMultiplier rises by one and that tier's badge coins are
		// credited; the HasKey check stops a repeat grant.
		if(_getBadgeIndex > 0)
		{
			int _idx = _getBadgeIndex - 1;
			string _setKey = "specialBottle" + _idx.ToString();
			if(!PlayerPrefs.HasKey(_setKey))
			{
				PlayerPrefs.SetInt(_setKey, 1);
				PlayerPrefs.SetInt("CoinMultiplier", PlayerPrefs.GetInt("CoinMultiplier") + 1);
				PlayerPrefs.SetInt("Hit", PlayerPrefs.GetInt("Hit") + GameScene.instance.getBadgeCoinsAmount(_getBadgeIndex - 1));
				GameScene.instance.m_currentHits = PlayerPrefs.GetInt("Hit");
			}
		}
		// Posts the total without the added one.
		ZSingleton<ZPlatformCenterMgr>.Instance.PostScore(GameScene.instance.getTotalTrophies, "YOUR_LEADERBOARD_ID");
	}

	/// <summary>
	/// Updates the badge prefs first, adding one unless m_winTrophyNoInterrupt is set. It then
	/// drops the trophy window from 200 units above while fading it in, pops the trophy and its
	/// lights, and flies the trophy to m_referenceUITrophy while shrinking it to 0.1.
	/// </summary>
	IEnumerator TrophyGetAnimation(){
		ZSingleton<ZAudioMgr>.Instance.StopSFX(AudioClips.masterFlipTune);
		SetNextTrophyObjective(!GameScene.instance.m_winTrophyNoInterrupt);
		m_getCoinsText.gameObject.SetActive(false);
		m_trophyTransform.position = m_normalTrophyPos;
		m_trophyTransform.localScale = Vector2.one;
		m_NewTrophyWindow.gameObject.SetActive(true);
		m_NewTrophyWindow.alpha = 0f;
		m_TrophyLights.localScale = Vector2.zero;
		m_trophyTransform.localScale = Vector2.zero;
		LeanTween.cancel(m_NewTrophyWindow.gameObject);
		LeanTween.cancel(m_trophyTransform.gameObject);
		Vector2 _setPos = m_NewTrophyWindow.transform.position;
		_setPos.y += 200f;
		m_NewTrophyWindow.transform.position = _setPos;
		LeanTween.moveY(m_NewTrophyWindow.gameObject, _setPos.y - 200f, 0.75f).setEase(LeanTweenType.easeOutSine);
		while(m_NewTrophyWindow.alpha < 1){
			yield return new WaitForEndOfFrame();
			m_NewTrophyWindow.alpha = Mathf.MoveTowards(m_NewTrophyWindow.alpha, 1f, Time.deltaTime * 4);
		}
		LeanTween.scale(m_trophyTransform.gameObject, Vector2.one, 1f).setEase(LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds(0.5f);
		LeanTween.scale(m_TrophyLights.gameObject, Vector2.one, 1.75f).setEase(LeanTweenType.easeOutQuint);
		yield return new WaitForSeconds(1.5f);
		GameScene.instance.NextTrophyPanel.DisappearNotification();
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.spaceSwoosh);
		m_NewTrophyWindow.gameObject.SetActive(false);
		m_objDarkOverlay.gameObject.SetActive(false);
		float _trophyMoveTime = 0.5f;
		LeanTween.move(m_trophyTransform.gameObject, m_referenceUITrophy.position, _trophyMoveTime).setEase(LeanTweenType.easeInOutSine);
		LeanTween.scale(m_trophyTransform.gameObject, new Vector2(0.1f, 0.1f), _trophyMoveTime).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(_trophyMoveTime);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.plunkBlip);
		m_trophyTransform.gameObject.SetActive(false);
		LeanTween.scale(m_referenceUITrophy.gameObject, new Vector2(1.65f, 1.65f), 0.5f).setEase(LeanTweenType.easeInOutSine).setRepeat(2).setLoopPingPong();
		GameScene.instance.BadgeButtonUI.refreshBadgeUI();
		GameScene.instance.NextTrophyPanel.RefreshTrophyStatus();
		if(GameScene.instance.NextTrophyPanel.gameObject.activeInHierarchy){
			// The 2 s wait before sending the panel off happens only while the panel is visible.
			yield return new WaitForSeconds(2f);
			GameScene.instance.NextTrophyPanel.returnToOffPos(false);
		}
		// If GameScene's badge index differs from the one just saved, BadgeGetAnimation runs,
		// copies the new index and finishes the sequence itself; otherwise the sequence ends here.
		if(GameScene.instance.m_currentBadgeIndex != PlayerPrefs.GetInt("BadgeIndex")){
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(BadgeGetAnimation());
		}else{
			EndAnimationFinal();
		}
	}

	/// <summary>
	/// When m_winTrophyNoInterrupt is set, clears it and has GameScene set up the level before
	/// input is released.
	/// </summary>
	void EndAnimationFinal(){
		if(GameScene.instance.m_winTrophyNoInterrupt)
		{
			GameScene.instance.m_winTrophyNoInterrupt = false;
			GameScene.instance.SetupLevel();
		}
		IsAnimating = false;
	}

	/// <summary>
	/// Index 0 closes the badge window, which lets BadgeGetAnimation continue; 1 shares a photo; 2
	/// opens the leaderboard; any other index only plays the sound.
	/// </summary>
	public void ButtonCallback(int _getIndex){
		if(!m_badgeButtonOn){
			return;
		}
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown);
		switch(_getIndex)
		{
			case 0:
				m_BadgeWindowObj.gameObject.SetActive(false);
				break;
			case 1:
				GameScene.instance.SharePhoto();
				break;
			case 2:
				ZSingleton<ZPlatformCenterMgr>.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
				break;
		}

	}

	/// <summary>
	/// Restores scale 1 on both reference targets after their pulse tweens.
	/// </summary>
	public void NormalizeReferenceUIScale(){
		m_referenceUITrophy.localScale = Vector2.one;
		m_BadgeReferenceRect.localScale = Vector2.one;
	}
}

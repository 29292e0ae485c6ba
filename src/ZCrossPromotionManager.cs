/*
 * Shows a cross-promotion panel filled from a Tapdaq native ad and fades it in and out. Once the
 * Tapdaq config loads, a square native ad is requested for the crosspromo tag; when it arrives its
 * texture becomes the panel's sprite, an impression is sent, and a coroutine waits for the game to
 * reach START before fading in. Closing by button or Escape fades out, while opening records a
 * click and hides it at once. The raycaster, the interaction flag and optionally the time scale
 * switch together around each fade.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using managers;

/// <summary>
/// Both required components are fetched in Reset, and the raycaster is toggled on each show and
/// hide.
/// </summary>
[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(GraphicRaycaster))]
public class ZCrossPromotionManager : ZSingleton<ZCrossPromotionManager> {
	#region Variables
		#region UI Components
	[Space]
	[Header("UI Components")]
	[SerializeField]
	private CanvasGroup m_CanvasGroup;
	[SerializeField]
	private Canvas m_CanvasComponent;

	[SerializeField]
	private Image m_ImageComponent;
	[SerializeField]
	private GraphicRaycaster m_GraphicRaycaster;
		#endregion

		#region Game Objects
	[Header("Game Objects")]
	[SerializeField]
	private GameObject m_CrossPromoPanel;
		#endregion

		#region Various
	[Header("Various")]
	[SerializeField]
	private bool m_isUnscaledDeltatime;

	/// <summary>
	/// When set, time is frozen during the panel and the fade uses unscaled time, so it still
	/// advances at a time scale of zero.
	/// </summary>
	[SerializeField]
	private bool m_ZeroTimeScaleIfShow;
		#endregion

	/// <summary>
	/// Starts false and stays false during every fade, so button and Escape input are ignored until
	/// a fade finishes.
	/// </summary>
	private bool m_canInteract;

	private Tapdaq.TDNativeAd m_TDNativeAd;

	private string m_CrossPromoTag = "crosspromo";
	#endregion

	#region Properties
	public bool isCrossPromoVisible {
		get { return m_CrossPromoPanel.activeInHierarchy; }
	}
	#endregion

	#region Methods
	/// <summary>
	/// Assumes child 0 is the panel, its child 0 holds the Image, and the panel carries the
	/// CanvasGroup.
	/// </summary>
	private void Reset() {
		m_GraphicRaycaster = GetComponent<GraphicRaycaster>();
		m_CrossPromoPanel = transform.GetChild(0).gameObject;
		m_ImageComponent = m_CrossPromoPanel.transform.GetChild(0).GetComponent<Image>();

		m_CanvasGroup = m_CrossPromoPanel.GetComponent<CanvasGroup>();

		m_CanvasComponent = gameObject.GetComponent<Canvas>();
		m_CanvasComponent.worldCamera = Camera.main;	
	}

	private void Start() {
		// The raycaster stays off while nothing is shown so the canvas does not take clicks.
		m_GraphicRaycaster.enabled = false;
		
		Tapdaq.AdManager.Init();
	}

	private void OnEnable() 
	{
		Tapdaq.TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
		
		Tapdaq.TDCallbacks.AdAvailable += OnAdAvailable;
	}

	private void OnDisable() 
	{
		Tapdaq.TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;

		Tapdaq.TDCallbacks.AdAvailable -= OnAdAvailable;
	}

	private void OnTapdaqConfigLoaded() 
	{
		Tapdaq.AdManager.LoadNativeAdvertForTag(m_CrossPromoTag, Tapdaq.TDNativeAdType.Square);
	}

	private void OnAdAvailable(Tapdaq.TDAdEvent e) 
	{
		// Only a native ad carrying this manager's own tag is taken; other ad events pass through
		// untouched.
		if(e.adType == "NATIVE_AD" && e.tag == m_CrossPromoTag) 
		{
			m_TDNativeAd = Tapdaq.AdManager.GetNativeAd(Tapdaq.TDNativeAdType.Square, m_CrossPromoTag);

			forceShowCrossPromo();
		}
	}

	private void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && m_CrossPromoPanel.activeInHierarchy) {
			CrossPromoButtonCallback(false);
		}	
	}

	public void forceShowCrossPromo() {
		if(m_TDNativeAd == null)
			return;

		// The texture loads asynchronously; if it comes back null, no sprite, impression or fade
		// follows.
		m_TDNativeAd.LoadTexture(_NativeAd => {
			var _Texture = _NativeAd.texture;
			if(_Texture == null) 
				return;
			
			// Uses the whole texture with a centred pivot at 100 pixels per unit.
			var _CreatedSprite = Sprite.Create(_Texture, new Rect(0.0f, 0.0f, _Texture.width, _Texture.height), new Vector2(0.5f, 0.5f), 100.0f);
			m_ImageComponent.sprite = _CreatedSprite;

			Tapdaq.AdManager.SendNativeImpression(m_TDNativeAd);

			StartCoroutine(CrossPromotionSequence(true));
		});
	}

	/// <summary>
	/// Opening records a click and hides the panel at once without a fade; closing runs the
	/// fade-out.
	/// </summary>
	public void CrossPromoButtonCallback(bool _ToOpen) {
		if(!m_canInteract)
			return;

		if(_ToOpen) {
			Tapdaq.AdManager.SendNativeClick(m_TDNativeAd);
			Unpause();
		} else {
			StartCoroutine(CrossPromotionSequence(false));
		}
	}

	private IEnumerator CrossPromotionSequence(bool _ToShow) {
		// The panel is hidden first, then the fade-in waits until the game scene reports START.
		if(_ToShow) {
			// auto hide cross promo panel
			m_CrossPromoPanel.SetActive(false);
			
			// wait until play button pressed (for game scene)
			yield return new WaitUntil(() => GameScene.instance.m_eState == GAME_STATE.START);
		}

		if(m_ZeroTimeScaleIfShow) {
			Time.timeScale = 0.0f;
		}

		m_GraphicRaycaster.enabled = true;
		m_canInteract = false;

		if(_ToShow) {
			m_CrossPromoPanel.SetActive(true);
			m_CanvasGroup.alpha = 0.0f;
		}

		float _ToAlpha = _ToShow ? 1 : 0;
		
		// Exact equality ends the loop because MoveTowards lands exactly on the target. At 2 units
		// per second a full fade takes half a second, about 30 frames at 60 fps.
		while(m_CanvasGroup.alpha != _ToAlpha) {
			yield return new WaitForEndOfFrame();
			m_CanvasGroup.alpha = Mathf.MoveTowards(m_CanvasGroup.alpha, _ToAlpha, (m_isUnscaledDeltatime || m_ZeroTimeScaleIfShow ? Time.unscaledDeltaTime : Time.deltaTime) * 2.0f);
		}

		// Unpause runs only after a fade-out, so the panel stays active until its alpha reaches
		// zero.
		if(!_ToShow)
			Unpause();

		m_canInteract = true;

		yield return null;
	}

	/// <summary>
	/// Sets the time scale back to 1.0, not to any value it had before the panel showed.
	/// </summary>
	private void Unpause() {
		m_CrossPromoPanel.SetActive(false);
		m_GraphicRaycaster.enabled = false;

		if(m_ZeroTimeScaleIfShow) {
			Time.timeScale = 1.0f;
		}
	}

	#endregion
}

/*
 * Holds inspector-set store URLs, purchase ids, the hashtag and notification texts, and exposes
 * itself through the static instance set in Awake so that other managers can read them. Start
 * enables the ads, rate-us and analytics singletons, fills each game mode's trophy scores from a
 * CSV asset, checks connectivity and clears pending notifications. Pausing the app schedules
 * reminder notifications and resuming clears them. Either direction may then refresh isOnline,
 * subject to the flipped-bottle and m_startInterrupt checks.
 */
using System.Collections;
using System.IO;
using System.Net;
using UnityEngine;

public class ZGameMgr : MonoBehaviour
{
	public static ZGameMgr instance;

	[SerializeField]
	private TextAsset m_TrophiesTuningCsv;

	public int NOTIFICATION_ID;

	public string RATEUS_URL_IOS;

	public string RATEUS_URL_ANDROID;

	public string FOLLOWUS_URL_IOS;

	public string FOLLOWUS_URL_ANDROID;

	public string LIKEUS_URL_IOS;

	public string LIKEUS_URL_ANDROID;

	public string SUBSCRIBE_URL_IOS;

	public string SUBSCRIBE_URL_ANDROID;

	public string FOLLOWTWITCH_URL_IOS;

	public string FOLLOWTWITCH_URL_ANDROID;

	public string MOREGAMES_URL_IOS;

	public string MOREGAMES_URL_ANDROID;

	public string BANNER_URL_IOS;

	public string BANNER_URL_ANDROID;

	public string INTERSTITIAL_URL_IOS;

	public string INTERSTITIAL_URL_ANDROID;

	public string CROSS_PROMO_ADS_ANDROID;

	public string CROSS_PROMO_ADS_IOS;

	[Space]
	[Header("In App Ids")]
	public string IAP_ID_REMOVEADS;

	public string IAP_ID_COIN1;

	public string IAP_ID_COIN2;

	public string IAP_ID_COIN3;

	public string IAP_ID_COIN4;

	public string IAP_ID_COIN5;

	public string IAP_ID_COIN6;

	public string IAP_ID_CLASSICBOTTLES;

	public string IAP_ID_FOODBOTTLES;

	public string IAP_ID_GAMERBOTTLES;

	public string IAP_ID_MANMADEBOTTLES;

	public string IAP_ID_FANTASYBOTTLES;

	[Space]
	public string GAME_HASHTAG;

	public string INSTANT_NOTIFICATION_MESSAGE;

	public string NOTIFICATION_MESSAGE;

	public int NOTIFICATION_TIME;

	public int UPDATE_NUMBER;

	public bool isPause;

	public bool isOnline;

	/// <summary>
	/// When this is true, the next pause or resume skips the online refresh and resets the flag.
	/// </summary>
	public bool m_startInterrupt;

	private void Awake()
	{
		instance = this;
		Application.targetFrameRate = 60;
		isPause = false;
		m_startInterrupt = false;
	}

	private void Start()
	{
		InitializeManagers();
		// Row j fills gameModes[j]. The first cell is skipped and each later cell is parsed as an
		// int, so "A,10,25,50" gives [10,25,50]. The asset must not have more rows than there are
		// game modes.
		string[] rows = m_TrophiesTuningCsv.text.Split('\n');
		var gameModes = ZSingleton<GameModesController>.Instance.m_gameModes;
		for (int j = 0; j < rows.Length; j++)
		{
			var trophyScores = gameModes[j].m_trophyScores;
			string[] cells = rows[j].Split(',');
			trophyScores.Clear();
			for (int k = 1; k < cells.Length; k++)
			{
				
				trophyScores.Add(int.Parse(cells[k]));
			}
		}
		RefreshInternet();
		ZSingleton<ZNotificationMgr>.Instance.ClearNotifications();
	}

	private void InitializeManagers()
	{
		ZSingleton<ZAdsMgr>.Instance.enabled = true;
		ZSingleton<ZRateUsMgr>.Instance.enabled = true;
		ZSingleton<ZAnalytics>.Instance.enabled = true;
	}

	public void Resume()
	{
		Time.timeScale = 1f;
		isPause = false;
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// Schedules one reminder at 120 plus six at multiples 1, 4, 12, 20, 28 and 34 of
			// NOTIFICATION_TIME; with NOTIFICATION_TIME set to 10, those six are at 10, 40, 120,
			// 200, 280 and 340.
			ZSingleton<ZNotificationMgr>.Instance.AddNotification(instance.INSTANT_NOTIFICATION_MESSAGE, 120);
			ZSingleton<ZNotificationMgr>.Instance.AddNotification(instance.NOTIFICATION_MESSAGE, instance.NOTIFICATION_TIME);
			ZSingleton<ZNotificationMgr>.Instance.AddNotification(instance.NOTIFICATION_MESSAGE, instance.NOTIFICATION_TIME * 4);
			ZSingleton<ZNotificationMgr>.Instance.AddNotification(instance.NOTIFICATION_MESSAGE, instance.NOTIFICATION_TIME * 12);
			ZSingleton<ZNotificationMgr>.Instance.AddNotification(instance.NOTIFICATION_MESSAGE, instance.NOTIFICATION_TIME * 20);
			ZSingleton<ZNotificationMgr>.Instance.AddNotification(instance.NOTIFICATION_MESSAGE, instance.NOTIFICATION_TIME * 28);
			ZSingleton<ZNotificationMgr>.Instance.AddNotification(instance.NOTIFICATION_MESSAGE, instance.NOTIFICATION_TIME * 34);
		}
		else
		{
			ZSingleton<ZNotificationMgr>.Instance.ClearNotifications();
		}
		// A pause while isFlipped is 1 does nothing more. Otherwise the refresh is deferred 0.01 s
		// through LeanTween, unless m_startInterrupt is set, in which case that one refresh is
		// skipped and the flag is cleared.
		if (pauseStatus && WaterBottle.Instance.isFlipped == 1)
		{
		}
		else if (!m_startInterrupt)
		{
			LeanTween.delayedCall(0.01f, FocusRoutine);
		}
		else
		{
			m_startInterrupt = false;
		}
	}

	private void FocusRoutine()
	{
		instance.RefreshInternet();
	}

	public void RefreshInternet()
	{
		CheckInternetReachability();
	}

	private void CheckInternetReachability()
	{
		// This only reports whether a network interface is available, not whether a server
		// answers.
		switch (Application.internetReachability)
		{
		case NetworkReachability.NotReachable:
			isOnline = false;
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			isOnline = true;
			break;
		default:
			isOnline = false;
			break;
		}
	}

	private IEnumerator CheckInternet()
	{
		// The body has no yield, so it runs immediately. An empty string means the request threw
		// or returned a non-2xx status.
		string html = GetHtmlFromUri("http://google.com");
		if (html == string.Empty)
		{
			isOnline = false;
		}
		else if (!html.Contains("schema.org/WebPage"))
		{
			isOnline = false;
		}
		else
		{
			isOnline = true;
		}
		return null;
	}

	private string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(resource);
		httpWebRequest.Timeout = 5000;
		try
		{
			using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
			{
				if ((int)httpWebResponse.StatusCode >= 200 && (int)httpWebResponse.StatusCode < 299)
				{
					using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
					{
						// Only the first 80 characters are read, so the marker check sees just
						// that prefix; any slots left unfilled stay '\0' and are appended too.
						char[] buffer = new char[80];
						streamReader.Read(buffer, 0, buffer.Length);
						foreach (char c in buffer)
						{
							html += c;
						}
					}
				}
			}
		}
		catch
		{
			return string.Empty;
		}
		return html;
	}
}

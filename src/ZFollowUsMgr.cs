/*
 * Opens social and promotion links taken from the Android URL fields of ZGameMgr.instance, and
 * shares a screenshot through the native share sheet. The "followus" PlayerPrefs entry is loaded
 * into isFollowUs on Start, and it is set to 99 once the player accepts the follow-us dialog.
 * Sharing spans several frames. ShareScreenshotWithText requests a capture. The
 * ScreenshotWriteCheck coroutine then polls until the file is on disk. Finally
 * ShareScreenshotRoutine hands the file to ZNativeShare and stops the polling.
 */
using System.Collections;
using System.IO;
using UnityEngine;
public class ZFollowUsMgr : ZSingleton<ZFollowUsMgr>
{
	private string m_screenshotText;

	private string m_screenshotPath;

	public string ScreenshotName = "archereagle_screenshot.png";

	public int isFollowUs;

	private int m_currentTries;


	private void Start()
	{
		// A stored 0 means the dialog has not been accepted; OnShowFollowUsClose writes 99.
		if (!PlayerPrefs.HasKey("followus"))
		{
			PlayerPrefs.SetInt("followus", 0);
		}
		isFollowUs = PlayerPrefs.GetInt("followus");
	}

	public void MoreGames()
	{
		Application.OpenURL(ZGameMgr.instance.MOREGAMES_URL_ANDROID);
	}

	public void LikeUs()
	{
		Application.OpenURL(ZGameMgr.instance.LIKEUS_URL_ANDROID);
	}

	public void LikeFbPage()
	{
		string pageId = "YOUR_FACEBOOK_PAGE_ID";
		Application.OpenURL("fb://page/" + pageId);
	}

	public void FollowInstagram()
	{
	}

	public void FollowTwitch()
	{
		Application.OpenURL(ZGameMgr.instance.FOLLOWTWITCH_URL_ANDROID);
	}

	public void Subscribe()
	{
		Application.OpenURL(ZGameMgr.instance.SUBSCRIBE_URL_ANDROID);
	}

	public void FollowUs()
	{
		Application.OpenURL(ZGameMgr.instance.FOLLOWUS_URL_ANDROID);
	}

	public void ShowFollowUs()
	{
		MobileNativeDialog dialog = new MobileNativeDialog("Follow Us!", "Join the fun by posting with #makeprisaveleagle hashtag");
		dialog.OnComplete += OnShowFollowUsClose;
	}

	private void OnShowFollowUsClose(MNDialogResult result)
	{
		switch (result)
		{
		case MNDialogResult.YES:
			Application.OpenURL(ZGameMgr.instance.FOLLOWUS_URL_ANDROID);
			// The value is saved at once so the accepted state survives a restart; NO leaves the
			// stored value unchanged.
			isFollowUs = 99;
			PlayerPrefs.SetInt("followus", isFollowUs);
			break;
		case MNDialogResult.NO:
			break;
		}
	}

	public void Share()
	{
		ShareScreenshotWithText(string.Empty);
		UnityEngine.Debug.Log("FollowUsShare");
	}

	public void ShareScreenshotWithText(string text)
	{
		UnityEngine.Debug.Log("ShareScreenshotWithText");
		m_screenshotText = text;
		// This path matches where Unity writes a capture given only a file name on mobile, which
		// is the file the poll waits for.
		m_screenshotPath = Application.persistentDataPath + "/" + ScreenshotName;
		// Deleting the previous capture keeps File.Exists from seeing an old image before the new
		// one is written, since the capture is written after this frame renders; deleting a
		// missing file does not throw.
		File.Delete(m_screenshotPath);
		ScreenCapture.CaptureScreenshot(ScreenshotName);
		StartCoroutine("ScreenshotWriteCheck");
	}

	private IEnumerator ScreenshotWriteCheck()
	{
		while (true)
		{
			// Checks every 0.5 s. Once the file appears, the share runs and the StopCoroutine in
			// ShareScreenshotRoutine ends this loop, which would otherwise share again on the next
			// frame.
			if (File.Exists(m_screenshotPath))
			{
				UnityEngine.Debug.Log("ScreenshotWriteCheckExists");
				ShareScreenshotRoutine();
				yield return null;
			}
			else
			{
				UnityEngine.Debug.Log("ScreenshotWriteCheckExistsNot");
				yield return new UnityEngine.WaitForSeconds(0.5f);
			}
		}
	}

	private void ShareScreenshotRoutine()
	{
		UnityEngine.Debug.Log("ShareScreenshotRoutine");
		ZNativeShare.Share(m_screenshotText, m_screenshotPath, string.Empty, ZGameMgr.instance.GAME_HASHTAG, "image/png", true, "Select sharing app");
		// Stopping by name matches the string-based StartCoroutine and halts every coroutine of
		// that name on this component.
		StopCoroutine("ScreenshotWriteCheck");
	}

	private IEnumerator AndroidShare(string shareText, string imagePath, string url, string subject = "")
	{
		UnityEngine.Debug.Log("AndroidShare");
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", new object[1]
		{
			intentClass.GetStatic<string>("ACTION_SEND")
		});
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", new object[1]
		{
			"file://" + imagePath
		});
		intentObject.Call<AndroidJavaObject>("putExtra", new object[2]
		{
			intentClass.GetStatic<string>("EXTRA_STREAM"),
			uriObject
		});
		intentObject.Call<AndroidJavaObject>("setType", new object[1]
		{
			"image/png"
		});
		intentObject.Call<AndroidJavaObject>("putExtra", new object[2]
		{
			intentClass.GetStatic<string>("EXTRA_TEXT"),
			shareText
		});
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", new object[2]
		{
			intentObject,
			subject
		});
		currentActivity.Call("startActivity", new object[1]
		{
			chooser
		});
		return null;
	}

	public void Share(string shareText, string imagePath, string url, string subject = "")
	{
	}
}

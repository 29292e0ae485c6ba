/*
 * Tracks in the rateus PlayerPrefs key whether the player has rated the game, and shows a native
 * rating dialog with store links taken from ZGameMgr. A RATED result stores 99 there; remind and
 * decline leave the key unchanged.
 */
using UnityEngine;

public class ZRateUsMgr : ZSingleton<ZRateUsMgr>
{
	//public
	public int isRateUs;

	//private
	private int m_currentTries;

	// Use this for initialization
	void Start ()
	{
		// Seeds the key with 0 on first run, so isRateUs reads 0 until the player rates.
		if(!PlayerPrefs.HasKey("rateus"))
		{
			PlayerPrefs.SetInt ("rateus", 0);
		}

		isRateUs = PlayerPrefs.GetInt ("rateus");
	}

	public void RateUs ()
	{
		Application.OpenURL(ZGameMgr.instance.RATEUS_URL_ANDROID);
	}

	public void ShowRateUs ()
	{
		MobileNativeRateUs dialog = new MobileNativeRateUs ("Like this game?", "Please rate to support future updates!");
        dialog.SetAndroidAppUrl(ZGameMgr.instance.RATEUS_URL_ANDROID);
        dialog.SetAppleId(ZGameMgr.instance.RATEUS_URL_IOS);
        dialog.Start();

        dialog.OnComplete += OnRatePopUpClose;
	}

    private void OnRatePopUpClose(MNDialogResult result)
    {
        //parsing result
        switch (result)
        {
            case MNDialogResult.RATED:
                new MobileNativeMessage("Message", result + " Thank you for rating us!");
                isRateUs = 99;
                PlayerPrefs.SetInt("rateus", isRateUs);
                break;
            case MNDialogResult.REMIND:
                break;
            case MNDialogResult.DECLINED:
                break;
        }
    }
}

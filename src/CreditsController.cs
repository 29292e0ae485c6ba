/*
 * Controls the credits screen. Enabling it turns the upper-left button into a return button, sets
 * the banner to CREDITS and hides the trophy badge UI. ButtonCallback plays a click sound first.
 * Index 0 then undoes those changes and restores the settings button, and indices 1 to 4 open a
 * social media page.
 */
using UnityEngine;

public class CreditsController : MonoBehaviour
{
	enum Socials
	{
		Twitter,
		Facebook,
		Twitch,
		YouTube,		
	}
	
	private void OnEnable()
	{
		GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Return, delegate {
			ButtonCallback(0);
		});
		GameScene.instance.m_textModeBanner.text = "CREDITS";
		GameScene.instance.trophyBadgeUIVisible = false;
	}

	public void ButtonCallback(int _getIndex)
	{
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1f);
		// Indices outside 0 to 4 only play the sound.
		switch(_getIndex)
		{
			case 0:
				{
					// Deactivating the screen means OnEnable runs again, re-applying the credits
					// setup, the next time the screen is shown.
					gameObject.SetActive(false);
					GameScene.instance.trophyBadgeUIVisible = true;
					GameScene.instance.RefreshModeNameOnTab();
					GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Settings, delegate { 
						GameScene.instance.SettingsMenuVisible(true);
					});

					GameScene.instance.ShowBadgeTutorial();				
					break;
				}
			case 1:
				{
					loadSocialLink(Socials.Twitter);
					break;
				}
			case 2:
				{
					loadSocialLink(Socials.Facebook);
					break;
				}
			case 3:
				{
					loadSocialLink(Socials.Twitch);
					break;
				}
			case 4:
				{
					loadSocialLink(Socials.YouTube);
					break;
				}
		}
	}

	void loadSocialLink(Socials _whichSocial)
	{
		string myURL = string.Empty;

		switch(_whichSocial)
		{
			case Socials.Facebook:
			{
					myURL = "https://www.facebook.com/samplestudio/";
				break;
			}
			case Socials.Twitter:
				{
					myURL = "https://twitter.com/samplestudio";
					break;
				}
			case Socials.Twitch:
				{
					myURL = "https://www.twitch.tv/samplestudio";
					break;
				}
			case Socials.YouTube:
				{
					myURL = "https://www.youtube.com/SampleStudio";
					break;
				}
		}
		Application.OpenURL(myURL);
	}
}

/*
 * Drives the badge button, which shows the current badge sprite and trophy total read from the
 * game scene. Pressing it opens the badges popup, marks the badge tutorial as seen and highlights
 * the button. While highlighted, the divider lines hide and the trophy display moves from the
 * background top UI to the top panel. Start captures the highlight image's original colour before
 * the first setHighlighted call.
 */
using UnityEngine;
using UnityEngine.UI;

public class BadgeMenuUIScript : MonoBehaviour
{
	[SerializeField] Image m_highlightImg;
	Color m_normalColor;
	[SerializeField] Image m_BadgeImage;

	[SerializeField] Text m_totalTrophiesTxt;
	[SerializeField] GameObject[] m_lineDivisions;

	//*** REFERENCES TO BUTTON BADGES
	[Space]
	[SerializeField] Sprite[] m_BadgesImg;
	//*** GET FUNCTIONS
	public Sprite getBadgeSprite(int _getIndex) { return m_BadgesImg[_getIndex]; }

	//*** SETTER FUNCTIONS
	bool setLineVisible
	{
		set
		{
			foreach (GameObject _each in m_lineDivisions)
			{
				_each.SetActive(value);
			}
		}
	}

	public void setHighlighted(bool _isSelected)
	{
		setLineVisible = !_isSelected;
		// The unhighlighted state uses fully transparent white, which hides the image without
		// disabling it.
		m_highlightImg.color = (_isSelected) ? m_normalColor : new Color(1f, 1f, 1f, 0f);
		GameScene.instance.m_BadgesTrophyRect.SetParent((_isSelected) ? GameScene.instance.m_TopPanelRect : GameScene.instance.m_BgTopUi);
	}

	// Use this for initialization
	void Start()
	{
		m_normalColor = m_highlightImg.color;
		setHighlighted(false);  //*** INITIALISE SELECTED COLOR
	}

	public void buttonCallback(int _getIndex)
	{
		if (WaterBottle.Instance != null && WaterBottle.Instance.isFlipped == 1)
		{
			return;
		}

		switch (_getIndex)
		{
			case 0:
				{
					if (!GameScene.instance.PopupObject.m_PopupWindows[0].activeInHierarchy)
					{
						setHighlighted(true);
						GameScene.instance.InitiatePopUp(PopUps.Badges);
						PlayerPrefs.SetInt("badgeTutorial", 1);
						GameScene.instance.m_TrophyBadgeTutorialObj.SetActive(false);
					}
					break;
				}
		}
	}

	public void refreshBadgeUI()
	{
		int _getTotalScoreTrophies = GameScene.instance.getTotalTrophies;
		// The badge index must lie within m_BadgesImg's bounds, or the sprite lookup below throws.
		int _getCurrentBadgeIndex = GameScene.instance.m_currentBadgeIndex;

		//*** UPDATE UI BADGE IMAGE
		m_BadgeImage.sprite = m_BadgesImg[_getCurrentBadgeIndex];

		//*** UPDATE UI TEXT TROPHIES
		m_totalTrophiesTxt.text = _getTotalScoreTrophies.ToString();
	}
}

/*
 * The start, scene 1, the menus part: the home screen's logo and buttons, the mode-select list
 * (its 25 entries generated from a template), the settings screen with its music and sound
 * toggles, the credits screen, the corner button, the cheat panel, the legacy unlock screen (key
 * P) and the menu layout pieces GameScene swaps. Every screen that claims the corner button or
 * freezes play starts inactive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameStart
{
	static partial void BuildMenus()
	{
		// Menu layout pieces: the bottom bar with one menu button and one in-game button (the
		// swappable list alternates menu, in-game), and the two top panels the badge rect moves
		// between.
		GameObject l_bottom = UIObj("BottomButtons", s_canvas);
		Set(s_gameScene, "m_BottomButtonsPanel", l_bottom);
		Set(s_gameScene, "m_SwappableMenuButtons", new GameObject[] { UIObj("MenuButton", l_bottom.transform), UIObj("GameButton", l_bottom.transform) });
		s_gameScene.m_BgTopUi = Rect("BgTopUi", s_canvas);
		s_gameScene.m_TopPanelRect = Rect("TopPanel", s_canvas);

		// The corner button: its sprites in UpperLeftButtonSpr order (Settings, Return, Home).
		GameObject l_corner = UIObj("UpperLeftButton", s_canvas);
		UpperLeftButtonObj l_cornerObj = l_corner.AddComponent<UpperLeftButtonObj>();
		Set(l_cornerObj, "m_ImageComponent", l_corner.AddComponent<Image>());
		Set(l_cornerObj, "m_ButtonSprites", new Sprite[] { Spr("cornerSettings"), Spr("cornerReturn"), Spr("cornerHome") });
		Set(s_gameScene, "m_UpperLeftButton", l_cornerObj);

		MenusHome();
		MenusModeSelect();

		// Settings and its two toggles.
		GameObject l_settings = UIObj("Settings", s_canvas);
		l_settings.SetActive(false);
		SettingsController l_settingsCtrl = l_settings.AddComponent<SettingsController>();
		Set(l_settingsCtrl, "m_MusicToggle", MenusToggle("MusicToggle", "MusicOn", l_settings.transform));
		Set(l_settingsCtrl, "m_SoundsToggle", MenusToggle("SoundToggle", "SoundOn", l_settings.transform));
		s_gameScene.m_SettingsObject = l_settingsCtrl;

		GameObject l_credits = UIObj("Credits", s_canvas);
		l_credits.SetActive(false);
		s_gameScene.m_CreditsObject = l_credits.AddComponent<CreditsController>();

		// The cheat panel and its toggle (three fingers; left off: m_cheatEnabled false).
		GameObject l_cheatPanel = UIObj("CheatPanel", s_canvas);
		l_cheatPanel.SetActive(false);
		Set(UIObj("Cheater", s_canvas).AddComponent<CheaterObj>(), "m_cheatUi", l_cheatPanel);

		MenusLegacyUnlock();
	}

	// The home screen's logo (as wide as the screen allows, pulsing) and its buttons: Play (its
	// shadow goes while held; its icon beats) and the mode button (it sinks while pressed and
	// pulses).
	static void MenusHome()
	{
		Transform l_home = s_gameScene.m_menuObjectsParent.transform;
		RectTransform l_logo = Rect("Logo", l_home);
		UIWidthLimiter l_limiter = l_logo.gameObject.AddComponent<UIWidthLimiter>();
		Set(l_limiter, "m_CanvasReference", (RectTransform)s_canvas);
		Set(l_limiter, "m_RectTransform", l_logo);
		Set(l_limiter, "m_Margins", 80f);
		l_limiter.widthLimit = 900f;
		Set(s_gameScene, "m_LogoWidthLimiter", l_limiter);
		l_logo.gameObject.AddComponent<ZScaler>();

		Image l_play = Img("PlayButton", l_home);
		l_play.gameObject.AddComponent<Shadow>();
		l_play.gameObject.AddComponent<Button>();
		ButtonWithShadow l_playShadow = l_play.gameObject.AddComponent<ButtonWithShadow>();
		Set(l_playShadow, "m_ImageComponent", l_play);
		Set(l_playShadow, "m_shadowComponent", l_play.GetComponent<Shadow>());
		Img("Icon", l_play.transform).gameObject.AddComponent<ZHeartbeatAnim>();

		RectTransform l_modesParent = Rect("ModesButtonParent", l_home);
		Image l_modes = Img("ModesButton", l_modesParent);
		Button l_modesButton = l_modes.gameObject.AddComponent<Button>();
		SpriteState l_pressed = new SpriteState();
		l_pressed.pressedSprite = Spr("modesButtonPressed");
		l_modesButton.spriteState = l_pressed;
		ButtonInteractionObj l_press = l_modes.gameObject.AddComponent<ButtonInteractionObj>();
		Set(l_press, "m_ButtonComponent", l_modesButton);
		Set(l_press, "m_ButtonImg", l_modes);
		Set(l_press, "m_ParentObjRect", l_modesParent);
		Set(l_press, "m_Shadow", l_modes.gameObject.AddComponent<Shadow>());
		ModeButtonObj l_pulse = l_modes.gameObject.AddComponent<ModeButtonObj>();
		Set(l_pulse, "m_AnimationCurve", new AnimationCurve());
		Set(l_pulse, "m_RectTransform", l_modes.rectTransform);
	}

	// The mode list: the controller (inactive), its panel, scroll view and title, and the entry
	// template; GenerateModeButtons then clones the template once per mode.
	static void MenusModeSelect()
	{
		GameObject l_select = UIObj("ModeSelect", s_canvas);
		l_select.SetActive(false);
		ModeSelectController l_ctrl = l_select.AddComponent<ModeSelectController>();
		s_gameScene.m_ModeSelectController = l_ctrl;
		RectTransform l_panel = Rect("ModesPanel", l_select.transform);
		ScrollRect l_scroll = Comp<ScrollRect>("Scroll", l_panel);
		RectTransform l_items = Rect("Items", l_scroll.transform);
		// Two columns of cells 5:2, as wide as the panel allows.
		GridAspectRatioFix l_gridFix = l_items.gameObject.AddComponent<GridAspectRatioFix>();
		Set(l_gridFix, "m_RectBasis", l_panel);
		Set(l_gridFix, "m_GridLayoutGroup", l_items.gameObject.AddComponent<GridLayoutGroup>());
		Set(l_gridFix, "m_rectWidthLimit", new Vector2(480f, 1000f));
		Set(l_gridFix, "m_fixedWidth", 400f);
		Set(l_gridFix, "m_fixedHeight", 160f);
		RectTransform l_hint = Rect("ScrollHint", l_panel);
		RectTweenUpDown l_bob = l_hint.gameObject.AddComponent<RectTweenUpDown>();
		Set(l_bob, "m_RectTransform", l_hint);
		Set(l_bob, "m_amplitude", 4f);
		Set(l_bob, "m_magnitude", 10f);
		Set(l_ctrl, "m_ModesPanelRect", l_panel);
		Set(l_ctrl, "m_ScrollRect", l_scroll);
		Set(l_ctrl, "m_ModeItemsRect", l_items);
		Set(l_ctrl, "m_ModeNameTxt", Txt("ModeName", l_panel));
		// The same opaque colour set for every entry, so that the entries' texts show.
		object l_colour = new ModeSelectBtnStruct { m_InnerColor = Color.white, m_OuterColor = Color.white };
		Set(l_colour, "m_BestColor", Color.white);
		ModeSelectBtnStruct[] l_colours = new ModeSelectBtnStruct[s_mode.Length];
		for (int i = 0; i < l_colours.Length; i++)
		{
			l_colours[i] = (ModeSelectBtnStruct)l_colour;
		}
		Set(l_ctrl, "m_ModeButtons", l_colours);

		GameObject l_entry = UIObj("ModeEntry", l_select.transform);
		ModeSelectButton l_button = l_entry.AddComponent<ModeSelectButton>();
		Set(l_button, "m_outerImg", Img("Outer", l_entry.transform));
		Set(l_button, "m_InnerImg", Img("Inner", l_entry.transform));
		Set(l_button, "m_ModeNameTxt", Txt("Name", l_entry.transform));
		Set(l_button, "m_trophiesCountText", Txt("Trophies", l_entry.transform));
		Set(l_button, "m_StatsText", Txt("Best", l_entry.transform));
		Set(l_button, "m_BadgeImage", Img("Badge", l_entry.transform));
		Set(l_button, "m_SelectedGfx", UIObj("Selected", l_entry.transform));
		Image l_icon = Img("Icon", l_entry.transform);
		ModeIconAnimObj l_anim = l_icon.gameObject.AddComponent<ModeIconAnimObj>();
		Set(l_anim, "m_ImageComponent", l_icon);
		Set(l_button, "m_ModeAnimObj", l_anim);
		Set(l_ctrl, "m_ReferenceModeObject", l_entry);

	}

	// The mode list's entries, generated once the scene is active (GenerateModeButtons finds the
	// modes with FindObjectOfType), each named after its mode so that
	// `click ModeSelectButton@<Mode>.ModeButtonCallback` picks it.
	static partial void AfterActivation()
	{
		ModeSelectController l_ctrl = s_gameScene.m_ModeSelectController;
		l_ctrl.GenerateModeButtons();
		Transform l_items = l_ctrl.transform.Find("ModesPanel/Scroll/Items");
		for (int i = 0; i < l_items.childCount; i++)
		{
			l_items.GetChild(i).name = ((GameModes)i).ToString();
		}
	}

	// A settings toggle writing the pref p_pref: a knob (moved by m_switchedOffset) and an inner
	// image, each coloured off/on.
	static SettingToggle MenusToggle(string p_name, string p_pref, Transform p_parent)
	{
		GameObject l_go = UIObj(p_name, p_parent);
		SettingToggle l_toggle = l_go.AddComponent<SettingToggle>();
		Image l_knob = Img("Knob", l_go.transform);
		Set(l_toggle, "m_playerPref", p_pref);
		Set(l_toggle, "m_ToggleSwitcherRect", l_knob.rectTransform);
		Set(l_toggle, "m_switchedOffset", 30f);
		Set(l_toggle, "m_toggleSwitcherImg", l_knob);
		Set(l_toggle, "m_toggleInnerImg", Img("Inner", l_go.transform));
		Set(l_toggle, "m_toggleColorsTop", new Color[] { Color.black, Color.white });
		Set(l_toggle, "m_toggleColorsInner", new Color[] { Color.black, Color.white });
		return l_toggle;
	}

	// ZUnlockManager (active: its Update listens for P) and its screen (inactive): the gift, the
	// items (ShowUnlock(1, 1) reveals child 1), the texts and buttons.
	static void MenusLegacyUnlock()
	{
		GameObject l_mgrObj = UIObj("LegacyUnlock", s_canvas);
		ZUnlockManager l_mgr = l_mgrObj.AddComponent<ZUnlockManager>();
		GameObject l_screen = UIObj("UnlockScreen", l_mgrObj.transform);
		l_screen.SetActive(false);
		l_mgr.m_rootUnlock = l_screen;
		l_mgr.m_unlockBackgroundImage = Img("Background", l_screen.transform).gameObject;
		l_mgr.m_rootUnlockObject = Obj("Items", l_screen.transform);
		Obj("Item0", l_mgr.m_rootUnlockObject.transform);
		Obj("Item1", l_mgr.m_rootUnlockObject.transform);
		l_mgr.m_objectGift = Obj("Gift", l_screen.transform);
		l_mgr.m_objectGift.AddComponent<SpriteRenderer>();
		l_mgr.m_objectCelebrationParticle = Particles("Celebration", l_screen.transform).gameObject;
		l_mgr.m_objectPanindaButton = UIObj("UnlockButton", l_screen.transform);
		l_mgr.m_objectCloseButton = UIObj("CloseButton", l_screen.transform);
		l_mgr.m_objectUnlockPlayButton = UIObj("PlayButton", l_screen.transform);
		l_mgr.m_objectShareUnlock = UIObj("ShareButton", l_screen.transform);
		l_mgr.m_textUnlockText = Txt("Price", l_screen.transform);
		l_mgr.m_textPaninda = Txt("UnlockLabel", l_screen.transform);
		l_mgr.m_textUnlock = Txt("Title", l_screen.transform);
		l_mgr.m_textItemUnlocked = Txt("ItemUnlocked", l_screen.transform);
		l_mgr.m_currentUnlockImage = Spr("unlockImage");
		l_mgr.m_audioSwoosh = Clip("unlockSwoosh");
		l_mgr.m_audioWinSpacey = Clip("unlockWinSpacey");
		l_mgr.m_audioSuccess = Clip("unlockSuccess");
		l_mgr.m_audioButton = Clip("unlockButton");
	}
}

/*
 * Runs a fixed session of 30 tries, where each score and each death counts as one try, and shows
 * the count as "TRIES n/30". After a death below the limit, ReSetupLevel waits one second and
 * ReviveBottle puts the bottle back on GameScene's current platform in the idle state. When the
 * count reaches the limit, isItFinish shows "Finish!" and starts ResetChallengeModeSequence. That
 * sequence marks the bottle dead, zeroes the counter after 1.5 s, and one second later hands
 * control to GameScene's trophy check and level setup. Camera following is delegated to the
 * Impossible mode instance held by GameModesController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMode_Challenge : GameMode {
	
	#region Attributes
	[HideInInspector]
	public int m_currentTries;
	/// <summary>
	/// Session length: when m_currentTries reaches this value the run ends and the reset sequence
	/// starts.
	/// </summary>
	public const int m_currentTotalTries = 30;
    #endregion

    public override void GameScene_UpdateCamera()
    {
        Vector3 setCamY = Camera.main.transform.localPosition;
        setCamY.y = 6.62f;
        Camera.main.transform.localPosition = setCamY;

        Vector3 floorPosition = GameScene.instance.m_objectFloorObject.transform.position;
        floorPosition.x = Camera.main.transform.position.x;
        GameScene.instance.m_objectFloorObject.transform.position = floorPosition;
        base.GameScene_UpdateCamera();
    }

    void ReviveBottle()
	{
        // Setup zeroes m_currentTries before calling this, so the sound plays on respawns after a
        // try but not on the first spawn of a session.
        if (m_currentTries > 0)
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1f);
        }

        GameScene.instance.bottleDead = false;
        WaterBottle bottle = WaterBottle.Instance;

        // The bottle goes to the spawn area of GameScene's current platform, upright, with its
        // state reset and gravity 8.
        bottle.transform.position = GameScene.instance.m_currentPlatform.GetComponent<PlatformObject>().spawnArea.transform.position;
        bottle.transform.localEulerAngles = Vector3.zero;
        bottle.Reset();
        bottle.SetGravity(8f);

        GameScene.instance.m_eState = GAME_STATE.IDLE;
        GameScene.instance.m_textMiss.text = string.Empty;

        GameScene.instance.ResetModeText();
    }

    public override void Gamescene_SetupLevel()
	{
        // Set here and cleared again by RefreshChallengeUI further down, before base setup runs.
        GameScene.instance.isChangeModeFromButton = true;
		GameScene.instance.currentLevel = 1;
		GameScene.instance.currentScore = 1;
        m_currentTries = 0;

        GameScene.instance.RefreshPlatforms();
        ReviveBottle();

        GameScene.instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
        GameScene.instance.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(WaterBottle.Instance.transform.position.x);

        RefreshChallengeUI();
        base.Gamescene_SetupLevel();
	}

    public void RefreshChallengeUI()
	{
        if (GameScene.instance.isChangeModeFromButton)
        {
            GameScene.instance.isChangeModeFromButton = false;
        }

        // Example: after the third try the text reads TRIES 3/30.
        GameScene.instance.m_textTries2.text = string.Format("TRIES {0}/{1}", m_currentTries, m_currentTotalTries);
    }

	public override void Gamescene_Unloadlevel()
	{
        StopCoroutine("ResetChallengeModeSequence");
        StopCoroutine("ReSetupLevel");

        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
	}

    public override void Gamescene_Score(int _score)
	{
		// A successful landing uses up a try just as a death does.
		m_currentTries += 1;

        RefreshChallengeUI();
        isItFinish();

        base.Gamescene_Score(_score);
	}

    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        PreviewCamSettings camSettings = new PreviewCamSettings(
             new Vector3(-1.2f, -23.3f, -38f),
             36.7f
        );

        return camSettings;
    }

    public override void Gamescene_Die()
    {
        m_currentTries += 1;

        RefreshChallengeUI();
        isItFinish();

        // Example: at 29 tries a death makes 30, isItFinish starts the reset sequence, and this
        // check skips the revive so the two don't both run.
        if (m_currentTries < m_currentTotalTries)
        {
            StartCoroutine("ReSetupLevel");
        }

        base.Gamescene_Die();
    }

    IEnumerator ReSetupLevel()
    {
        yield return new WaitForSeconds(1f);

        ReviveBottle();
    }

    void isItFinish()
	{
        if (m_currentTries >= m_currentTotalTries)
        {
            GameScene.instance.m_textMiss.text = "Finish!";
            ResetChallengeMode();
        }
    }

    void ResetChallengeMode()
    {
        // Stopping first keeps only one reset sequence running if the limit is hit again while one
        // is still pending.
        StopCoroutine("ResetChallengeModeSequence");
        StartCoroutine("ResetChallengeModeSequence");
    }

	IEnumerator ResetChallengeModeSequence()
    {
		// Level 0 and bottleDead hold the scene while the final count stays on screen during the
		// pause.
		GameScene.instance.currentLevel = 0;
        GameScene.instance.m_textTries2.color = Color.black;
		GameScene.instance.bottleDead = true;

		yield return new WaitForSeconds(1.5f);
        m_currentTries = 0;

        yield return new WaitForSeconds(1f);

        GameScene.instance.CheckForNewTrophyThenSetupLevel();
    }

    public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
    {
        // Camera follow is taken from the Impossible mode instance, which keeps the camera 6 units
        // ahead of the bottle and the floor under it. That method clears isChangeModeFromButton
        // only while Impossible is the current mode.
        GameMode_Impossible modeImpossible = (GameMode_Impossible)
            ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Impossible];

        modeImpossible.Gamescene_MoveCamera(_getBottlePos);
    }
}

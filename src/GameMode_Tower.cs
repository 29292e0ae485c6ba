/*
 * Sets up a tower level and a one-second respawn loop. On setup it places the bottle at the
 * tower's spawn area with fixed gravity, angular drag and collider size. After each score the
 * bottle is flagged dead, then SetupToTower revives it and returns it to the spawn area. The
 * coroutine is started and stopped by name, so unloading cancels a pending respawn.
 */
using System.Collections;
using UnityEngine;

public class GameMode_Tower : GameMode
{
	public override void Gamescene_SetupLevel()
	{
		WaterBottle instance = WaterBottle.Instance;
		instance.transform.position = this.m_EiffelTower.spawnArea.transform.position;
		instance.transform.localEulerAngles = Vector3.zero;
		instance.Reset();
		instance.SetGravity(8f);
		instance.SetAngularDrag(1.4f);
		GameScene.instance.transform.localEulerAngles = Vector3.zero;
		GameScene.instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
		ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(false);
		GameScene.instance.currentScore = 0;
		base.Gamescene_SetupLevel();
	}

	public override void GameScene_UpdateCamera()
	{
		// Only x and y are overwritten; z keeps the camera's current depth.
		Vector3 localPosition = Camera.main.transform.localPosition;
		localPosition.x = 4.94f;
		localPosition.y = 19f;
		Camera.main.transform.localPosition = localPosition;
		base.GameScene_UpdateCamera();
	}

	public override void Gamescene_Score(int _score)
	{
		// Stays set until SetupToTower clears it one second later.
		GameScene.instance.bottleDead = true;
		GameScene.instance.CheckHitAchievement();
		base.StartCoroutine("SetupToTower");
		base.Gamescene_Score(_score);
	}

	public override void Gamescene_Unloadlevel()
	{
		// Keeps a pending respawn from moving the bottle after the level unloads.
		base.StopCoroutine("SetupToTower");
		base.Gamescene_Unloadlevel();
	}

	private IEnumerator SetupToTower()
	{
		yield return new WaitForSeconds(1f);
		GameScene.instance.bottleDead = false;
		WaterBottle.Instance.transform.position = this.m_EiffelTower.spawnArea.transform.position;
		yield break;
	}

	public override PreviewCamSettings GameScene_SetupPreviewCamera()
	{
		return new PreviewCamSettings(new Vector3(2.6f, -27.7f, -38f), 38.6f);
	}

	[SerializeField]
	private PlatformObject m_EiffelTower;
}

/*
 * Runs the marker mode: the bottle starts on a single marker table instead of spawned platforms.
 * It uses a non-sliding physics material, narrower colliders, a bottle holder flipped toward the
 * ground and paper-toned light. Gamescene_SetupLevel applies these changes and zeroes the score,
 * and Gamescene_Die keeps the end collider off. Gamescene_Unloadlevel hides the marker holder and
 * restores the normal bottle holder and parallax; the camera sits at a fixed position.
 */
using UnityEngine;

public class GameMode_Marker : GameMode
{
	[SerializeField] private PlatformObject m_markerTable;
	[SerializeField] private GameObject m_markerHolder;
	[SerializeField] private PhysicsMaterial2D m_markerPhysics2D;


#region OVERRIDE METHODS
	public override void Gamescene_SetupLevel()
	{
		GameScene gs = GameScene.instance;
		WaterBottle wb = WaterBottle.Instance;
		gs.m_materialGround.gameObject.SetActive(true);
		Camera.main.backgroundColor = m_modeColors.background;
		//Change physics of the bottle, to not curl and slide off the marker.
		wb.GetComponent<Collider2D>().sharedMaterial = m_markerPhysics2D;
		wb.transform.position = m_markerTable.spawnArea.transform.position;
		wb.transform.localEulerAngles = Vector3.zero;
		//Flip the target holder to aim at the ground
		gs.m_objectBottleHolder.transform.localEulerAngles = new Vector3(0f,0f,180f);
		//Change the directional light to a paper-ish color.
		gs.m_directionalLight.color = new Color32(234,234,227,255);
		// Added only when missing, so repeated setups don't stack several score checker components
		// on the side collider.
		if(gs.m_bottleSideCollider.GetComponent<WaterBottleScoreChecker>() == null)
		{
			gs.m_bottleSideCollider.gameObject.AddComponent(typeof(WaterBottleScoreChecker));
		}
		wb.Reset();

		wb.SetGravity(8f);
		wb.SetAngularDrag(1.4f);

		m_markerHolder.gameObject.SetActive(true);
		gs.m_bottleHolder.gameObject.SetActive(false);
		
		// Narrower than the 1.77 and 2.41 widths the other modes set; the end collider stays off
		// here and again on death.
		gs.m_bottleCollider.size = new Vector2(0.75f, 0.61f);
		gs.m_bottleSideCollider.size = new Vector2(0.9f, 2.56f);
		gs.m_bottleEndCollider.gameObject.SetActive(false);
		
		GameModesController.Instance.m_parallaxObj.gameObject.SetActive(true);
		GameModesController.Instance.m_parallaxObj.InitBackground(wb.transform.position.x);
		GameScene.instance.currentScore = 0;
		base.Gamescene_SetupLevel();
	}

	public override void Gamescene_Die()
	{
		GameScene.instance.m_bottleEndCollider.gameObject.SetActive(false);
		base.Gamescene_Die();
	}

	public override void Gamescene_Unloadlevel()
	{
		m_markerHolder.SetActive(false);
		GameScene.instance.m_bottleHolder.SetActive(true);
		GameModesController.Instance.m_parallaxObj.Reset();
		base.Gamescene_Unloadlevel();
	}

	public override void GameScene_UpdateCamera()
	{
		Vector3 temp = Camera.main.transform.localPosition;
		// Fixed camera spot; the floor object then follows the camera's world x.
		temp.x = -1.8f; 
		temp.y = 0f;
		Camera.main.transform.localPosition = temp;

		temp = GameScene.instance.m_objectFloorObject.transform.position;
		temp.x = Camera.main.transform.position.x;
		GameScene.instance.m_objectFloorObject.transform.position = temp;
		base.GameScene_UpdateCamera();
	}

	public override PreviewCamSettings GameScene_SetupPreviewCamera()
	{
		return new PreviewCamSettings(new Vector3(-1.8f,-14.9f,-38f), 20.9f);
	}
#endregion OVERRIDE METHODS
}

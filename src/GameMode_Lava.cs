/*
 * Runs a vertical climbing mode: the bottle hops up a column of platforms that alternate between a
 * right and a left set of tuned positions. A lava camera and a lava wall take the place of the
 * normal directional light and floor. Gamescene_SetupLevel resets score, height and alternation,
 * then calls ResetVerticalPlatforms(true) to spawn a start platform and a target above it. Each
 * Gamescene_Score calls it with false, which promotes the old target to the current platform and
 * spawns the next one higher. Platform positions come from GetPlatformPos, whose tuning index
 * range depends on the score through GetRandomVector2Range.
 */
using UnityEngine;

public class GameMode_Lava : GameMode
{
	[SerializeField] private CameraLavaMode m_LavaCam;
	[SerializeField] private GameObject m_LavaFloor;
	[SerializeField] private Renderer m_LavaWall;

	[Header("Tuning"), Space]
	[SerializeField] private Vector3[] m_rightPlatformTuning;
	[SerializeField] private Vector3[] m_leftPlatformTuning;

	private int m_lavaPlatformIndex;
	private float m_currentPlatformHeight;
	private bool m_evenOffset;
	/// <summary>
	/// Set after the first setup so the wall material is cloned, recoloured and pushed back only
	/// once for this component, not on every restart.
	/// </summary>
	private bool m_isInit = false;

#region OVERRIDE METHODS
	public override void Gamescene_SetupLevel()
	{
		//Initial setup of the wall
		if(!m_isInit)
		{
			//Change color of the wall
			m_LavaWall.material = new Material(m_LavaWall.material);
			m_LavaWall.material.SetColor("_Color", m_modeColors.background);

			//Change depth of the wall
			Vector3 temp = m_LavaWall.transform.localPosition;
			temp.z = 159.7f;
			m_LavaWall.transform.localPosition = temp;

			m_isInit = true;
		}

		GameScene gs = GameScene.instance;
		WaterBottle wb = WaterBottle.Instance;

		//Check if the initial position should be left or right
		m_evenOffset = UnityEngine.Random.Range(0,100) > 50 ? true : false;
		// Integer Random.Range(0,100) yields 0..99, so the line above sets m_evenOffset for
		// 51..99, 49 of 100 values. Height and index restart at zero so the first GetPlatformPos
		// read uses index 1.
		m_currentPlatformHeight = 0;
		m_lavaPlatformIndex = 0;

		gs.currentScore = 0;
		gs.currentLevel = 0;
		// Must come after currentScore is zeroed, because the start platform's number and the
		// tuning range are both read from the score.
		GameObject platformObj = ResetVerticalPlatforms(true);

		m_LavaWall.gameObject.SetActive(true);
		m_LavaCam.enabled = true; m_LavaCam.m_isLavaRising = false; m_LavaCam.Reset();
		gs.m_directionalLight.gameObject.SetActive(false);

		wb.transform.position = platformObj.GetComponent<PlatformObject>().spawnArea.transform.position;
		wb.transform.localEulerAngles = Vector3.zero;
		wb.Reset();
		
		wb.SetGravity(8f);

		gs.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
		gs.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);
		gs.m_textTries2.text = string.Empty;
		
		gs.m_objectFloorObject.SetActive(false);
		GameModesController.Instance.m_parallaxObj.gameObject.SetActive(false);
		base.Gamescene_SetupLevel();
	}

	public override void Gamescene_Unloadlevel()
	{
		// Undoes the lava-only toggles from setup; the rising flag is cleared and the camera reset
		// so a later setup starts from rest.
		m_LavaWall.gameObject.SetActive(false);
		m_LavaCam.enabled = false; m_LavaCam.m_isLavaRising = false; m_LavaCam.Reset();
		GameScene.instance.m_directionalLight.gameObject.SetActive(true);
		GameScene.instance.m_objectFloorObject.gameObject.SetActive(true);
		base.Gamescene_Unloadlevel();
	}

	public override void Gamescene_Score(int _score)
	{
		// The previous target becomes the current platform; ResetVerticalPlatforms stores the
		// newly spawned target itself.
		GameScene.instance.m_currentPlatform = ResetVerticalPlatforms(false);
		base.Gamescene_Score(_score);
	}

	GameObject ResetVerticalPlatforms(bool _isInitial = false)
	{
		GameScene gm = GameScene.instance;
		GameObject lastTarget = null;

		if(!_isInitial)
		{
			// The target is read before ZObjectMgr.ResetAll and is switched back on with
			// SetActive(true) after the reset.
			lastTarget = gm.m_targetPlatform;
		}

		ZObjectMgr.Instance.ResetAll();

		//Spawn the initial and target platforms
		GameObject ret = null;
		 
		if(_isInitial)
		{
			// The start platform takes its x from the tuning but sits at y 0; its tuning y only
			// raises m_currentPlatformHeight, which the target is placed on top of.
			Vector3 initPos = this.GetPlatformPos;
			ret = gm.SpawnObject(this.getLavaRandomPlatform, new Vector3(initPos.x, 0f));
			ret.GetComponent<PlatformObject>().currentNumber = gm.currentScore;
			m_currentPlatformHeight += initPos.y;
		}
		else
		{
			ret = lastTarget; 
			ret.GetComponent<PlatformObject>().currentNumber = 0; 
			ret.SetActive(true);
		}

		gm.m_currentPlatform = ret; 

		Vector3 getTargetPos = this.GetPlatformPos;
		float yHeight = getTargetPos.y;
		// With a start tuning y of 3 the height is 3, and a target tuning y of 2 puts the target
		// at y 5.
		GameObject targetObj = gm.SpawnObject(this.getLavaRandomPlatform, new Vector3(getTargetPos.x, m_currentPlatformHeight + yHeight, 0f));
		targetObj.GetComponent<PlatformObject>().currentNumber = gm.currentScore+1;

		//Increment the current height, taking note of the increment is atleast 1 unit, and at most 12 units.
		m_currentPlatformHeight+= Mathf.Clamp(yHeight + UnityEngine.Random.Range(2f, 5f),1f,12f);
		gm.m_targetPlatform = targetObj;

		return ret;
	}

	int getLavaRandomPlatform
	{
		get
		{
			// Uniformly picks one of these three type ids to pass to SpawnObject.
			int[] type = new int[] { 0 , 2 , 5 };
			return type[UnityEngine.Random.Range(0 , type.Length)];
		}
	}

	public override void GameScene_UpdateCamera()
	{
		Vector3 temp = Camera.main.transform.localPosition;
		// Fixed camera spot for this mode; the floor object is then moved to the camera's world x.
		temp.x = 6f; temp.y = 6.62f;
		Camera.main.transform.localPosition = temp;

		temp = GameScene.instance.m_objectFloorObject.transform.position;
		temp.x = Camera.main.transform.position.x;
		GameScene.instance.m_objectFloorObject.transform.position = temp;
		base.GameScene_UpdateCamera();
	}

	public override PreviewCamSettings GameScene_SetupPreviewCamera()
	{
		return new PreviewCamSettings(new Vector3(6f,-31.3f,-38f), 65f);
	}

	private Vector3 GetPlatformPos
	{
		get 
		{
			Vector2 getRandomRange = this.GetRandomVector2Range;
			// Integer Random.Range excludes the upper bound, so a 0..15 range gives indexes 0..14
			// and both tuning arrays need at least as many entries as the largest upper bound.
			int getRandomNumber = UnityEngine.Random.Range((int)getRandomRange.x, (int)getRandomRange.y);
			// Reading this property changes state: the index advances before the parity test. With
			// m_evenOffset true, odd indexes take the left set, giving left, right, left; with
			// false the right set comes first.
			m_lavaPlatformIndex++;
			System.Func<bool> GetEvenCheck = () => { return m_evenOffset ? m_lavaPlatformIndex%2==0 : m_lavaPlatformIndex%2!=0; };

			return GetEvenCheck() ? m_rightPlatformTuning[getRandomNumber] : m_leftPlatformTuning[getRandomNumber];
		}
	}

	public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
	{
		GameScene gs = GameScene.instance;
		// Snaps on a mode switch or at score 0; otherwise the camera eases to 10 units above the
		// bottle over 0.6 seconds.
		if(gs.isChangeModeFromButton || gs.currentScore == 0)
		{
			Camera.main.transform.position = new Vector3(4f, 9f, Camera.main.transform.position.z);
		}
		else
		{
			LeanTween.moveY(Camera.main.gameObject, _getBottlePos.y + 10f, 0.6f );
		}
		base.Gamescene_MoveCamera(_getBottlePos);
	}

	private Vector2 GetRandomVector2Range
	{
		get
		{
			// Score buckets map to indexes: 0-4 gives 0..4, 5-8 gives 0..9, 9-12 gives 5..9, 13-16
			// gives 5..14, 17-19 gives 10..14, and 20 or more gives 0..14.
			int score = GameScene.instance.currentScore;
			if(score >= 20)
			{
				return new Vector2(0f, 15f); //Range from 0 - 15
			}
			else if(score >= 17 && score < 20)
			{
				return new Vector2(10, 15); //Range from 10 - 15
			}
			else if(score >= 13 && score < 17)
			{
				return new Vector2(5, 15); //Range from 5 - 15
			}
			else if(score >= 9 && score < 13)
			{
				return new Vector2(5, 10); //Range from 5 - 10
			}
			else if(score >= 5 && score < 9)
			{
				return new Vector2(0, 10); //Range from 0 - 10
			}

			return new Vector2(0, 5); //Range from 0 - 5
		}
	}
#endregion OVERRIDE METHODS
}

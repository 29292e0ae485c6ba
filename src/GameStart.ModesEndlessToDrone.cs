/*
 * The start, scene 1, modes 1 to 12: the own pieces of Endless .. Drone on the mode objects that
 * the core made. The fixed platforms carry a number no score reaches, so that every landing on
 * them counts; Impossible gets its platform list, Zen its two index sequences into the Level
 * table, City its wind, its tuning rows and its own city background, Marker its holder and
 * material, Drone its field and the drone. Space, CapLevel and Challenge play on the Level table
 * and the shared objects, so they have nothing of their own.
 */
using UnityEngine;

public static partial class GameStart
{
	// Height of a standing bottle's pivot above the surface it stands on.
	const float EndlessToDroneSpawnHeight = 2.25f;

	static partial void BuildModesEndlessToDrone()
	{
		// Endless, BottleCap and Marker flip in place under a camera fixed at (-1.8, 0); BottleCap
		// starts at its fixed point (4.1, -7). BottleCap's platform has no field: it is a child of
		// the mode, so it is there while the mode is on.
		Set(s_mode[(int)GameModes.Endless], "m_platformObject", FixedPlatform("EndlessPlatform", s_mode[(int)GameModes.Endless].transform, 4.1f, -7f, 8f));
		FixedPlatform("BottleCapPlatform", s_mode[(int)GameModes.BottleCap].transform, 4.1f, -7f, 8f);

		// Impossible draws prefab indexes 0..8: the first nine platform prefabs of the core.
		GameMode_Impossible l_impossible = (GameMode_Impossible)s_mode[(int)GameModes.Impossible];
		l_impossible.m_platforms = s_gameScene.m_listPlatformPrefabObjects.GetRange(0, 9).ToArray();

		// Zen: rows of the Level table, from level 2 on, and from level 299 on (the latter also
		// serves Level and Inferno there).
		GameMode_Zen l_zen = (GameMode_Zen)s_mode[(int)GameModes.Zen];
		l_zen.m_controlledRandomValues = new int[] { 3, 1, 4, 2 };
		l_zen.m_controlledRandomDefaultValues = new int[] { 5, 2, 6, 3 };

		// Free: one platform as wide as the view; the bottle starts above its spawn point, and after
		// a landing where it last landed.
		Set(s_mode[(int)GameModes.Free], "m_freePlatform", FixedPlatform("FreePlatform", s_mode[(int)GameModes.Free].transform, -0.8f, -7f, 34f));

		// Tower: the top of the tower is the platform (the debug drop falls on it from 10 above);
		// the body below it is a Die part on the Casino layer, which counts a hit when struck:
		// three tiers, each wider than the one above, so that a bottle falling off the top
		// strikes it.
		PlatformObject l_towerTop = FixedPlatform("TowerTop", s_mode[(int)GameModes.Tower].transform, 19.2f, 37.8f, 5f);
		Set(s_mode[(int)GameModes.Tower], "m_EiffelTower", l_towerTop);
		float[] l_tierWidths = { 9f, 15f, 23f };
		for (int i = 0; i < l_tierWidths.Length; i++)
		{
			GameObject l_tier = Obj("TowerBody" + i, s_mode[(int)GameModes.Tower].transform);
			l_tier.transform.position = new Vector3(19.2f, 37.8f - EndlessToDroneSpawnHeight - 9.5f - 15f * i, 0f);
			Box(l_tier, l_tierWidths[i], 15f);
			l_tier.tag = "Die";
			l_tier.layer = LayerMask.NameToLayer("Casino");
		}

		ModesCity((GameMode_City)s_mode[(int)GameModes.City]);

		// Marker: its table, the marker holder beside the bottle's visuals under the turning pivot
		// (shown instead of them), and a material that does not bounce.
		GameMode_Marker l_marker = (GameMode_Marker)s_mode[(int)GameModes.Marker];
		Set(l_marker, "m_markerTable", FixedPlatform("MarkerTable", l_marker.transform, 4.1f, -7f, 8f));
		GameObject l_markerHolder = Obj("MarkerHolder", s_gameScene.m_objectBottleHolder.transform);
		Shape("Marker", l_markerHolder.transform).AddComponent<Marker>();
		l_markerHolder.SetActive(false);
		Set(l_marker, "m_markerHolder", l_markerHolder);
		Set(l_marker, "m_markerPhysics2D", new PhysicsMaterial2D("Marker"));

		ModesDrone((GameMode_Drone)s_mode[(int)GameModes.Drone]);
	}

	// A fixed platform: a box with its spawn point (a standing bottle's pivot) at (x, spawnY), and a
	// PlatformObject whose number no score reaches.
	static PlatformObject FixedPlatform(string name, Transform parent, float x, float spawnY, float width)
	{
		GameObject l_obj = Obj(name, parent);
		l_obj.transform.position = new Vector3(x, spawnY - EndlessToDroneSpawnHeight - 1f, 0f);
		Box(l_obj, width, 2f);
		PlatformObject l_platform = l_obj.AddComponent<PlatformObject>();
		l_platform.currentNumber = 1000000;
		l_platform.spawnArea = Obj("spawnArea", l_obj.transform, 0f, 1f + EndlessToDroneSpawnHeight);
		return l_platform;
	}

	// City: the wind (a trigger zone over the whole view that moves with the camera and pushes
	// what flies through it, its particles and their two places, and the wind UI: an arrow and the
	// strength), a tuning row per level (city prop, gap to the next, height, wind: light, so that
	// it bends the flight without blowing the bottle off the screen), and its own city background
	// (two blocks whose boxes only give their width: triggers, so the bottle passes through them).
	static void ModesCity(GameMode_City city)
	{
		GameObject l_wind = Obj("WindManager", city.transform);
		l_wind.SetActive(false);
		WindManager l_windMgr = l_wind.AddComponent<WindManager>();
		GameObject l_zone = Obj("WindZone", l_wind.transform, 0f, 10f);
		BoxCollider2D l_zoneBox = Box(l_zone, 80f, 80f);
		l_zoneBox.isTrigger = true;
		Set(l_windMgr, "m_windZone", l_zone.AddComponent<AreaEffector2D>());
		GameObject l_windParticles = Obj("WindParticles", l_wind.transform);
		GameObject l_leafParticles = Obj("LeafParticles", l_wind.transform);
		Set(l_windMgr, "m_windParticles", l_windParticles.transform);
		Set(l_windMgr, "m_leafParticles", l_leafParticles.transform);
		// A slow phone shows neither the wind's particles nor the landing dust.
		Set(Obj("LowEndFilter", s_world).AddComponent<FilterLowEndObj>(), "m_filteredObjects", new GameObject[] { l_windParticles, l_leafParticles, s_bottle.m_objectDustParticle });
		Set(l_windMgr, "m_rightPos", Obj("RightPos", l_wind.transform, 20f, 10f).transform);
		Set(l_windMgr, "m_leftPos", Obj("LeftPos", l_wind.transform, -20f, 10f).transform);
		GameObject l_windUi = UIObj("WindUI", s_canvas);
		l_windUi.SetActive(false);
		Set(l_windMgr, "m_WindUiParent", l_windUi);
		Set(l_windMgr, "m_directionIcon", UIObj("WindArrow", l_windUi.transform).transform);
		Set(l_windMgr, "m_windText", Txt("WindText", l_windUi.transform));
		city.m_WindManager = l_windMgr;

		Set(city, "m_LevelTuning", new CityModeLevel[] {
			ModesCityRow(CityPrefabs.BENCH, 14f, -10f, 0.1f, WindDirection.LEFT),
			ModesCityRow(CityPrefabs.CAR, 14f, -10f, 0.2f, WindDirection.RIGHT),
			ModesCityRow(CityPrefabs.HYDRANT, 14f, -10f, 0.1f, WindDirection.LEFT),
			ModesCityRow(CityPrefabs.TABLE, 14f, -10f, 0.2f, WindDirection.RIGHT),
		});

		ParallaxBg l_bg = CityBackground("CityParallax", city.transform, "CityBlock", 60f, 10f);
		l_bg.gameObject.SetActive(false);
		Set(city, "m_cityParallaxObj", l_bg);
	}

	static CityModeLevel ModesCityRow(CityPrefabs prop, float gap, float height, float wind, WindDirection side)
	{
		CityModeLevel l_row = new CityModeLevel();
		l_row.obj = prop;
		l_row.x = gap;
		l_row.y = height;
		l_row.windIntensity = wind;
		l_row.direction = side;
		return l_row;
	}

	// Drone: the field the bottle starts from, below the drone's lowest turn (y -10); its number
	// is 0, so a bottle that comes back down on it has missed. The drone is a weightless heavy body
	// that its controller moves; the bottle lands on it.
	static void ModesDrone(GameMode_Drone drone)
	{
		PlatformObject l_field = FixedPlatform("DroneField", drone.transform, -4f, -14f, 8f);
		l_field.currentNumber = 0;
		Set(drone, "m_droneField", l_field);
		GameObject l_drone = Obj("Drone", drone.transform);
		l_drone.transform.position = new Vector3(10f, 0f, 0f);
		Rigidbody2D l_body = l_drone.AddComponent<Rigidbody2D>();
		l_body.gravityScale = 0f;
		l_body.mass = 1000f;
		Box(l_drone, 10f, 1.5f);
		l_drone.AddComponent<PlatformObject>().currentNumber = 1000000;
		DroneController l_ctrl = l_drone.AddComponent<DroneController>();
		Set(l_ctrl, "m_rigidBody2D", l_body);
		l_ctrl.m_hitSfx = Clip("droneHit");
		drone.m_droneController = l_ctrl;
		// The cars' sound: silent, so that its pitch keeps changing.
		AudioSource l_cars = Comp<AudioSource>("Cars", drone.transform);
		l_cars.clip = Clip("cars");
		l_cars.loop = true;
		l_cars.volume = 0f;
		Set(drone.gameObject.AddComponent<DroneModeSoundCtrl>(), "m_CarsAudioSource", l_cars);
	}
}

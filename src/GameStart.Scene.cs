/*
 * The start, scene 1 (the game scene): the shared pieces and the helpers that every part of the
 * scene uses. The whole scene is built under an inactive root, then the root is activated, so
 * that no Awake runs before everything is in place. Blank placeholders stand for the art.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class GameStart
{
	internal static GameObject s_root;
	internal static Transform s_world;
	internal static Transform s_canvas;
	internal static Transform s_prefabs;
	internal static GameScene s_gameScene;
	internal static WaterBottle s_bottle;
	internal static ZGameMgr s_gameMgr;
	internal static GameModesController s_modesController;
	internal static GameMode[] s_mode = new GameMode[25];
	internal static Camera s_camera;
	internal static CameraLavaMode s_cameraLava;
	internal static Light s_light;

	static partial void BuildCore();
	static partial void BuildModesEndlessToDrone();
	static partial void BuildModesTableToMatrix();
	static partial void BuildShop();
	static partial void BuildRewards();
	static partial void BuildMenus();
	static partial void BuildIap();
	static partial void AfterActivation();

	static partial void BuildGameSceneContent()
	{
		s_root = new GameObject("Scene");
		s_root.SetActive(false);
		s_world = Obj("World", s_root.transform).transform;
		s_canvas = UIObj("Canvas", s_root.transform).transform;
		s_canvas.gameObject.AddComponent<Canvas>();
		((RectTransform)s_canvas).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width);
		GameObject prefabs = Obj("Prefabs", s_root.transform);
		prefabs.SetActive(false);
		s_prefabs = prefabs.transform;

		BuildCore();
		BuildModesEndlessToDrone();
		BuildModesTableToMatrix();
		BuildShop();
		BuildRewards();
		BuildMenus();
		BuildIap();

		s_root.SetActive(true);
		AfterActivation();
	}

	// The bottle ids every part of the scene shows (shop items, bottle groups, chest groups).
	internal const int CommonBottles = 4;
	internal const int RareBottles = 2;
	internal const int SpecialBottles = 8;

	// ---- helpers ----

	// Sets a serialized field, private ones included, as the scene file did.
	internal static void Set(object target, string field, object value)
	{
		System.Type t = target.GetType();
		while (t != null)
		{
			System.Reflection.FieldInfo f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
			t = t.BaseType;
		}
		throw new System.MissingFieldException(target.GetType().Name, field);
	}

	// A child object with a plain Transform.
	internal static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		return go;
	}

	// A child object with a plain Transform at a local position.
	internal static GameObject Obj(string name, Transform parent, float x, float y)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	// A child UI object with a RectTransform.
	internal static GameObject UIObj(string name, Transform parent)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		return go;
	}

	// A new child (UI objects get a RectTransform) carrying T.
	internal static T Comp<T>(string name, Transform parent) where T : Component
	{
		bool ui = typeof(Graphic).IsAssignableFrom(typeof(T)) || typeof(UnityEngine.EventSystems.UIBehaviour).IsAssignableFrom(typeof(T)) || typeof(CanvasGroup) == typeof(T);
		GameObject go = ui ? UIObj(name, parent) : Obj(name, parent);
		return go.AddComponent<T>();
	}

	internal static Text Txt(string name, Transform parent)
	{
		return Comp<Text>(name, parent);
	}

	internal static Image Img(string name, Transform parent)
	{
		return Comp<Image>(name, parent);
	}

	internal static RectTransform Rect(string name, Transform parent)
	{
		return (RectTransform)UIObj(name, parent).transform;
	}

	// Blank art: each slot its own placeholder.
	static int s_artCount;

	internal static Sprite Spr(string name)
	{
		return Resources.Load<Sprite>("Art/" + name + "#" + (++s_artCount));
	}

	internal static AudioClip Clip(string name)
	{
		return Resources.Load<AudioClip>("Art/" + name + "#" + (++s_artCount));
	}

	internal static Material Mat(string name)
	{
		Material m = new Material();
		m.name = name;
		return m;
	}

	// A GameObject with a Renderer (its own material) as a child.
	internal static GameObject Shape(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<MeshRenderer>().material = Mat(name);
		return go;
	}

	internal static ParticleSystem Particles(string name, Transform parent)
	{
		return Comp<ParticleSystem>(name, parent);
	}

	internal static BoxCollider2D Box(GameObject go, float width, float height)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	// A group of bottles of one rarity: one child with a Renderer per bottle id, named
	// "<rarity>_<id>".
	internal static GameObject BottleGroup(string rarity, int count, Transform parent)
	{
		GameObject group = Obj(rarity, parent);
		for (int i = 0; i < count; i++)
		{
			Shape(rarity + "_" + i, group.transform);
		}
		return group;
	}

	// A prefab template, inactive in the scene (under s_prefabs), registered for
	// Resources.Load("Prefabs/" + name).
	internal static GameObject Prefab(string name)
	{
		GameObject go = Obj(name, s_prefabs);
		Resources.Register("Prefabs/" + name, go);
		return go;
	}
}

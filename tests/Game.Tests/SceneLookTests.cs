// What the start places for the look of the scene: the layout fixes that size the logo and the
// grids and keep the dead walls by the camera, and the ambient animations that run in game time.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneLookTests : GameTestBase
{
	static GameScene Game { get { return GameScene.instance; } }

	/// <summary>
	/// Returns the first Transform with exactly that name among everything the host holds; First
	/// throws when there is no match.
	/// </summary>
	static Transform Named(string p_name)
	{
		return Host.All<Transform>().First(t => t.name == p_name);
	}

	[Fact]
	public void LayoutFixesSizeTheLogoAndTheGridsAndKeepTheWallsByTheCamera()
	{
		StartGame();
		// The logo's width is expected to be 900, and the shop's first grid to use 120x120 cells.
		Assert.Equal(900f, ((RectTransform)Named("Logo")).rect.width);
		Game.ShowShopScreen(true);
		Wait(0.5f);
		Assert.Equal(new Vector2(120f, 120f), Game.m_objectShop.GetComponentsInChildren<GridLayoutGroup>()[0].cellSize);
		ShopScene.instance.Back();
		Wait(1f);

		Game.Play();
		Wait(0.5f);
		Transform l_camera = Camera.main.transform, l_wall = Named("LeftWall");
		float l_distance = l_wall.position.x - l_camera.position.x, l_cameraX = l_camera.position.x;
		// The wall's x offset from the camera should equal half the orthographic size plus 18.5;
		// once a landing has moved the camera, the same offset (to 3 decimals) shows the wall
		// moved with it.
		Assert.Equal(Camera.main.orthographicSize / 2f + 18.5f, l_distance, 3);
		LandingSwipe();
		Wait(3f);
		Assert.NotEqual(l_cameraX, l_camera.position.x);
		Assert.Equal(l_distance, l_wall.position.x - l_camera.position.x, 3);

		Game.ShowModeSelect();
		Wait(1f);
		Assert.Equal(new Vector2(240f, 192f), Game.m_ModeSelectController.GetComponentsInChildren<GridLayoutGroup>()[0].cellSize);
		NoErrors();
	}

	[Fact]
	public void AmbientAnimationsMoveInGameTime()
	{
		StartGame();
		Transform l_sign = Named("Sign");
		Material l_sky = Named("Sky").GetComponent<Renderer>().material;
		float l_angle = l_sign.eulerAngles.z;
		Vector2 l_offset = l_sky.GetTextureOffset("_MainTex");
		Wait(0.5f);
		// Sampling the sign angle and the sky offset before and after half a second shows that
		// both animate without a run in progress.
		Assert.NotEqual(l_angle, l_sign.eulerAngles.z);
		Assert.NotEqual(l_offset, l_sky.GetTextureOffset("_MainTex"));

		Game.Play();
		Wait(0.5f);
		Text l_tutorial = Game.m_objectTextTutorial.GetComponentsInChildren<Text>()[0];
		// The tutorial text fades in: it is below full alpha after 0.5 s and fully opaque 2 s
		// later.
		Assert.True(l_tutorial.color.a < 1f);
		Wait(2f);
		Assert.Equal(1f, l_tutorial.color.a);

		Swipe(540, 500, 570, 620);
		WaitFor(() => Game.m_objectMiss.activeSelf, 2f);
		Transform l_missIcon = Game.m_objectMiss.transform.Find("Icon");
		float l_tilt = l_missIcon.localEulerAngles.z;
		Wait(0.1f);
		// The miss icon tilts, so its angle changes within 0.1 s.
		Assert.NotEqual(l_tilt, l_missIcon.localEulerAngles.z);
		NoErrors();
	}
}

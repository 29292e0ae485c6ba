/*
 * Checks that the splash scene, index 0, loads scene 1 between 1.9 and 2.1 seconds, after which
 * ZSplash is gone.
 */
using UnityEngine;
using Xunit;

public class SplashTests : GameTestBase
{
	[Fact]
	public void SplashLoadsTheGameSceneAfterTwoSeconds()
	{
		Assert.Equal(0, Host.LoadedScene);
		Assert.NotNull(Object.FindObjectOfType<ZSplash>());
		Wait(1.9f);
		Assert.Equal(0, Host.LoadedScene);
		Wait(0.2f);
		Assert.Equal(1, Host.LoadedScene);
		Assert.Null(Object.FindObjectOfType<ZSplash>());
		NoErrors();
	}
}

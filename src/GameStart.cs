/*
 * The start: stands in for the game's two scene files. It registers scene 0 (the splash) and
 * scene 1 (the game scene) with the stand-in engine, each built in code, and loads scene 0.
 */
using UnityEngine;

public static partial class GameStart
{
	public static void Boot(string dataDir = null)
	{
		Host.RegisterScene(0, BuildSplashScene);
		Host.RegisterScene(1, BuildGameScene);
		Host.Boot(0, dataDir);
	}

	static void BuildSplashScene()
	{
		new GameObject("Splash").AddComponent<ZSplash>();
	}

	static partial void BuildGameSceneContent();

	static void BuildGameScene()
	{
		BuildGameSceneContent();
	}
}

// Shared set-up of the tests: a fresh data folder, the start's scenes, and the stand-in loop.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTestBase : IDisposable
{
	protected const float FrameTime = 1f / 60f;
	readonly string m_dataDir;

	protected GameTestBase()
	{
		m_dataDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(m_dataDir);
		Host.Output = TextWriter.Null;
		GameStart.Boot(m_dataDir);
	}

	public void Dispose()
	{
		try
		{
			Directory.Delete(m_dataDir, true);
		}
		catch (IOException)
		{
		}
	}

	protected static void Wait(float seconds)
	{
		Host.Run(seconds);
	}

	// Runs frames until the condition holds; fails after `seconds`.
	protected static void WaitFor(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 60f && !condition(); i++)
		{
			Host.Frame();
		}
		Assert.True(condition());
	}

	// The splash has passed and the game scene has started (home screen).
	protected static void StartGame()
	{
		Wait(2.2f);
	}

	// What the example's `swipe` does: down, a few moves, up (screen pixels).
	protected static void Swipe(float x1, float y1, float x2, float y2)
	{
		for (int i = 0; i <= 4; i++)
		{
			Host.Pointer(true, x1 + (x2 - x1) * i / 4f, y1 + (y2 - y1) * i / 4f);
			Host.Frame();
		}
		Host.Pointer(false, x2, y2);
		Host.Frame();
	}

	// The game scene, loaded with these prefs set while the splash shows, and settled.
	protected static void Start(params (string key, int value)[] p_prefs)
	{
		foreach ((string key, int value) in p_prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		StartGame();
		Wait(0.3f);
	}

	// The home screen, with the privacy policy accepted.
	protected static void Home()
	{
		StartGame();
		Find<ZPrivacyMgr>().buttonCallback(1);
		Wait(0.5f);
	}

	// A swipe that lands the bottle upright on the next platform from a fresh start.
	protected static void LandingSwipe()
	{
		Swipe(540, 500, 590, 690);
	}

	// What the stand-ins log (OpenURL, Debug.Log, the SDKs) while p_action runs.
	protected static string Logged(Action p_action)
	{
		StringWriter l_log = new StringWriter();
		Host.Output = l_log;
		try
		{
			p_action();
		}
		finally
		{
			Host.Output = TextWriter.Null;
		}
		return l_log.ToString();
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		foreach (T found in Host.All<T>())
		{
			return found;
		}
		return null;
	}

	protected static void NoErrors()
	{
		Assert.Empty(Host.Errors);
	}
}

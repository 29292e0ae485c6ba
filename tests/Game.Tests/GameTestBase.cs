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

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

	protected static void NoErrors()
	{
		Assert.Empty(Host.Errors);
	}
}

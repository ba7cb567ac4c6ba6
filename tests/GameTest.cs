using System;
using System.IO;
using UnityEngine;

/// <summary>Starts each test on an empty world with a prefs folder of its own; the engine is one per process, so tests run one at a time.</summary>
[Xunit.Collection("engine")]
public abstract class GameTest : IDisposable
{
	protected readonly string mDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Application.persistentDataPath = mDataPath;
		Engine.Reset();
		Scenes.Register();
	}

	/// <summary>Runs the game for the given seconds of frames.</summary>
	protected static void Wait(float seconds) { Engine.Run(seconds, Program.FrameTime); }

	public virtual void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(mDataPath, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
	}
}

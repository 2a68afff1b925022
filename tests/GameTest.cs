using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Each test: a fresh persistentDataPath, the stand-in server's hosts, a reset engine and the start's scenes registered.
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable(Host.PersistentDataPathVariable, dataPath);
		Environment.SetEnvironmentVariable(Host.HostsVariable, StandInServer.HostsSetting(StandInServer.Start()));
		Host.Reset();
		GameScenes.Register();
	}

	/// Runs frames until the condition holds (at most max frames, 2 ms apart so web answers can arrive, even on a loaded machine); returns the condition.
	protected static bool RunUntil(Func<bool> condition, int max = 5000)
	{
		for (int i = 0; i < max && !condition(); i++) { Host.RunFrames(1); System.Threading.Thread.Sleep(2); }
		return condition();
	}

	public void Dispose()
	{
		Host.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}

using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game's scenes on the engine stand-in as the host does.
/// </summary>
public static class Play
{
	/// <summary>
	/// A fresh engine with PlayerPrefs kept in prefsFile, and the Cricket scene loaded.
	/// </summary>
	public static void Cricket(string prefsFile)
	{
		EngineLoop.Reset();
		PlayerPrefs.FilePath = prefsFile;
		Program.RegisterScenes();
		Application.LoadLevel("Cricket");
		EngineLoop.Step();
	}

	public static string NewPrefs()
	{
		return Path.Combine(Path.GetTempPath(), "cricket-" + Path.GetRandomFileName());
	}
}

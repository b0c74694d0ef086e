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
		// A new start of the program has no handlers left in the game's static events.
		foreach(System.Reflection.FieldInfo f in typeof(EventManager).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
			f.SetValue(null, null);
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

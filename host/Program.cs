// The host: does Unity's part for the game. It names the scenes, loads Splash, runs frames on the
// engine stand-in and reads typed commands (tap, swipe, back, wait, screen), one per line.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Program
{
	/// <summary>
	/// The two scenes and the root prefabs that each one instantiates.
	/// </summary>
	public static void RegisterScenes()
	{
		EngineLoop.Scenes["Splash"] = new string[] { "SceneHandler" };
		EngineLoop.Scenes["Cricket"] = new string[] { "MainCamera", "GameManager", "SoundManager", "MainScreenManager" };
	}

	public static int Main(string[] args)
	{
		for(int i = 0; i < args.Length - 1; i++)
		{
			if(args[i] == "--prefs")
				PlayerPrefs.FilePath = args[i + 1];
		}
		// The game's scripts and prefabs, as Unity loads them with the player.
		System.Reflection.Assembly.Load("Game");
		RegisterScenes();
		// The player seeds its random numbers anew at each start.
		UnityEngine.Random.seed = Environment.TickCount;
		Application.LoadLevel("Splash");
		EngineLoop.Step();
		List<string> shown = EngineLoop.ScreenText();
		Print(shown);
		string line;
		while(!Application.isQuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			if(words[0] == "tap" && words.Length > 1)
			{
				if(!EngineLoop.Tap(line.Trim().Substring(4).Trim()))
					Console.WriteLine("no active object named " + line.Trim().Substring(4).Trim());
			}
			else if(words[0] == "swipe" && words.Length == 5)
				EngineLoop.Swipe(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
			else if(words[0] == "back")
				EngineLoop.Back();
			else if(words[0] == "wait" && words.Length == 2)
				EngineLoop.Run(float.Parse(words[1]));
			else if(words[0] == "screen")
			{
				Print(EngineLoop.ScreenText());
				continue;
			}
			else
			{
				Console.WriteLine("commands: tap NAME, swipe X0 Y0 X1 Y1, back, wait SECONDS, screen");
				continue;
			}
			List<string> now = EngineLoop.ScreenText();
			foreach(string gone in shown)
			{
				if(!now.Contains(gone))
					Console.WriteLine("  - " + gone);
			}
			foreach(string added in now)
			{
				if(!shown.Contains(added))
					Console.WriteLine("  + " + added);
			}
			shown = now;
		}
		return 0;
	}

	static void Print(List<string> screen)
	{
		Console.WriteLine("screen:");
		foreach(string item in screen)
			Console.WriteLine("  " + item);
	}
}

// The start: boots the game as Unity would. Starts the stand-in server, points the code's hosts and
// persistentDataPath at this machine, registers the boot chain's scenes, loads SeleccionIdioma and runs frames.
// Then reads lines from standard input:
//   frames N              runs N frames
//   scene                 prints the loaded scene and the UFE screen shown
//   PATH MESSAGE [ARG]    (PATH in double quotes when it holds spaces) sends MESSAGE (with ARG) to the active object at PATH (a click), then runs 10 frames
// The game's log (Debug.Log, print...) goes to the console.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(Host.PersistentDataPathVariable)))
			Environment.SetEnvironmentVariable(Host.PersistentDataPathVariable, Path.Combine(Path.GetTempPath(), "game-start"));
		Directory.CreateDirectory(Application.persistentDataPath);
		Console.WriteLine("persistentDataPath: " + Application.persistentDataPath);
		Environment.SetEnvironmentVariable(Host.HostsVariable, StandInServer.HostsSetting(StandInServer.Start()));
		Host.Reset();
		GameScenes.Register();
		Host.LoadScene("SeleccionIdioma");
		Run(100);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			int quote = line.StartsWith("\"") ? line.IndexOf('"', 1) : -1; // a PATH in double quotes may hold spaces
			string[] words = quote < 0 ? line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries)
				: new[] { line.Substring(1, quote - 1) }.Concat(line.Substring(quote + 1).Split(' ', 2, StringSplitOptions.RemoveEmptyEntries)).ToArray();
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line);
			if (words[0] == "frames" && words.Length == 2) Run(int.Parse(words[1]));
			else if (words[0] == "scene") Console.WriteLine("scene: " + Application.loadedLevelName + ", UFE screen: " + UFE.currentScreenName);
			else if (words.Length < 2) Console.WriteLine("usage: frames N | scene | PATH MESSAGE [ARG]");
			else
			{
				GameObject target = GameObject.Find(words[0]);
				if (target == null) Console.WriteLine("no active object at " + words[0]);
				else if (words.Length == 3) target.SendMessage(words[1], words[2]);
				else target.SendMessage(words[1]);
				Run(10);
			}
		}
		StandInServer.Stop();
	}

	// Frames at Unity's pace (50 per second), so the real HTTP requests finish in the frames they would.
	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) { Host.RunFrames(1); Thread.Sleep(20); }
	}
}

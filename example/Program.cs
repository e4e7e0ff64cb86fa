using System;
using UnityEngine;

/// <summary>
/// The start: registers the scenes and prefabs, loads StartSurface, then plays the lines typed on
/// standard input until its end or until the game quits. The first argument, when given, is the
/// platform (Android for the touch steering wheel).
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Engine.sceneLoaded = name => Console.WriteLine("scene " + name);
		Start(args.Length > 0 ? args[0] : "WindowsPlayer");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Player.Do(line);
	}

	/// <summary>Registers everything and runs StartSurface's first frame.</summary>
	public static void Start(string platform) {
		Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
		Scenes.Register();
		Application.LoadLevel("StartSurface");
		Player.Frame();
	}
}

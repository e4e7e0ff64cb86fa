using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example as a player would, with the saved lines given, and types lines into it.</summary>
static class Play {
	public static List<string> log = new List<string>();

	public static void Begin(string prefs = "", string platform = "WindowsPlayer") {
		Engine.Reset();
		GameData.isPC = true;
		GameData.Reset();
		PlayerPrefs.path = Path.GetTempFileName();
		File.WriteAllText(PlayerPrefs.path, prefs.Replace(' ', '\n'));
		log.Clear();
		Engine.log = log.Add;
		Program.Start(platform);
	}

	/// <summary>Starts level n from the level select, the level before it cleared with a star.</summary>
	public static void Drive(int level, string prefs = "", string platform = "WindowsPlayer") {
		Begin(prefs + " Level" + (level - 1) + "=1", platform);
		Do("click b_StartGame", "click Button_" + level, "wait 2.2");
	}

	/// <summary>Drives through the three stars into the bay and stands there until the level is won.</summary>
	public static void Park() {
		Do("push Car -10 0 0", "wait 3.98", "push Car 0 0 0", "wait 1.2");
	}

	public static void Do(params string[] lines) {
		foreach (string line in lines) Player.Do(line);
	}

	public static GameObject Find(string name) { return Player.Find(name); }
	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	public static Vector3 Scale(string name) { return Find(name).transform.localScale; }
}

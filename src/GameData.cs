/*
 * Holds static game state shared across scenes: the pause, win and game-over flags, audio
 * settings, the level timer and level numbers. It also provides helpers that load scenes by name.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoBehaviour {
	
	public static bool isStop = false;
	
	public static bool isGameOver = false;
	
	public static bool isWin = false;
	
	public static bool isDebugVersion = false;
	
	public static bool isOnSound = true;
	
	public static bool isOnBgm = true;
	
	public static float soundValue = 1;
	
	public static float bgmValue = 0.4f;
	
	public static bool isPC = true;
	
	public static float gameTime = 30f;
	
	public static int currentLevel = 1;
	
	public static int totalLevel = 20;
	
	public static int maxControlSteer = 90;
	
	public static GameObject loadingPlayerPrefs;
	
	/// <summary>
	/// GameMain.Start calls this so a new run begins with the pause, win and game-over flags all
	/// cleared.
	/// </summary>
	public static void Reset(){
		isGameOver = false;
		isStop = false;
		isWin = false;
	}
		
	public static void SetSound(bool isOn){
		isOnSound = isOn;
	}
	
	/// <summary>
	/// As a coroutine this only waits when started by a MonoBehaviour, as GameOverMenu.OnReSet
	/// does, and then loads MotorScene.
	/// </summary>
	public static IEnumerator WaitAndLoadLevel(float waitTime){
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel ("MotorScene");
	}
	
	public static IEnumerator Wait(float waitTime){
		yield return new WaitForSeconds(waitTime);
	}
	
	/// <summary>
	/// Uses the prefab that ChooseLevelControl or GameMain assigns in Start.
	/// </summary>
	public static void InstantiateLoading(){
		Instantiate(loadingPlayerPrefs);
	}
	
	public static void MoreGames(){
		Debug.Log("MoreGame");
	}
	
	public static void Rate(){
		Debug.Log("Rate");
	}
	
	public static void LoadChooseLevel(){
		Application.LoadLevelAsync("ChooseLevel");
	}
	
	public static void LoadHelp(){
		Application.LoadLevelAsync("Help");
	}
	
	public static void LoadStartSurface(){
		Application.LoadLevelAsync("StartSurface");
	}
	
	
}

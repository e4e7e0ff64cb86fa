/*
 * Loading screen that starts an async load of the scene named in changeSceneName and shows raw
 * progress, 0 to 1, every frame.
 */
using UnityEngine;
using System.Collections;

public class changeScene : MonoBehaviour {
	public static string changeSceneName = "sad";
	AsyncOperation async;
	public 	tk2dTextMesh text;
	
	void Start () {
		StartCoroutine(loadScene());
	}

	IEnumerator  loadScene() {
		async = Application.LoadLevelAsync(changeSceneName);
		yield return async;
	}
	
	void Update () {
		text.text = string.Empty + async.progress;
		text.Commit();
	}	
}

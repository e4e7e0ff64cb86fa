/*
 * Help screen that plays camera music per the BGM setting and returns to the start surface on
 * Escape.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour {

	void Start () {
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.Play(); 
	}

	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			OnBack();
		}
	}
	
	public void OnBack() {
		Camera.main.audio.Stop(); 
		GameData.LoadStartSurface();
	}
}

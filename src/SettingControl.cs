/*
 * Settings screen with music and sound toggles. Start loads the toggles from GameData and
 * reapplies the music setting. Each toggle stores its flag in GameData, sets the volume to 1 or 0
 * and saves it to PlayerPrefs; music changes also mute or unmute the main camera's audio and start
 * it if stopped.
 */
using UnityEngine;

public class SettingControl : MonoBehaviour {
	public tk2dUIToggleButton b_music, b_sound;
	public tk2dUIItem b_Goback;
	public bool inShow = false;
	public AudioSource bg_Music;

	// Use this for initialization
	void Start () {
		b_music.OnToggle += OnPress;
		b_sound.OnToggle += OnPress;
		b_Goback.OnClick += OnBack;
		b_music.IsOn = GameData.isOnBgm;
		b_sound.IsOn = GameData.isOnSound;
		SaveBgmSetting(b_music.IsOn);
	}
	
	// Update is called once per frame
	void Update () {
		// Escape returns to the start surface only while inShow is set.
		if (Input.GetKeyUp(KeyCode.Escape) && inShow) {
			OnBack();
		}
	}

	public void OnBack() {
		GameData.LoadStartSurface();
	}
	
	public void OnPress(tk2dUIToggleButton button) {
		if (button == b_music) {
			SaveBgmSetting(button.IsOn);
		} else if (button == b_sound) {
			SaveSoundSetting(button.IsOn);
		}		
	}
	
	private void SaveBgmSetting(bool value) {
		GameData.isOnBgm = value;
		if (GameData.isOnBgm) {
			GameData.bgmValue = 1;
		} else {
			GameData.bgmValue = 0;
		}
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
		
		if (!Camera.main.audio.isPlaying) {
			Camera.main.audio.Play(); 
		}
		PlayerPrefs.SetFloat("BgmValue", GameData.bgmValue);
	}
	
	private void SaveSoundSetting(bool value) {
		GameData.isOnSound = value;
		if (GameData.isOnSound) {
			GameData.soundValue = 1;
		} else {
			GameData.soundValue = 0;
		}
		
		PlayerPrefs.SetFloat("SoundValue", GameData.soundValue);
	}
}

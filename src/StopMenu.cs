/*
 * Pause menu: Show activates it, tweens its scale up from zero and sets the global stop flag,
 * while Hide stops the tween, shrinks it and clears the flag. Back and choose buttons are wired
 * only while enabled, so they detach whenever Hide deactivates the menu.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour {
	public tk2dUIItem continueButton;
	public tk2dUIItem chooseButton;
	public tk2dUIItem retryButton;
	public tk2dUIItem backButton;
	public tk2dUIItem moreButton;
	public tk2dUIToggleButton stopButton;
	void OnEnable(){
		backButton.OnClick += GameData.LoadStartSurface;
		chooseButton.OnClick += GameData.LoadChooseLevel;
	}
	void OnDisable(){
		backButton.OnClick -= GameData.LoadStartSurface;
		chooseButton.OnClick -= GameData.LoadChooseLevel;
	}
	void Start () {
		continueButton.OnClick += ContinueGame;
		retryButton.OnClick += OnReset;
		// Starting at zero scale and inactive means the first Show always tweens up from nothing.
		transform.localScale = new Vector3(0,0,1);
		gameObject.SetActive( false );
	}
	void Update () {
		
	}
	void OnReset(){
		GameData.Reset();
		Application.LoadLevel(Application.loadedLevelName);
	}
	public void Show(){
		gameObject.SetActive( true );
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = true;
		iTween.ScaleTo(gameObject,iTween.Hash("name","stopmenu","time",0.3,"x",1,"y",1,"EaseType","easeOutBack"));
	}
	void ContinueGame(){
		// Continue only sets the pause toggle on; nothing here calls Hide directly.
		stopButton.IsOn = true;
	}
	public void Hide(){
		iTween.Stop(gameObject);
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = false;
		gameObject.SetActive( false );
	}
}

/*
 * Keeps the game-over panel hidden at zero scale until Update sees GameData.isGameOver or the
 * timer at or below zero. It then shows the panel once with a scale-in tween. Its buttons return
 * to the start screen, open the level list, or reload MotorScene.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
	public tk2dUIItem chooseButton;
	public tk2dUIItem retryButton;
	public tk2dUIItem backButton;
	public tk2dUIItem moreButton;
	
	public AudioSource gameOverSound;
	public bool isOn = false;
	
	void OnEnable()
	{
		backButton.OnClick += GameData.LoadStartSurface;
        chooseButton.OnClick += GameData.LoadChooseLevel;
	}
    void OnDisable()
    {
        backButton.OnClick -= GameData.LoadStartSurface;
        chooseButton.OnClick -= GameData.LoadChooseLevel;
    }
	
	void Start () 
	{
		transform.localScale = new Vector3 (0,0,1);
		retryButton.OnClick += OnReSet;
	}
	
	void OnReSet(){
		GameData.InstantiateLoading();
		// Shows the loading overlay, then reloads MotorScene after 1 s.
		StartCoroutine(GameData.WaitAndLoadLevel(1f));
	}
	
	void Update () 
	{
		if(GameData.isGameOver && !isOn){
			Show();
			isOn = true;
			if(GameData.isOnBgm){
				// The oncomplete of this 0.5 s iTween calls PlayGameOverSound, so the sound plays
				// as the panel finishes scaling in.
				iTween.MoveTo(gameObject, iTween.Hash("name","playGameOverSound", "time", .5, "oncomplete", "PlayGameOverSound"));
			}
		}
		// On timeout this panel sets isGameOver itself, which also makes GameMain stop the music.
		if(GameData.gameTime <= 0 && !isOn){
			Show();
			isOn = true;
			GameData.isGameOver = true;
			if(GameData.isOnBgm){
				iTween.MoveTo(gameObject, iTween.Hash("name","playGameOverSound", "time", .5, "oncomplete", "PlayGameOverSound"));
			}
		}
		
	}
	
	public void PlayGameOverSound(){
		gameOverSound.volume = GameData.soundValue;
		gameOverSound.loop = false;
		gameOverSound.Play();
	}
	
	public void Show(){
		Instantiate(Resources.Load("housead"));
		transform.localScale = new Vector3(0, 0, 1);
		GameData.isStop = true;
		iTween.ScaleTo(gameObject,iTween.Hash("name","gameovermenu", "time", .5, "x", 1,  "y",  1, "EaseType", "easeOutBack"));
	}
	
	public void Hide(){
		iTween.StopByName("gameovermenu");
		transform.localScale = new Vector3(0, 0, 1);
		GameData.isStop = false;
	}
}

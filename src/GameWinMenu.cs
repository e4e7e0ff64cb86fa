/*
 * Runs the level-complete screen. Start saves the star grade read from Car to PlayerPrefs and
 * shrinks the stars and buttons to zero scale. iTween then pops in one star per grade point at 0.8
 * s intervals, each with a rising-pitch sound, and finally shows the buttons and plays the win
 * sound. The choose and back buttons are wired in OnEnable and OnDisable, while reset and next are
 * subscribed in Start.
 */
using UnityEngine;

public class GameWinMenu : MonoBehaviour {
	public GameObject s1, s2, s3;
	public tk2dUIItem nextButton, backButton, resetButton, chooseButton, moregamesButton;
	public float showtime = 0;

	public AudioSource starSound, winSound;

	public GameObject loadingPlayerPrefs;

	void OnEnable() {
		chooseButton.OnClick += GameData.LoadChooseLevel;
		backButton.OnClick += GameData.LoadStartSurface;
	}

	void OnDisable() {
		chooseButton.OnClick -= GameData.LoadChooseLevel;
		backButton.OnClick -= GameData.LoadStartSurface;
	}

	void LoadChooseLevel() {
		Application.LoadLevel("ChooseLevel");
	}

	void LoadStartSurface() {
		Application.LoadLevel("StartSurface");
	}


	/// <summary>
	/// Keeps only the best grade per level. A missing key reads as -1, so any grade, including 0,
	/// is written the first time, and a lower later grade leaves it untouched. Debug builds use a
	/// separate "DebugLevel" key set.
	/// </summary>
	private int SaveGrade() {
		int grade = Car.GetInstance().getStarCount;
		Debug.Log("Complete left time : " + GameData.gameTime + " --> Grade : " + grade);

		if (GameData.isDebugVersion) {
			if (grade > PlayerPrefs.GetInt("DebugLevel" + GameData.currentLevel, -1)) {
				PlayerPrefs.SetInt("DebugLevel" + GameData.currentLevel, grade);
			}
		} else {
			if (grade > PlayerPrefs.GetInt("Level" + GameData.currentLevel, -1)) {
				PlayerPrefs.SetInt("Level" + GameData.currentLevel, grade);
			}
		}
		
		return grade;
	}

	// Use this for initialization
	void Start () {
		Instantiate(Resources.Load("housead"));

		int grade = SaveGrade();

		resetButton.OnClick += OnReset;
		nextButton.OnClick += OnNextLevel;
		showtime = 0f;
		s1.transform.localScale = new Vector3(0f, 0f, 1f);
		s2.transform.localScale = new Vector3(0f, 0f, 1f);
		s3.transform.localScale = new Vector3(0f, 0f, 1f);
		nextButton.transform.localScale = new Vector3(0f, 0f, 1f);
		backButton.transform.localScale = new Vector3(0f, 0f, 1f);
		moregamesButton.transform.localScale = new Vector3(0f, 0f, 0f);
		resetButton.transform.localScale = new Vector3(0f, 0f, 1f);
		chooseButton.transform.localScale = new Vector3(0f, 0f , 1f);
		if (grade == 3) {
			showtime = 2.4f;
			iTween.ScaleTo(s1.gameObject, iTween.Hash("delay", 0.8, "time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack"));
			iTween.ScaleTo(s2.gameObject, iTween.Hash("delay", 1.6, "time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack"));
			iTween.ScaleTo(s3.gameObject, iTween.Hash("delay", 2.4, "time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack"));

			// These zero-time MoveTo calls act only as timers: their oncomplete callbacks fire
			// Play1 to Play3 at the same delays as the matching star pops.
			iTween.MoveTo(gameObject, iTween.Hash("delay", 0.8, "time" , 0, "oncomplete", "Play1"));
			iTween.MoveTo(gameObject, iTween.Hash("delay", 1.6, "time" , 0, "oncomplete", "Play2"));
			iTween.MoveTo(gameObject, iTween.Hash("delay", 2.4, "time" , 0, "oncomplete", "Play3"));
		} else if (grade == 2) {
			showtime = 1.6f;
			iTween.ScaleTo(s1.gameObject, iTween.Hash("delay", 0.8, "time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack"));
			iTween.ScaleTo(s2.gameObject, iTween.Hash("delay", 1.6, "time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack"));
			
			iTween.MoveTo(gameObject, iTween.Hash("delay", 0.8, "time" , 0, "oncomplete", "Play1"));
			iTween.MoveTo(gameObject, iTween.Hash("delay", 1.6, "time" , 0, "oncomplete", "Play2"));
		}  else if (grade == 1) {
			showtime = 0.8f;
			iTween.ScaleTo(s1.gameObject, iTween.Hash("delay", 0.8, "time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack"));
			
			iTween.MoveTo(gameObject, iTween.Hash("delay", 0.8, "time" , 0, "oncomplete", "Play1"));
		} else {
			showtime = 0f;
		}
		
		// Buttons appear as the last star starts its pop. For example, grade 2 sets showtime to
		// 1.6, so ShowButton runs 1.6 s after Start; grade 0 shows them at once.
		iTween.ScaleTo(gameObject, iTween.Hash("delay", showtime,"oncomplete", "ShowButton"));
	}

	public void ShowButton() {
		iTween.ScaleTo(nextButton.gameObject, iTween.Hash("time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack"));
		iTween.ScaleTo(resetButton.gameObject, iTween.Hash("time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack"));
		iTween.ScaleTo(backButton.gameObject, iTween.Hash("time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack")); 
		iTween.ScaleTo(chooseButton.gameObject, iTween.Hash("time" , 0.2, "x", 1, "y", 1 , "EaseType", "easeOutBack")); 
		
		// 播放胜利音效
		if (GameData.isOnBgm) {
			winSound.volume = GameData.soundValue;
			winSound.Play();
		}
	}
	
	public void OnNextLevel() {
		GameData.currentLevel++;
		// Past totalLevel it goes back to level selection; otherwise it spawns the loading widget
		// and WaitAndLoadLevel loads after 1 s.
		if (GameData.currentLevel > GameData.totalLevel) {
		 	GameData.LoadChooseLevel();
		 	return;
		}

		GameData.InstantiateLoading ();
		StartCoroutine (GameData.WaitAndLoadLevel (1f));
		
	}

	public void Play1() {
		if (GameData.isOnSound) {
			// Play1, Play2 and Play3 replay the same clip at pitch 1, 1.2 and 1.6; Stop before
			// Play restarts a clip that is still ringing.
			starSound.pitch = 1f;
			starSound.volume = GameData.soundValue;
			starSound.Stop();
			starSound.Play();
		}
	}
	
	public void Play2() {
		if (GameData.isOnSound) {
			starSound.pitch = 1.2f;
			starSound.volume = GameData.soundValue;
			starSound.Stop();
			starSound.Play();
		}
	}
	
	public void Play3() {
		if (GameData.isOnSound) {
			starSound.pitch = 1.6f;
			starSound.volume = GameData.soundValue;
			starSound.Stop();
			starSound.Play();
		}
	}

	void OnReset() {
		GameData.Reset();
		Application.LoadLevel(Application.loadedLevelName);
	}

	
	// Update is called once per frame
	void Update () {
		
	}
}

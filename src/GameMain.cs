/*
 * Runs a level. On-screen tk2d buttons set motor and brake torque on the wheels of the Car
 * singleton, a toggle opens the stop menu, and a button swaps between the follow camera and the
 * first-person camera. Each frame, Update counts down the shared GameData.gameTime while play is
 * active and drives the car's lights and engine sound. It also applies brake torque whenever the
 * front-right wheel has no motor torque. SetGameWin and SetGameOver set the shared flags that stop
 * the timer and that the menus read.
 */
using UnityEngine;

public class GameMain : MonoBehaviour {
	
	public Car carTarget;
	
	public tk2dTextMesh Timetext;
	public tk2dButton gasButton;
	public tk2dButton gasButtonInverse;
	public tk2dButton breakeButton;
	public int mdirection = 0;
	
	public float time = 100;
	
	public tk2dUIItem changeViewButton;
	public tk2dUIToggleButton stopButton;
	public tk2dUIManager uiManager;
	
	public StopMenu stopMenu;
	
	public Camera fistCamera;
	public int cameraIndex = 2;
	public CameraFollow godCamera;
	
	public AudioSource bgmSound;
	
	public PanCtrl pan;
	
	bool isMotoSoundPlaying;
	
	public string notice;
	
	private static GameMain instance = null;
	
	public GameObject loadingPlayerPrefs;

	public static GameMain GetInstance(){
		return instance;
	}
	
	void Awake(){
		instance = this;
		cameraIndex = 2;
		if(GameData.isDebugVersion && Application.platform == RuntimePlatform.WindowsPlayer){
			if(Application.loadedLevelName.Contains("Level") && Application.loadedLevelName != "Airport"){
				Debug.Log(" name is : " + Application.loadedLevelName);
				// Takes the digits after the five-character prefix, so scene "Level12" gives 12.
				GameData.currentLevel = int.Parse(Application.loadedLevelName.Substring(5));
				Debug.Log("Current Level : "+GameData.currentLevel);
			}
		}
		time = 140;
		// Adds 40 s per full block of five levels: levels 1-5 get 140, level 7 gets 140 + 40*(6/5)
		// = 180, and level 20 gets 260.
		GameData.gameTime = time + 40*((GameData.currentLevel-1)/5);
		Debug.Log("Star Time ; "+GameData.gameTime/4);
	}
	
	// Use this for initialization
	void Start () {
		transform.parent = null;
		carTarget = Car.GetInstance();
		carTarget.rigidbody.centerOfMass = new Vector3(0,0,0);
		
		gasButton.ButtonUpEvent += OnGasUp;
		gasButton.ButtonDownEvent += OnGasDown;
		
		gasButtonInverse.ButtonUpEvent += OnGasInverseUp;
		gasButtonInverse.ButtonDownEvent += OnGasInverseDown;
		
		breakeButton.ButtonUpEvent += OnBreakUp;
		breakeButton.ButtonDownEvent += OnBreakDown;
		
		changeViewButton.OnClick += ChangeView;
		stopButton.OnToggle += StopGame;
		
		gasButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		breakeButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		
		godCamera.target = carTarget.targetPoint;
		godCamera.godPoint = carTarget.godPoint[0];
		godCamera.changeValue = 0.5f;
		godCamera.isGod = true;
		godCamera.SetIn();
		fistCamera = carTarget.fistCamera;
		
		// cameraIndex 2 matches this start state, with the follow camera on and the first-person
		// camera off.
		godCamera.enabled = true;
		fistCamera.enabled = false;
		
		if(GameData.isOnBgm){
			bgmSound.volume = GameData.bgmValue;
			bgmSound.loop = true;
			bgmSound.Play();
		}
		
		if(carTarget.rightLight != null){
			carTarget.rightLight.enabled = false;
			carTarget.leftLight.enabled = false;
		}
		
		GameData.Reset();
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
	}
	
	void StopGame(tk2dUIToggleButton obj){
		if(!stopButton.IsOn){
				stopMenu.Show();
		}
		else {
				stopMenu.Hide();
		}
	}
	
	void ChangeView(){
		// Alternates 2 to 1 and 1 to 2.
		cameraIndex = cameraIndex %2 + 1;
		if(cameraIndex == 1){
			godCamera.enabled = false;
			fistCamera.enabled = true;
			fistCamera.gameObject.SetActive(true);
			godCamera.gameObject.SetActive(false);
		} else if(cameraIndex == 2){
			godCamera.enabled = true;
			fistCamera.enabled = false;
			fistCamera.gameObject.SetActive(false);
			godCamera.gameObject.SetActive(true);
		}
	}
	
	void OnGasDown(tk2dButton source){
		gasButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		mdirection = 1;
		carTarget.wfr.motorTorque = mdirection*carTarget.maxMoto;
		carTarget.wfl.motorTorque = mdirection*carTarget.maxMoto;
		if(!isMotoSoundPlaying){
			carTarget.currentMotoSound.Play();
			isMotoSoundPlaying = true;
		}
	}
	
	void OnGasUp(tk2dButton source){
		gasButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		// Clears torque only if forward is still the active direction, so releasing gas after
		// pressing reverse leaves the reverse torque in place.
		if(mdirection == 1){
			carTarget.wfr.motorTorque = 0;
			carTarget.wfl.motorTorque = 0;
			mdirection = 0;
		}
	}
	
	void OnGasInverseDown(tk2dButton source){
		gasButtonInverse.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		mdirection = -1;
		// Reverse uses half of maxMoto.
		carTarget.wfr.motorTorque = mdirection*carTarget.maxMoto/2.0f;
		carTarget.wfl.motorTorque = mdirection*carTarget.maxMoto/2.0f;
	}
	
	void OnGasInverseUp(tk2dButton source){
		gasButtonInverse.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		if(mdirection == -1){
			carTarget.wfr.motorTorque = 0;
			carTarget.wfl.motorTorque = 0;
			mdirection = 0;
		}
	}
	
	void OnBreakDown(tk2dButton source){
		// Only stores the chosen brake torque; Update applies it to the wheels while no motor
		// torque is set.
		carTarget.nowCarBreakToque = carTarget.carParkingBreakToque;
		breakeButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
	}
	
	void OnBreakUp(tk2dButton source){
		carTarget.nowCarBreakToque = carTarget.carNomalBreakToque;
		breakeButton.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameData.isGameOver){
			bgmSound.Stop();
		}
		if(GameData.isWin){
			bgmSound.Stop();
		}
		// The timer runs only during active play, and the shown value is truncated to whole
		// seconds and never drops below 0.
		if(!GameData.isStop && !GameData.isWin && !GameData.isGameOver){
			GameData.gameTime -= Time.deltaTime;
			int seconds = (int)GameData.gameTime;
			if(seconds < 0){
				seconds = 0;
			}
			Timetext.text = "TIME:"+seconds.ToString()+"s";
			Timetext.Commit();
		}

		time = GameData.gameTime;
		// Both lights show while the parking brake is held. With forward torque, a steer angle
		// above 5 lights only rightLight and one below -5 lights only leftLight.
		if(carTarget.leftLight != null){
			if(carTarget.nowCarBreakToque == carTarget.carParkingBreakToque){
				carTarget.leftLight.enabled = true;
				carTarget.rightLight.enabled = true;	
			}else {
				carTarget.leftLight.enabled = false;
				carTarget.rightLight.enabled = false;
			}
			if(carTarget.wfl.motorTorque > 0){
				if(carTarget.wfl.steerAngle > 5){
					carTarget.rightLight.enabled = true;
					carTarget.leftLight.enabled = false;
				}
				if(carTarget.wfl.steerAngle < -5){
					carTarget.rightLight.enabled = false;
					carTarget.leftLight.enabled = true;
				}
			}
		}
		
		
		// With no motor torque, every wheel gets nowCarBreakToque while the engine pitch drops
		// toward 0.5 and the volume falls by 0.01 per frame. From volume 1 it stops after about
		// 100 frames and clears isMotoSoundPlaying, so the next gas press restarts it.
		if(carTarget.wfr.motorTorque == 0){
			carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
			carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
			for(int i=0;i<carTarget.wbl.Length;i++){
				carTarget.wbl[i].brakeTorque = carTarget.nowCarBreakToque;
			}
			for(int i=0;i<carTarget.wbr.Length;i++){
				carTarget.wbr[i].brakeTorque = carTarget.nowCarBreakToque;
			}
			if(carTarget.currentMotoSound.pitch > 0.5f){
				carTarget.currentMotoSound.pitch -= 0.01f;
			}
			
			if(carTarget.currentMotoSound.volume > 0.01f){
				carTarget.currentMotoSound.volume -= 0.01f;
			}else {
				carTarget.currentMotoSound.volume = 0;
				isMotoSoundPlaying = false;
				carTarget.currentMotoSound.Stop();
			}
		}else{
			// Under torque the brakes are released. Reverse still fades the engine sound, while
			// forward raises the pitch to 0.95 and the volume up to soundValue.
			carTarget.wfl.brakeTorque = 0;
			carTarget.wfr.brakeTorque = 0;
			for(int i=0;i<carTarget.wbl.Length;i++){
				carTarget.wbl[i].brakeTorque = 0;
			}
			for(int i=0;i<carTarget.wbr.Length;i++){
				carTarget.wbr[i].brakeTorque = 0;
			}
			if(mdirection == -1){
				if(carTarget.currentMotoSound.volume > 0.01f){
					carTarget.currentMotoSound.volume -= 0.01f;
				}else {
					carTarget.currentMotoSound.volume = 0;
					isMotoSoundPlaying = false;
					carTarget.currentMotoSound.Stop();
				}
			}else {
				if(carTarget.currentMotoSound.pitch < 0.95f){
					carTarget.currentMotoSound.pitch += 0.01f;
				}
				if(carTarget.currentMotoSound.volume < GameData.soundValue){
					carTarget.currentMotoSound.volume += 0.01f;
				}
			}
		}
	}
	
	
	public void SetButtonEnable(bool value){
		gasButton.gameObject.SetActive(value);
	}
	
	public void SetGameWin(){
		
		// The isWin guard keeps repeated calls from creating more than one win menu, and isStop
		// also halts the timer.
		if(GameData.isWin){
			return;
		}
		GameData.isStop = true;
		GameData.isWin = true;

		GameObject uimanager = GameObject.Find("tk2dUIManager");
		// The win menu is loaded from Resources and parented under the object named tk2dUIManager.
		GameObject winMenu = (GameObject)Instantiate(Resources.Load("Prefab/WinMenu"));
		winMenu.transform.parent = uimanager.transform;
	}
	
	public void SetGameOver(){
		
		if(GameData.isGameOver){
			return;
		}
		// Only sets the flag; GameOverMenu polls it to show itself, and Update stops the music.
		GameData.isGameOver = true;
	}
	
	public void ShowTip(string notice){
	}
}

/*
 * Runs the player's car. Each frame it turns the steering model from touch or keyboard input,
 * points a guide arrow at the current target, sets front-wheel torque and skid effects from the
 * velocity, and drives the driver's animation. Stars are collected in index order with one active
 * at a time, and after the last star the target becomes the parking area. Hitting a Danger object
 * ends the game through GameMain. A static instance set in Awake lets other scripts reach the car.
 */
using UnityEngine;
using Holoville.HOTween;

public class Car : MonoBehaviour {
	
	//轮胎
	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider[] wbl;
	public WheelCollider[] wbr;
	
	public float maxSteer=30;
	public float maxMoto=10;
	public Light rightLight;
	public Light leftLight;
	public float nowCarBreakToque;
	public float carNomalBreakToque=5;
	public float carParkingBreakToque=50;
	public AudioSource motoSounds;
	public AudioSource currentMotoSound;
	public AudioSource skidSound;
	public AudioSource starSound;
	public AudioSource carHitSound;
	public AudioSource startUpSound;
	public AudioSource revSound;
	public float timeInterval =1;
	public float countTime;
	public GameObject rightHand;
	public GameObject[] godPoint;
	public Camera fistCamera;
	
	public GameObject hander;
	
	public GameObject targetPoint;
	
	public ParticleEmitter skidDust;
	
	public Animator driverAnimator;
	public GameObject driver;
	public Vector3 driverPosition;
	public GameMain gameMainInstance;
	public float m_time;
	public float currentSpeed;
	public float currentTurn;
	public float currentlayerWeight;
	private float maxDelta;
	
	public GameObject[] stars;
	public StarsControl[] starControls;
	public int currentStarIndex;
	public int getStarCount;
	public GameObject currentTarget;
	
	public GameObject arrow;
	public Vector3 arrowDirection;

	private static Car instance;

	public static Car GetInstance()
	{
		return Car.instance;
	}
	
	void Awake()
	{
		this.transform.parent = null;
		this.gameObject.name="Car";
		Car.instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		this.nowCarBreakToque=this.carNomalBreakToque;
		this.currentMotoSound=this.motoSounds;
		this.motoSounds.mute=!GameData.isOnSound;
		this.skidSound.mute=!GameData.isOnSound;
		this.skidSound.volume=GameData.soundValue;
		this.revSound.mute=!GameData.isOnSound;
		this.revSound.volume=GameData.soundValue;
		this.startUpSound.mute=!GameData.isOnSound;
		this.startUpSound.volume=GameData.soundValue;
		this.startUpSound.Play();
		this.driverPosition=this.driver.transform.localPosition;
		this.gameMainInstance = GameMain.GetInstance();
		this.stars = GameObject.FindGameObjectsWithTag("Star");
		if(this.stars.Length==0)
		{
			Debug.LogError("Not Find Star");
		}
		this.starControls =new StarsControl[this.stars.Length];
		for(int i=0;i<this.stars.Length;i++)
		{
			// Each star's parent name, read from its sixth character on, must parse to a unique
			// index from 0 to count minus one. A bad name throws, and a duplicate leaves another
			// slot null.
			this.starControls[int.Parse(this.stars[i].transform.parent.gameObject.name.Substring(5))]
				=this.stars[i].transform.parent.gameObject.GetComponent<StarsControl>();
		}
		this.getStarCount=0;
		this.currentStarIndex = 0;
		// Only star 0 stays active; GetNextTarget switches later stars on one at a time.
		for(int i=1;i<this.starControls.Length;i++)
		{
			this.starControls[i].gameObject.SetActive(false);
		}
		this.currentTarget = this.starControls[this.currentStarIndex].gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		this.driver.transform.localPosition=this.driverPosition;
		// Maps the touch wheel angle onto the steering model, so GameData.maxControlSteer gives
		// maxSteer degrees with the sign flipped. On PC the keyboard axis overrides this.
		this.hander.transform.localEulerAngles=new Vector3(0,-(this.gameMainInstance.pan.angle/GameData.maxControlSteer)*this.maxSteer,0);
		if(GameData.isPC)
		{
			this.hander.transform.localEulerAngles =new Vector3(0,Input.GetAxis("Horizontal")*this.maxSteer,0);
		}
		if(this.currentTarget==null)
		{
			this.GetNextTarget();
		}
		this.arrowDirection =this.currentTarget.transform.position-this.transform.position;
		this.arrowDirection.y=0;
		this.arrow.transform.forward =this.arrowDirection.normalized;
		// An angle above 135 degrees means the velocity points within 45 degrees of the car's
		// -right direction. This angle drives both the skid check and the sign of currentSpeed.
		float angle = Vector3.Angle(this.rigidbody.velocity,this.transform.right);
		if(this.rigidbody.velocity.magnitude>0.5f && angle>135)
		{
			// Dust and skid sound start only when mdirection is -1 or the parking brake torque is
			// in force. Torque is then full for mdirection -1 and half otherwise.
			if(this.gameMainInstance.mdirection==-1 || this.nowCarBreakToque == this.carParkingBreakToque)
			{
				if(this.skidDust.emit==false)
				{
					this.skidDust.emit=true;
				}
				if(this.skidSound.audio.isPlaying==false)
				{
					this.skidSound.Play();
				}
			}
			else
			{
				this.skidDust.emit=false;
			}
			if(this.gameMainInstance.mdirection==-1)
			{
				wfr.motorTorque=this.gameMainInstance.mdirection*this.maxMoto;
				wfl.motorTorque=this.gameMainInstance.mdirection*this.maxMoto;
			}
			else
			{
				wfr.motorTorque=this.gameMainInstance.mdirection*this.maxMoto/2;
				wfl.motorTorque=this.gameMainInstance.mdirection*this.maxMoto/2;
			}
		}
		else
		{
			this.skidDust.emit=false;
			if(this.skidSound.audio.isPlaying==true)
			{
				this.skidSound.Stop();
			}
			// Outside that case only mdirection -1 sets torque, at half strength; other directions
			// leave the wheel torque as it was.
			if(this.gameMainInstance.mdirection==-1)
			{
				wfr.motorTorque=this.gameMainInstance.mdirection*this.maxMoto/2;
				wfl.motorTorque=this.gameMainInstance.mdirection*this.maxMoto/2;
			}
		}
		if(angle>135)
		{
			this.currentSpeed=this.rigidbody.velocity.magnitude;
		}
		else
		{
			this.currentSpeed=-this.rigidbody.velocity.magnitude;
		}
		this.driverAnimator.SetFloat("Speed",this.currentSpeed);
		
		this.maxDelta=Time.deltaTime;
		if(this.currentSpeed<-0.1f)
		{
			// Repeat maps the wheel angle into -180 to 180: 350 becomes -10 and eases Turn toward
			// -1, while 20 eases it toward 1. With maxDelta equal to deltaTime, each value moves
			// at most one unit per second.
			if(Mathf.Repeat(this.hander.transform.localEulerAngles.y+180, 360) -180 > 0.1f)
			{
				this.currentTurn=Mathf.MoveTowards(this.currentTurn,1,this.maxDelta);
			}
			else
			{
				this.currentTurn=Mathf.MoveTowards(this.currentTurn,-1,this.maxDelta);
			}
			this.driverAnimator.SetFloat("Turn",this.currentTurn);
			this.driverAnimator.SetLayerWeight(1,Mathf.Clamp01(Mathf.Abs(this.currentSpeed)));
			this.currentlayerWeight=Mathf.MoveTowards(this.currentlayerWeight,1,this.maxDelta);
			this.driverAnimator.SetLayerWeight(1,this.currentlayerWeight);
		}
		else
		{
			this.currentTurn=Mathf.MoveTowards(this.currentTurn,0,this.maxDelta);
			this.driverAnimator.SetFloat("Turn",this.currentTurn);
			this.currentlayerWeight=Mathf.MoveTowards(this.currentlayerWeight,0,this.maxDelta);
			this.driverAnimator.SetLayerWeight(1,this.currentlayerWeight);
		}
		// While the car is almost still and the game is running, the rev sound plays every
		// timeInterval seconds. The right hand also rocks 4 degrees on x twice, the second tween
		// starting a second later; Kill first clears any tweens still running on it.
		if(this.rigidbody.velocity.magnitude<0.05f)
		{
			if(GameData.isStop==false && GameData.isWin==false && GameData.isGameOver==false)
			{
				this.countTime+=Time.deltaTime;
				if(this.countTime>this.timeInterval)
				{
					this.countTime=0;
					this.revSound.Play();
					HOTween.Kill(this.rightHand.transform);
					HOTween.To(this.rightHand.transform,0.25f,new TweenParms().Prop("localRotation",new Vector3(4,0,0),true) .Loops(2,LoopType.YoyoInverse));
					HOTween.To(this.rightHand.transform,0.25f,new TweenParms().Prop("localRotation",new Vector3(4,0,0),true) .Loops(2,LoopType.YoyoInverse).Delay(1));
				}
			}
		}
		else
		{
			this.countTime=0;
		}
	}
	
	public GameObject GetNextTarget()
	{
		this.currentStarIndex++;
		// With four stars, indices 1 and 2 become targets directly. At index 3 the last star is
		// shown and the parking area becomes the target.
		if(this.currentStarIndex < this.starControls.Length-1)
		{
			this.currentTarget = this.starControls[this.currentStarIndex].gameObject;
		}
		else
		{
			this.starControls[this.starControls.Length-1].gameObject.SetActive(true);
			this.currentTarget = StopStage.GetParkingArea().gameObject;
		}
		this.currentTarget.SetActive(true);
		return this.currentTarget;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Any collision with a Danger-tagged object plays the hit sound with the saved sound
		// settings and ends the game.
		if(collision.gameObject.tag.Equals("Danger"))
		{
			this.carHitSound.mute=!GameData.isOnSound;
			this.carHitSound.volume=GameData.soundValue;
			this.carHitSound.Play();
			this.gameMainInstance.SetGameOver();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag.Equals("Star"))
		{
			// The whole star hierarchy is removed from its root. GetNextTarget runs here at once,
			// so currentTarget is replaced before the destroyed star goes away.
			Destroy(other.gameObject.transform.root.gameObject);
			this.getStarCount++;
			this.starSound.mute=!GameData.isOnSound;
			this.starSound.volume=GameData.soundValue;
			this.starSound.Play();
			this.GetNextTarget();
		}
	}
}

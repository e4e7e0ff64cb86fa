using UnityEngine;

public class AutoLan : MonoBehaviour {
	
	private float angle=220;
	private int dir=1;
	public float speed=20;
	
	// Use this for initialization
	void Start () {
		// The int overload excludes the upper bound, so the start angle is a whole number from 220
		// to 299.
		this.angle =Random.Range(220,300);
	}
	
	// Update is called once per frame
	void Update () {
		// The rotation is applied before the bounds check, so one frame may use an angle just past
		// 220 or 300.
		this.transform.localRotation = Quaternion.Euler(new Vector3(0,this.angle,0));
		if(this.angle<220)
		{
			this.dir=1;
			this.angle=220;
		}
		if(this.angle>300)
		{
			this.dir=-1;
			this.angle=300;
		}
		this.angle+=this.dir*this.speed*Time.deltaTime;
	}
}

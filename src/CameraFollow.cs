/*
 * Places the camera near a reference point on the car, then points it at the target. The camera is
 * held within changeValue of that point on x and z, at the point's height, and is pulled in along
 * the line to the target when geometry blocks the view. Start does this once after taking both
 * points from the Car singleton, then removes the loading widget. LateUpdate repeats it each
 * frame, but only after SetIn has been called and while isGod is set.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	public GameObject target;
	public GameObject godPoint;
	public bool isGod;
	public float changeValue=1;
	private bool hasPoint;
	// Use this for initialization
	void Start () 
	{
		this.target=Car.GetInstance().targetPoint;
		this.godPoint=Car.GetInstance().godPoint[0];
		Vector3 pos=Vector3.zero;
		pos.y = this.godPoint.transform.position.y;
		pos.x=this.transform.position.x;
		pos.z=this.transform.position.z;
		// Example with changeValue 1: camera x 5 and point x 2 differ by 3, so x becomes 3; a
		// difference within ±1 keeps the camera's own x.
		if(this.transform.position.x-this.godPoint.transform.position.x>this.changeValue)
		{
			pos.x=this.godPoint.transform.position.x+this.changeValue;
		}
		if(this.transform.position.x-this.godPoint.transform.position.x<-this.changeValue)
		{
			pos.x=this.godPoint.transform.position.x-this.changeValue;
		}
		if(this.transform.position.z-this.godPoint.transform.position.z>this.changeValue)
		{
			pos.z=this.godPoint.transform.position.z+this.changeValue;
		}
		if(this.transform.position.z-this.godPoint.transform.position.z<-this.changeValue)
		{
			pos.z=this.godPoint.transform.position.z-this.changeValue;
		}
		RaycastHit hit =new RaycastHit();
		// Hits on the target's own hierarchy are ignored, so the car never blocks its own view
		// line.
		if(Physics.Linecast(this.target.transform.position,pos,out hit) && hit.collider.gameObject.transform.root.gameObject != this.target)
		{
			pos = hit.point;
		}
		this.transform.position = pos;
		this.transform.LookAt(this.target.transform);
		if(LoadingWidgetControl.GetInstance() != null && LoadingWidgetControl.GetInstance().gameObject != null)
		{
			Destroy(LoadingWidgetControl.GetInstance().gameObject);
		}
	}
	
	public void SetIn()
	{
		hasPoint=true;
	}
	
	void LateUpdate()
	{
		if(hasPoint && isGod)
		{
			Vector3 pos=Vector3.zero;
			pos.y = this.godPoint.transform.position.y;
			pos.x=this.transform.position.x;
			pos.z=this.transform.position.z;
			if(this.transform.position.x-this.godPoint.transform.position.x>this.changeValue)
			{
				pos.x=this.godPoint.transform.position.x+this.changeValue;
			}
			if(this.transform.position.x-this.godPoint.transform.position.x<-this.changeValue)
			{
				pos.x=this.godPoint.transform.position.x-this.changeValue;
			}
			if(this.transform.position.z-this.godPoint.transform.position.z>this.changeValue)
			{
				pos.z=this.godPoint.transform.position.z+this.changeValue;
			}
			if(this.transform.position.z-this.godPoint.transform.position.z<-this.changeValue)
			{
				pos.z=this.godPoint.transform.position.z-this.changeValue;
			}
			RaycastHit hit =new RaycastHit();
			// Unlike Start, this also skips trigger colliders and objects whose root is tagged
			// Plane, so neither of these pulls the camera in.
			if(Physics.Linecast(this.target.transform.position,pos,out hit) && !hit.collider.isTrigger && hit.collider.gameObject.transform.root.gameObject != this.target
			   && !hit.collider.gameObject.transform.root.gameObject.tag.Equals("Plane"))
			{
				pos = hit.point;
			}
			this.transform.position = pos;
			this.transform.LookAt(this.target.transform);
		}
	}
}

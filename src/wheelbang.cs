/*
 * Keeps a wheel mesh on its WheelCollider, one radius above the ground hit or at full suspension
 * drop when nothing is hit, turned by steer angle and rpm.
 */
using UnityEngine;

public class wheelbang : MonoBehaviour {
	float rotationValue;
	
	public WheelCollider CorrespondingCollider;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		
		if(Physics.Raycast(ColliderCenterPoint,-CorrespondingCollider.transform.up,out hit,CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius))
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(rotationValue,CorrespondingCollider.steerAngle,90);
		// rpm times 6 gives degrees per second (360/60), e.g. 100 rpm turns the wheel 600 degrees
		// a second.
		rotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
	}
}

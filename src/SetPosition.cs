using UnityEngine;

public class SetPosition : MonoBehaviour {
	public Vector3 targetPosition ;
	// Use this for initialization
	void Start () {
		
		// Keeps the y set in the inspector and the object's own x and z.
		targetPosition.x = transform.position.x;
		targetPosition.z = transform.position.z;
		transform.position = targetPosition;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class CameraConfig : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// This fixes a 5:3 aspect and overrides the one Unity takes from the viewport.
		this.camera.aspect=1.6666f;
	}
	
	// Update is called once per frame
	void Update () {
	}
}

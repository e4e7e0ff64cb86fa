/*
 * Freezes this rigidbody while the game is stopped: on pause it saves both velocities and goes
 * kinematic, on resume it restores them, and hasSave makes each happen once per pause.
 */
using UnityEngine;

public class physicStop : MonoBehaviour {
	Vector3 saveVelocity;
	Vector3 saveAngleVelocity;
	bool hasSave;
	
	void Start () {
	
	}
	
	void Update () {
		if(GameData.isStop && !hasSave){
			hasSave = true;
			saveVelocity = rigidbody.velocity;
			saveAngleVelocity = rigidbody.angularVelocity;
			rigidbody.isKinematic = true;
		}	
		if(!GameData.isStop && hasSave){
			rigidbody.isKinematic = false;
			hasSave = false;
			rigidbody.velocity = saveVelocity;
			rigidbody.angularVelocity = saveAngleVelocity;
		}
	}
	void FixUpdate () {
	}
}

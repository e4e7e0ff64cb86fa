/*
 * Times how long the car's collider stays inside this trigger, pausing while the game is stopped;
 * StopStage reads time and hitObject to decide a win.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {
	public float time;
	public GameObject hitObject;
	public StopStage stage;
	
	void Start () {
		
	}
	void Update () {
		if(!GameData.isStop)
		if(hitObject != null){
			time += Time.deltaTime;
		}
	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "CarCollider"){
			hitObject = other.gameObject.transform.root.gameObject;
		}
	}
	void OnTriggerExit(Collider other){
		if(other.gameObject.name == "CarCollider"){
			hitObject = null;
			time = 0;
			stage.winOver = false;
		}
	}
}

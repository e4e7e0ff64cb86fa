/*
 * Parking goal that snaps itself onto the ground below, registers as the static parking area, and
 * wins once both cubes have held the car over a second with the car aligned either way.
 */
using UnityEngine;

public class StopStage : MonoBehaviour {
	public StopCube cube1;
	public StopCube cube2;
	public bool isShowCube;
	public bool winOver;
	
	private static StopStage parkingArea = null;
	
	public static StopStage GetParkingArea()
	{
		return parkingArea;
	}
	
	void Awake () {
		transform.position = new Vector3(transform.position.x, 0.5f, transform.position.z);
		RaycastHit hit;
		if(Physics.Linecast(transform.position, transform.position + Vector3.down * 2, out hit)) {
			transform.position = hit.point + Vector3.up * 0.05f;
		}
		
		parkingArea = this;
	}
	
	void Start () {
		if(!isShowCube){
			cube2.renderer.enabled = false;
			cube1.renderer.enabled = false;
		}
	}
	
	void Update () {
		if(!winOver && !GameData.isGameOver && cube1.time > 1.0f && cube2.time > 1.0f){
			// Wraps the yaw difference into 0..180, e.g. 350 and 10 give Repeat(520,360)=160,
			// minus 180, abs 20.
			float angle = Mathf.Abs(Mathf.Repeat(transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y + 180, 360) - 180);
			if(angle < 20 || angle > 160){
				winOver = true;
				GameMain.GetInstance().SetGameWin();
			}
		}
	}
}

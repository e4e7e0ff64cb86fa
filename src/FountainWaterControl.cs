using UnityEngine;

/// <summary>
/// Scrolls the water texture downward and wraps the offset from 0 back to 1.
/// </summary>
public class FountainWaterControl : MonoBehaviour {

	public GameObject water;
	public Vector2 offsetVector;
	
	public float waterSpeed = 1;
	// Use this for initialization
	void Start () {
		offsetVector = Vector2.zero;
		offsetVector.y = 1;
	}
	
	// Update is called once per frame
	void Update () {
		offsetVector.y -= waterSpeed*Time.deltaTime;
		if(offsetVector.y < 0){
			offsetVector.y = 1;
		}
		water.renderer.material.mainTextureOffset = offsetVector;
	}
}

using UnityEngine;

/// <summary>
/// Hazard that costs the player 3 seconds the first time the object named "Car" hits it.
/// </summary>
public class DongtaiBody : MonoBehaviour {
	
	public AudioSource hitSound;
	bool hasHit = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision collision){
		// hasHit makes the penalty apply only once per object.
		if(!hasHit){
			if(collision.gameObject.name == "Car"){
				GameData.gameTime -= 3;
				if(GameData.isOnSound){
					hitSound.volume = GameData.soundValue;
					hitSound.Play();
				}
				hasHit = true;
			}
		}
	}
}

using UnityEngine;

public class JingtaiBody : MonoBehaviour {

	public AudioSource hitSound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Contact with the car or anything tagged Plane ends the game, plays the hit sound if sound is
	/// on, and vibrates.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.name == "Car" || collision.gameObject.tag == "Plane") {
			GameData.isGameOver = true;
			if (GameData.isOnSound) {
				hitSound.volume = GameData.soundValue;
				hitSound.Play();
			}		
			
			Handheld.Vibrate();
		}
	}
}

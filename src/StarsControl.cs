/*
 * A collectible star that bobs and spins on looping HOTween tweens and removes itself after a
 * quarter of GameData.gameTime, then asks Car for its next target. The star with index 2 is moved
 * to the parking area.
 */
using UnityEngine;
using Holoville.HOTween;

public class StarsControl : MonoBehaviour {
	public int index;
	public float leftTime;
	public bool inCount;
	public GameObject starGameObject;

	// Use this for initialization
	void Start () {
		// For example, a gameTime of 60 gives each star 15 seconds.
		leftTime = GameData.gameTime / 4f;
		HOTween.To(starGameObject.transform, 1, new TweenParms().Prop("position", Vector3.up * 0.5f, true).Loops(-1, LoopType.Yoyo).Ease(EaseType.Linear));
		HOTween.To(starGameObject.transform, 1, new TweenParms().Prop("localRotation", Vector3.up * 360f, true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		if (index == 2) {
			transform.position =  StopStage.GetParkingArea().transform.position;
		}
	}
	
	// Update is called once per frame
	void Update () {	
		leftTime -= Time.deltaTime;
		if (leftTime < 0) {
			Destroy(gameObject);
			Car.GetInstance().GetNextTarget();
		}
	}
}

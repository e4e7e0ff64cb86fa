using UnityEngine;

public class Loader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Spawns the tractor, then the prefab named "Prefab/Level" plus the current number.
		Instantiate(Resources.Load("Prefab/Tractor"));
		Instantiate(Resources.Load("Prefab/Level" + GameData.currentLevel));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class SetEnglishVersion : MonoBehaviour {

	tk2dSprite sprite;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Stores the starting scale, then pulses: every deltaTime the object shrinks to localScale * scale
/// and comes back.
/// </summary>
public class FlashControlScale : MonoBehaviour {
	
	public Vector3 localScale;
	
	
	int i = 5;
	public int flashSpeed = 10;
	
	public float scale = 0.8f;
	public float deltaTime = 0.5f;
	// Use this for initialization
	void Start () {
		localScale = gameObject.transform.localScale;		
		StartCoroutine(loop());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator loop(){
		while(true){
			yield return new WaitForSeconds(deltaTime);
			Debug.Log("Loop");
			yield return StartCoroutine(flash());
		}
	}
	
	IEnumerator flash(){
		gameObject.transform.localScale = localScale * scale;
		yield return new WaitForSeconds(deltaTime);
		gameObject.transform.localScale = localScale;
		yield return new WaitForSeconds(deltaTime);
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Stores the starting scale. The coroutines here log messages but never change the scale.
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
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator loop(){
		while(true){
			yield return new WaitForSeconds(deltaTime*1);
			Debug.Log("Loop");
			// flash() is an iterator, so calling it without StartCoroutine runs none of its body.
			flash();
		}
	}
	
	IEnumerator flash(){
		Debug.Log("scale");
		yield return new WaitForSeconds(deltaTime);
		Debug.Log("Local");
		yield return new WaitForSeconds(deltaTime);
	}
}

/*
 * Start-screen box button whose picture and text start hidden at zero scale. OpenBox plays the
 * "Open" animation and, halfway through the given time, reveals them with iTween.
 */
using UnityEngine;
using System.Collections;

public class StartSurfaceButtonControl : MonoBehaviour {
	public tk2dSprite t_Pic;
	public tk2dSprite t_txt;
	public tk2dSpriteAnimator animator;
	public float deltaTime = 1.0f;

	// Use this for initialization
	void Start () {
		HidePic();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void HidePic() {
		animator.Stop();
		t_Pic.transform.localScale = new Vector3(0,0,0);
		t_txt.transform.localScale = new Vector3(0,0,0);
	}

	public float OpenBox(float time = 1) {
		deltaTime = time;
		animator.Play("Open");
		StartCoroutine (ShowPic (deltaTime));

		return deltaTime;
	}

	/// <summary>
	/// With sec = 1 the reveal starts at 0.5 s; the text slides down from 0.08 units above while
	/// the picture grows from zero, each taking 1 s.
	/// </summary>
	IEnumerator ShowPic(float sec) {
		yield return new WaitForSeconds (sec * 0.5f);
		t_txt.transform.localScale = new Vector3(1,1,1);
		iTween.MoveFrom(t_txt.gameObject,new Vector3(t_txt.transform.position.x,t_txt.transform.position.y + 0.08f,t_txt.transform.position.z),sec);

		t_Pic.transform.localScale = new Vector3(1,1,1);
		iTween.ScaleFrom(t_Pic.gameObject,new Vector3(0,0,0),sec);
	}

}

using UnityEngine;

public class MouseOverControl : MonoBehaviour {

	public GameObject spriteGameObject;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hover enlarges the sprite by 10%. Exit sets unit scale, not the earlier scale.
	/// </summary>
	public void OnMouseEnter() {
		spriteGameObject.transform.localScale = Vector3.one * 1.1f;
	}

	public void OnMouseExit() {
		spriteGameObject.transform.localScale = Vector3.one;
	}
}

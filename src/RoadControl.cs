/*
 * Each frame tiles every material's main and bump textures by the object's x and z scale. It then
 * sets material 2 to one repeat across and material 0 to two repeats across and half the length.
 */
using UnityEngine;

public class RoadControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		FreshPosition();
	}

	public void FreshPosition() {
		Vector2 offset = new Vector2();
		offset.x = transform.localScale.x;
		offset.y = transform.localScale.z;

		for (int i=0; i<renderer.materials.Length; ++i) {
			renderer.materials[i].mainTextureScale = offset;
			renderer.materials[i].SetTextureScale("_BumpMap", offset);
		}

		offset.x = 1f;
		renderer.materials[2].mainTextureScale = offset;

		offset.x = 2f;
		offset.y = offset.y / 2f;
		renderer.materials[0].mainTextureScale = offset;
	}
}

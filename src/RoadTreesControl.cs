using UnityEngine;

[ExecuteInEditMode]
public class RoadTreesControl : MonoBehaviour {
	public bool refresh;
	public bool randomTreeRotation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// These inspector checkboxes act as buttons that clear themselves after one pass, in edit
		// mode too.
		if (refresh) {
			refresh = false;

			if (randomTreeRotation) {
				randomTreeRotation = false;
				DealTrees();
			}
		}
	}

	void DealTrees() {
		foreach (Transform tree in transform) {
			tree.localRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
		}
	}
}

/*
 * Shows widgets one at a time, at scale one with the rest at scale zero, advancing on each click
 * of buttons[0].
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour {
	
	public GameObject[] widgets;
	public tk2dUIItem[] buttons;
	
	int currentWidget = 0;
	
	float time = .5f;
	
	// Use this for initialization
	void OnEnable () {
		buttons[0].OnClick += OnDestroyDisplay;
	}
	
	void OnDisable () {
		buttons[0].OnClick -= OnDestroyDisplay;
	}
	
	void Start() {
		for(int i=1;i<widgets.Length;i++){
			widgets[i].transform.localScale = Vector3.zero;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// On the last widget a click destroys this whole object instead of advancing.
	/// </summary>
	void OnDestroyDisplay(){
		if(currentWidget == widgets.Length-1){
			widgets[currentWidget].transform.localScale = Vector3.one;
			Destroy(gameObject);
		}else {
			widgets[currentWidget].transform.localScale = Vector3.zero;
			currentWidget ++;
			widgets[currentWidget].transform.localScale = Vector3.one;
		}
	}
}

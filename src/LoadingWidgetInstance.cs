/*
 * Starts an additive async load of "Level" plus the current level, storing the operation on the
 * loading widget when one exists.
 */
using UnityEngine;

public class LoadingWidgetInstance : MonoBehaviour {


	// Use this for initialization
	void Start () {
		if (null != LoadingWidgetControl.GetInstance()) {
			LoadingWidgetControl.GetInstance().loadingProcess = Application.LoadLevelAdditiveAsync ("Level" + GameData.currentLevel);
		} else {
			Application.LoadLevelAdditiveAsync ("Level" + GameData.currentLevel);
		}
	}
}

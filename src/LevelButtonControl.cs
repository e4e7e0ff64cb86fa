/*
 * Sets up one level-select button. The level number comes from the button's name, the stored grade
 * decides how many stars show and whether the level is locked, and a click loads that level
 * through the loading widget.
 */
using UnityEngine;

public class LevelButtonControl : MonoBehaviour {

	public tk2dUIItem button;
	public tk2dSprite lockLevel;
	public tk2dTextMesh levelNum;
	public tk2dSprite star1, star2, star3;

	int level = -1;
	int grade = -1;

	// Use this for initialization
	void Start () {
		// Takes the name from its eighth character on. For example, a tail of "12" gives level 12;
		// a non-numeric tail makes Convert throw.
		level = System.Convert.ToInt32(button.name.Substring(7));
		levelNum.text = "Level" + gameObject.name.Substring(7);

		button.OnClick += LoadLevel;
		if (GameData.isDebugVersion) {
			grade = PlayerPrefs.GetInt("DebugLevel" + level.ToString(), -1);
		} else {
			grade = PlayerPrefs.GetInt("Level" + level.ToString(), -1);
		}
		
		switch (grade)
		{
		    case -1: // no values
			star1.gameObject.SetActive(false);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive (false);
			// An unplayed level unlocks when it is level 1 or the previous level's non-debug grade
			// is above 0, so a stored 0 keeps the next level locked.
			if (level == 1  || PlayerPrefs.GetInt("Level" + (level-1).ToString(), -1) > 0) {
				SetButtonEnable(true);
			} else {
				SetButtonEnable(false);
			}
			break;
		    case 0: 
			SetButtonEnable(true);
			star1.gameObject.SetActive(false);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive (false);
			break;
		    case 1: 
			SetButtonEnable(true);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive (false);
			break;
		    case 2: 
			SetButtonEnable(true);
			star3.gameObject.SetActive (false);
			break;
		    case 3: 
			SetButtonEnable(true);
			break;
		}

		if (GameData.isDebugVersion) {
			SetButtonEnable(true);
		}
	}

	void LoadLevel() {
		if (ChooseLevelControl.GetInstance().isEnable) {
			GameData.currentLevel = level;
			GameData.InstantiateLoading ();
			StartCoroutine (GameData.WaitAndLoadLevel (2f));
			// Clearing this after the first accepted click makes later taps do nothing while the
			// load runs.
			ChooseLevelControl.GetInstance().isEnable = false;
		}
	}

	void SetButtonEnable(bool flag) {
		if (flag) {
			lockLevel.renderer.enabled = false;
			button.enabled = true;
		} else {
			lockLevel.renderer.enabled = true;
			button.enabled = false;
		}
	}
}

/*
 * Blinks flashSprite between full and half alpha every FlashInterval seconds while inFlashing is
 * set, through a single instance reached via GetInstance.
 */
using UnityEngine;

public class FlashControl : MonoBehaviour {
	
	public bool inLightColor = false;
	Color lightColor;
	Color darkColor;
	public tk2dSprite flashSprite;
	
	private static FlashControl instance = null;
	
	public static FlashControl GetInstance(){
		return instance;
	}
	
	public bool inFlashing = false;
	float leftTime = 5;
	
	public float FlashInterval = 0.5f;
	
	void Awake(){
		instance = this;
		lightColor = new Color(1,1,1, 1);
		darkColor = new Color(1,1,1, 0.5f);
		inLightColor = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(inFlashing){
		  leftTime-= Time.deltaTime;
		  if(leftTime <= 0){
			  leftTime = FlashInterval;
			  if(inLightColor){
				  inLightColor = false;
				  flashSprite.color = darkColor;
			  }else {
				  inLightColor = true;
				  flashSprite.color = lightColor;
			  }
		  }	  
		}	
	}
	
	public void StartFlash(){
		// Calling this again while already flashing does not restart the timer.
		if(!inFlashing){
			leftTime = FlashInterval;
			inFlashing = true;
		}
	}
	
	/// <summary>
	/// Sets the colour directly; StopFlash leaves whichever colour was last shown, so this fixes
	/// the final state.
	/// </summary>
	public void SetLight(bool value){
		inLightColor = value;
		if(value){
			flashSprite.color = lightColor;
		}else {
			flashSprite.color = darkColor;
		}
	}
	
	public void StopFlash(){
		if(inFlashing){
			leftTime = 0;
			inFlashing = false;
		}
	}
}

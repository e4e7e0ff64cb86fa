/*
 * Runs the level-select screen. The level buttons in levels are laid out on the slot markers in
 * locationPosition, with slot i holding the button for page currentPage+i-1, wrapped by GetIndex.
 * Start reads the saved grades to find maxLevel. ShowWantedLevel and FreshPagesParentRotation then
 * chain tweened page steps until the newest unlocked level is shown. In Update, dragging moves
 * buttons with the pointer, and releasing either turns the page or snaps it back, so tween
 * callbacks and touch input share currentPage and inMoving.
 */
using UnityEngine;
using Holoville.HOTween;

public class ChooseLevelControl : MonoBehaviour {
	
	public LevelButtonControl[] levels;
	
	public Camera UICamera;
	
	public int maxIndex = 19;
	
	public int currentPage = 0;
	float deltaTime = 0.05f;
	public float interval = 0;
	public float pageInterval = 18f;
	
	Vector3 begin;
	Vector3 tempPos;
	
	public Vector3 tempPosition;
	
	bool isTouch = false;
	
	public tk2dUIItem b_Goback;
	public tk2dUIItem b_moreGames;

	public GameObject loadingPlayerPrefs;
	
	public GameObject[] locationPosition;
	
	static ChooseLevelControl instance;
	
	// Use this for initialization
	void Start () {
		b_Goback.OnClick+=GameData.LoadStartSurface;
		b_moreGames.OnClick +=GameData.MoreGames;
		instance = this;
				
		isEnable = true;
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
		Camera.main.audio.Play();
		int grade = -1;
		// maxLevel ends as one past the highest level with a saved grade, so grades for levels 1
		// to 3 give 4. It is then capped at totalLevel, and with no grades it keeps its default of
		// 1.
		for(int i=1;i<=GameData.totalLevel;i++){
			grade = -1;
			if(GameData.isDebugVersion){
				grade = PlayerPrefs.GetInt("DebugLevel"+i, -1);
			}		else {
				grade = PlayerPrefs.GetInt("Level"+i, -1);
			}
			if(grade > -1){
				maxLevel = i+1;
			}
		}
		if(maxLevel >= GameData.totalLevel){
			maxLevel = GameData.totalLevel;
		}
		inMoving = true;
		Debug.Log("maxLevel "+maxLevel+" : "+Time.time);
		currentPage = 0;
		FreshPagesParentRotation();
		
		// Jumping to maxLevel - 2 leaves one animated step: with maxLevel 4, currentPage becomes 2
		// and ShowWantedLevel advances once to 3.
		if(maxLevel > 2){
			currentPage = maxLevel - 2 ;
			FreshPagesParentRotation();
		}
		ShowWantedLevel();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.C)){
			Debug.Log("PlayerPrefs.DeleteAll();"+Time.time);
			PlayerPrefs.DeleteAll();
		}
		
		if(Input.GetKeyUp(KeyCode.Escape)){
			GameData.LoadStartSurface();
		}
						
        if (Input.GetMouseButtonDown(0))
        {
			// Clearing inMoving ends the automatic page chain, because a pending ShowWantedLevel's
			// NextPage then tweens without registering another callback.
			inMoving = false;
			begin = UICamera.ScreenToWorldPoint(Input.mousePosition);
			tempPosition = begin;
			isTouch = true;
			deltaTime = 0;
        }
		
		if(isTouch){
			tempPosition = UICamera.ScreenToWorldPoint(Input.mousePosition);
			// Dragging left moves only the slot-1 button by the pointer offset. Dragging right
			// parks the previous page's button at slot 0 and moves the button in the
			// second-to-last slot.
			if(tempPosition.x < begin.x){
				tempPos = locationPosition[1].transform.position;
				tempPos.x += tempPosition.x - begin.x;
				levels[GetIndex(currentPage)].gameObject.transform.position = tempPos;
			}
			else if(tempPosition.x > begin.x){
				tempPos = locationPosition[0].transform.position;
				levels[GetIndex(currentPage-1)].gameObject.transform.position = tempPos;

				tempPos = locationPosition[locationPosition.Length-2].transform.position;
				tempPos.x += tempPosition.x - begin.x;
				levels[GetIndex(currentPage+locationPosition.Length-3)].gameObject.transform.position = tempPos;
			}
			deltaTime += Time.deltaTime;
		}
		
		
		if (Input.GetMouseButtonUp(0))
        {
			isTouch = false;
			float distance = UICamera.ScreenToWorldPoint(Input.mousePosition).x - begin.x;
			Debug.Log("distance : "+distance);
			// A release more than 0.1 world units from the press turns a page, while a shorter
			// drag re-lays the current page to undo the drag.
			if(distance > 0.1f){
				PrePage();
			}
			else if(distance < -0.1f){
				NextPage();
			}else{
				FreshPagesParentRotation();
			}			
		}

	}
	public static ChooseLevelControl GetInstance(){
		return instance;
	}
	
	/// <summary>
	/// Wraps a page offset into 0..maxIndex, adding one cycle to negatives, so with maxIndex 19, -1
	/// maps to 19 and 21 maps to 1.
	/// </summary>
	public int GetIndex(int i = 0){
		if(i < 0){
			return (i + maxIndex + 1)%(maxIndex + 1);
		}else{
			return i%(maxIndex + 1);
		}
	}
		
	void NextPage(){
		currentPage ++;
		// Wraps past the ends: 19 + 1 becomes 0, and in PrePage 0 - 1 becomes 19.
		currentPage = (currentPage + (maxIndex + 1))%(maxIndex + 1);
		FreshPagesParentRotation(1);
	}
	
	void PrePage(){
		currentPage --;
		currentPage = (currentPage + (maxIndex + 1))%(maxIndex + 1);
		FreshPagesParentRotation(-1);
	}
	
	public int maxLevel = 1;
	public float m_Time = .5f;
	/// <summary>
	/// action 0 kills all tweens, parks every button at slot 0 and places the current page
	/// instantly. Actions -1 and 1 animate one step, with each button's tween starting m_Time after
	/// the previous one.
	/// </summary>
	void FreshPagesParentRotation(int action = 0){
		Debug.Log("action : " +action +" : "+Time.time);
		if(action == -1){
			float delay = 0;
			// The button entering from the left jumps to slot 0, then buttons tween rightwards
			// starting from the last slot. For action 1 the entering button jumps to the last slot
			// instead and the tweens run from slot 0.
			levels[GetIndex(currentPage-1)].gameObject.transform.position = locationPosition[0].transform.position;
			for(int i=locationPosition.Length-1;i>0;i--){
				HOTween.Kill(levels[GetIndex(currentPage+i-1)].gameObject.transform);
				HOTween.To(levels[GetIndex(currentPage+i-1)].gameObject.transform, m_Time, new TweenParms().
					Prop("position", locationPosition[i].transform.position).Delay(delay));
				delay += m_Time;
			}
		}
		else if(action == 1){
			float delay = 0;
			levels[GetIndex(currentPage+locationPosition.Length-2)].gameObject.transform.position = locationPosition[locationPosition.Length-1].transform.position;
			if(!inMoving){
				for(int i=0;i<locationPosition.Length-1;i++){
					HOTween.Kill(levels[GetIndex(currentPage+i-1)].gameObject.transform);
					HOTween.To(levels[GetIndex(currentPage+i-1)].gameObject.transform, m_Time, new TweenParms().
						Prop("position", locationPosition[i].transform.position).Delay(delay));
					delay += m_Time;
				}
			}else{
				for(int i=0;i<locationPosition.Length-1;i++){
					HOTween.Kill(levels[GetIndex(currentPage+i-1)].gameObject.transform);
					// Only the final tween calls ShowWantedLevel, so the next step starts after
					// this one ends.
					if(i == locationPosition.Length-2){
					HOTween.To(levels[GetIndex(currentPage+i-1)].gameObject.transform, m_Time, new TweenParms().
						Prop("position", locationPosition[i].transform.position).Delay(delay).
							OnComplete(ShowWantedLevel));
					}
					else {
						HOTween.To(levels[GetIndex(currentPage+i-1)].gameObject.transform, m_Time, new TweenParms().
							Prop("position", locationPosition[i].transform.position).Delay(delay));
					}
					delay += m_Time;
				}
			}
		}else{
			for(int i=0;i<levels.Length;i++){
				HOTween.Kill(levels[i].gameObject.transform);
				levels[i].gameObject.transform.position = locationPosition[0].transform.position;
			}
			for(int i=0;i<locationPosition.Length;i++){
				levels[GetIndex(currentPage+i-1)].gameObject.transform.position = locationPosition[i].transform.position;
			}
		}
	}
	
	public void SetLayout(){
	}
	
	public bool inMoving = false;
	public bool isEnable = false;
	
	void ShowWantedLevel(){
		Debug.Log("ShowWantedLevel : " +Time.time);
		// Steps one page per call until currentPage reaches maxLevel - 1, then ends the chain and
		// snaps the layout.
		if(currentPage < maxLevel - 1){
			NextPage();
		}else{
			inMoving = false;
			FreshPagesParentRotation();
		}
	}
}

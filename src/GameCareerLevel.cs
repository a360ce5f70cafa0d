/*
 * Drives one level button. On Start it reads the level's saved progress, then either shows the
 * earned stars and enables the button, or greys the button out and disables it. A locked first
 * level of a series is unlocked the first time it is shown. Clicking loads the level through a
 * loading scene, but only when the level is unlocked.
 */
using UnityEngine;

public class GameCareerLevel : MonoBehaviour {
	public UISprite[] sp_stars;				//parent object must inclue script "UIButtonScale"
	public UISprite lv;
	public UISprite bg;
	public string SceneName;
	public bool isFirstScense;
	
	GameCareer gc;
	
	void Start(){
		initUI();
	}
	
	//实例后显示
	void initUI(){
		gc = new GameCareer(SceneName);
		if(gc.isPass==1){
			showStar(gc.starCount);
		}else{
			if(isFirstScense){
				// Persists the unlock, so later checks and btnclick_LoadLevel treat the level as
				// playable.
				gc.isPass = 1;
				showStar(0);
			}else{
				showLockUI();
			}
		}
	}
	
	void Update () {
		
	}
	
	//显示信息是否可玩，star个数
	public void showStar(int count){
		for(int i=0;i<sp_stars.Length;i++){
			// Lights the first count stars: count 2 with three sprites shows the first two.
			sp_stars[i].enabled = i<count;
		}
		lv.gameObject.SetActive(true);
		transform.FindChild("Button").GetComponent<UIButtonScale>().enabled = true;
		bg.spriteName = getBgSpriteName (getFirstCode (gc._scenseName), true);
	}
	
	//隐藏按钮功能
	public void showLockUI(){
		lv.gameObject.SetActive(false);
		
		Transform t = transform.FindChild("Button");
		UIButtonScale bs = t.GetComponent<UIButtonScale>();
		bs.enabled = false;
		
		
		bg.spriteName = getBgSpriteName (getFirstCode (gc._scenseName), false);
	}
	
	
	
	//尝试载入关卡
	public	void btnclick_LoadLevel(){
		GameCareer gc = new GameCareer(SceneName);

		if(gc.isPass == 1){
			GlobelMember.LoadedLevel = SceneName;
			GlobelMember.LoadScene = "MainGame3D";
			
			Application.LoadLevel("GameLoadingScene");
		}else{
		}
	}
	
	public void resetUI(string name,bool isFirstOne){
		// The saved data is cleared under the new name, because reset renames the GameCareer
		// before it writes.
		gc = new GameCareer(SceneName);
		gc.reset(name,isFirstOne);
		
		SceneName = name;
		isFirstScense = isFirstOne;
		
		initUI();
	}

	/// <summary>
	/// Picks a background from the first letter of the level name and the lock state; any other
	/// letter gives an empty name.
	/// </summary>
	string getBgSpriteName(string firstCode ,bool isOpen){
		string name = string.Empty;
		if(firstCode == "y"){
			if(isOpen){
				name = "bg_d_green";
			}else{
				name = "bg_d_gray";
			}
		}else if(firstCode == "e"){
			if(isOpen){
				name = "bg_f_green";
			}else{
				name = "bg_f_gray";
			}
		}else if(firstCode == "p"){
			if(isOpen){
				name = "bg_p_green";
			}else{
				name = "bg_p_gray";
			}
		}

		return name;
	}

	string getFirstCode(string word){
		return word.Substring (0,1);
	}
}

using UnityEngine;

public class BackMethod : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}

	void backToScene(){
		string s = Application.loadedLevelName;
		// Only these scenes return to the main menu; calls from any other scene do nothing.
		if(s == "Shop" || s == "EnterName" || s == "ScoreScene" || s == "Achievement" || s == "ChooseFriends"){
			Application.LoadLevel("MainMenu");
		}
	}
	
	void GotoGame(){
		Application.LoadLevel("LoadingScene");
	}
	
	void ScoreScene(){
		Application.LoadLevel("GameoverScene");
	}
}

using UnityEngine;

public class NewCreateBG : MonoBehaviour {
	Vector3 startPos = new Vector3(-200.0f, 2.0f, 100.0f);
	// Use this for initialization
	void Start () {
		// Panel width and count per level prefix; an unknown prefix leaves panelCount at 0 and no panels
		// are created.
		int width = 0;
		int panelCount = 0;
		if(GlobelMember.LoadedLevel == null){
			width = 2700;
			panelCount = 2;
		}else{
			switch(GlobelMember.LoadedLevel.Substring(0, 1)) {
			case "y":
				width = 3047;
				panelCount = 2;
				break;
			case "e":
				width = 2686;
				panelCount = 3;
				break;
			case "p":
				width = 7888;
				panelCount = 2;
				break;
			}
		}
		
		for(int i = 0; i < panelCount; i++){
			// Panels sit side by side, e.g. width 3047 with panelCount 2 puts them at x -200 and 2847.
			Instantiate(Resources.Load("BGElement"), startPos + new Vector3(width * i, 0.0f, 0.0f), transform.rotation);
		}
	}
	
}

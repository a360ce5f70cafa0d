using UnityEngine;

public class LevelGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Each of the three buttons loads the ChoosePart scene. Which one was pressed is not stored.
	/// </summary>
	void OnGUI () {
		if(GUI.Button(new Rect(100,100,100,100), "forest"))
		{
			Application.LoadLevel("ChoosePart");
		}
		if(GUI.Button(new Rect(240,100,100,100), "cave"))
		{
			Application.LoadLevel("ChoosePart");
		}
		if(GUI.Button(new Rect(380,100,100,100), "beach"))
		{
			Application.LoadLevel("ChoosePart");
		}
	}
}

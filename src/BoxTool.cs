/*
 * Every three seconds, picks rock or erase at random as disPlayTool. In the MainGameCreat scene it
 * replaces the GUI icon at a fixed screen position to match. AddTool drops the box prefab at
 * height 100 above the Player's x and resets disPlayTool to nun.
 */
using UnityEngine;

public class BoxTool : MonoBehaviour {
	float everTime;
	GameObject target;
	public string disPlayTool="nun";
	public GameObject box;
	GameObject theLastObj;
	public GameObject GUIrock;
	public GameObject GUIErase;
	GameObject GUIBu;
	// Use this for initialization
	void Start () {
		everTime = Time.time;
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Time.time-everTime>3){
			everTime = Time.time;
			// The previous icon is destroyed before a new one can be created, so at most one
			// exists.
			Destroy(GUIBu);
			// Integer Random.Range excludes the upper bound, so only 0 or 1 come out.
			switch(Random.Range(0,2)){
			case 0:
				disPlayTool="rock";
				if(Application.loadedLevelName=="MainGameCreat"){
				GUIBu=Instantiate(GUIrock,new Vector3(-464.4835f,234.6712f,0),transform.rotation)as GameObject;
				}
				break;
			case 1:
				disPlayTool="erase";

				if(Application.loadedLevelName=="MainGameCreat"){
				GUIBu=Instantiate(GUIErase,new Vector3(-464.4835f,234.6712f,0),transform.rotation)as GameObject;

				}
				break;
			}
		
	}
	
		// Once AddTool resets the tool to nun, the icon is removed here on the next frame instead
		// of waiting for the three-second switch.
		if(disPlayTool=="nun"&&Application.loadedLevelName=="MainGameCreat"){
		Destroy(GUIBu);

		}
	}
	/// <summary>
	/// Kind 1 and kind 2 both drop the same box prefab; any other kind only resets the tool.
	/// </summary>
	public void AddTool(int kind){
		if(kind==1)
		{
		Instantiate(box,new Vector3(target.transform.position.x,100, 0),box.transform.rotation);
		}
		if(kind==2)
		{
			Instantiate(box,new Vector3(target.transform.position.x,100, 0),box.transform.rotation);
		}
		disPlayTool="nun";
	}
}

/*
 * Shows one slot of a friend picker, either filled with a friend's head texture or as an empty
 * placeholder. The isNull flag always mirrors which of the two child objects is active. show fills
 * the slot from a GameChoiceFriends_item_down, and clear empties it again.
 */
using UnityEngine;

public class GameChoiceFriends_item_top : MonoBehaviour {
	public UITexture headtexture;
	public GameObject go_show;
	public GameObject go_null;
	
	public bool isNull;
	
	public GameChoiceFriends_item_down curidown;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void clear(){
		isNull = true;
		curidown = null;
		showView(0);
	}
	
	public void show(GameChoiceFriends_item_down idown){
		showView(1);
		curidown = idown;
		headtexture.mainTexture = idown._texture;
	}
	
	/// <summary>
	/// Type 1 shows the filled view; 0 and every other value fall through to the empty view.
	/// </summary>
	public void showView(int type){
		switch(type){
		case 0:
		default:
			showDefaultView();
			break;
		case 1:
			showSomeBody();
			break;
		}
	}
	
	private void showDefaultView(){
		isNull = true;
		go_show.SetActive(false);
		go_null.SetActive(true);
	}
	
	private void showSomeBody(){
		isNull = false;
		go_show.SetActive(true);
		go_null.SetActive(false);
	}
}

/*
 * Builds the four main menu buttons from one Resources prefab, stacking them vertically under
 * Main_Button and labeling each through InitMainMenuButton. buttonsShow and buttonsHide start a
 * coroutine that slides the buttons one at a time sideways by a fixed offset.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class theMenuItem{
	public GameObject n;
	/// <summary>
	/// The constructor parents and labels the button but leaves n unset; the caller assigns n right
	/// after construction.
	/// </summary>
	public theMenuItem(GameObject g,string name){
		g.transform.parent=GameObject.Find("Main_Button").transform;			
		g.GetComponent<InitMainMenuButton>().InitMenuValue(name);
	}
}
public class MainMenuButton : MonoBehaviour {
	float speed;
	float moment;
	int movingIndex;
	Vector3 dis;
	theMenuItem end;
	theMenuItem career;
	theMenuItem replay;
	theMenuItem shop;

	void Start(){
		// dis is the slide offset, moment is the delay between buttons, and each tween lasts
		// 1/speed seconds, about 0.17 s.
		dis=new Vector3(0.7f,0,0);
		moment=0.1f;
		speed=6f;
		for(int i=0;i<4;i++){
			GameObject enterButn=(GameObject)Instantiate(Resources.Load("MainMenuButton"));
			switch (i) {
			case 0:	
				end = new theMenuItem(enterButn,"1_ENDLESS");
				end.n = enterButn;
				break;
			case 1:	
				career = new theMenuItem(enterButn,"2_CAREER");
				career.n=enterButn;
				break;
			case 2:	
				replay = new theMenuItem(enterButn,"3_REPLAY");
				replay.n=enterButn;
				break;
			case 3:	
				shop = new theMenuItem(enterButn,"4_SHOP");
				shop.n=enterButn;
				break;
			default:
				break;
			}
			// Each button sits 0.23 lower than the previous one, so index 3 is 0.69 below index 0.
			enterButn.transform.position+=new Vector3(0,-0.23f*i,0);
			
		}
	}
	
	IEnumerator TheButtonMove(bool isShow)
	{
		// Showing moves the buttons right from top to bottom; hiding moves them back left from
		// bottom to top, 0.1 s apart.
		if(isShow){
			for(int i=0;i<4;i++)
			{
				yield return new WaitForSeconds(moment);
				if (i == 0) {			
					TweenPosition.Begin(end.n,1/speed,end.n.transform.localPosition+dis);
				} else if(i==1) {
					TweenPosition.Begin(career.n,1/speed,career.n.transform.localPosition+dis);				
				}else if(i==2){
					TweenPosition.Begin(replay.n,1/speed,replay.n.transform.localPosition+dis);				
				}else if(i==3){
					TweenPosition.Begin(shop.n,1/speed,shop.n.transform.localPosition+dis);				
				}
			}
		}
		else{
			for(int i=0;i<4;i++)
			{
				yield return new WaitForSeconds(moment);
				if (i == 0) {			
					TweenPosition.Begin(shop.n,1/speed,shop.n.transform.localPosition-dis);
				} else if(i==1) {
					TweenPosition.Begin(replay.n,1/speed,replay.n.transform.localPosition-dis);				
				}else if(i==2){
					TweenPosition.Begin(career.n,1/speed,career.n.transform.localPosition-dis);				
				}else if(i==3){
					TweenPosition.Begin(end.n,1/speed,end.n.transform.localPosition-dis);				
				}
			}
		}

	}	
	public void buttonsShow(){
		StartCoroutine(TheButtonMove(true));
	}
	public void buttonsHide(){
		StartCoroutine(TheButtonMove(false));
	}
}

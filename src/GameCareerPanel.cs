/*
 * Manages three level views that sit at left, center and right anchor positions, and rotates which
 * view holds which slot when clickLeft or clickRight is called. Each click tweens two views toward
 * new slots, swaps the three references, snaps the views to their anchors and starts a cooldown
 * that Update counts down; clicks during the cooldown are ignored. Awake places the views and
 * hides them until showView is called. Helper routines reset the saved progress of the six levels
 * in each of three series, either unlocking all of them or only the first.
 */
using UnityEngine;

public class GameCareerPanel : MonoBehaviour {
	
	public float cooldown;
	public bool iscooldown;
	/// <summary>
	/// Fixed at one second, longer than the 0.6 s turncooldown tween, so a new turn cannot start
	/// mid-tween.
	/// </summary>
	float cooldownTime = 1.0f;
	
	public float turncooldown = 0.6f;

	public Transform go_left;
	public Transform go_center;
	public Transform go_right;

	public Transform t_left;							//view 
	public Transform t_center;							
	public Transform t_right;	

	public GameCareerLevel[] shamos;
	public GameCareerLevel[] fudaos;
	public GameCareerLevel[] balis;
	
	void Awake(){
		t_left.localPosition = go_left.localPosition;
		t_center.localPosition = go_center.localPosition;
		t_right.localPosition = go_right.localPosition;

		hideCurView ();
	}
	
	void Update(){
		
		
		if(iscooldown){
			cooldown += Time.deltaTime;
			if(cooldown > cooldownTime){
				iscooldown = false;
				cooldown = 0;
			}
		}
		
	}

	public void showView(){	
		t_left.gameObject.SetActive (true);
		t_center.gameObject.SetActive (true);
		t_right.gameObject.SetActive (true);
	}

	public void hideCurView(){
		t_left.gameObject.SetActive (false);
		t_center.gameObject.SetActive (false);
		t_right.gameObject.SetActive (false);
	}
	
	
	public void clickRight(){
	
		if(iscooldown){
			return;
		}
		TweenPosition.Begin (t_left.gameObject,turncooldown,go_center.localPosition);
		TweenPosition.Begin (t_center.gameObject,turncooldown,go_right.localPosition);

		// The roles rotate: the old left becomes center, the old center becomes right and the old
		// right becomes left.
		Transform tmp = t_left;
		t_left = t_right;
		t_right = t_center;
		t_center = tmp;

		t_left.localPosition = go_left.localPosition;
		t_center.localPosition = go_center.localPosition;
		t_right.localPosition = go_right.localPosition;

		iscooldown = true;
	}
	public void clickLeft(){
		if(iscooldown){
			return ;
		}
		TweenPosition.Begin (t_right.gameObject,turncooldown,go_center.localPosition);
		TweenPosition.Begin (t_center.gameObject,turncooldown,t_left.localPosition);
		
		// Opposite rotation: the old right becomes center, the old center becomes left and the old
		// left becomes right.
		Transform tmp = t_right;
		t_right = t_left;
		t_left = t_center;
		t_center = tmp;
		
		t_left.localPosition = go_left.localPosition;
		t_center.localPosition = go_center.localPosition;
		t_right.localPosition = go_right.localPosition;
		
		iscooldown = true;

	}

	void allOpen(){

		//--------------------------debug all open

		setLevel (shamos [0], "y1", true);
		setLevel (shamos [1], "y2", true);
		setLevel (shamos [2], "y3", true);
		setLevel (shamos [3], "y4", true);
		setLevel (shamos [4], "y5", true);
		setLevel (shamos [5], "y6", true);
		
		setLevel (fudaos [0], "e1", true);
		setLevel (fudaos [1], "e2", true);
		setLevel (fudaos [2], "e3", true);
		setLevel (fudaos [3], "e4", true);
		setLevel (fudaos [4], "e5", true);
		setLevel (fudaos [5], "e6", true);
		
		setLevel (balis [0], "p1", true);
		setLevel (balis [1], "p2", true);
		setLevel (balis [2], "p3", true);
		setLevel (balis [3], "p4", true);
		setLevel (balis [4], "p5", true);
		setLevel (balis [5], "p6", true);

	}

	void resetLock(){
		// Each of the three arrays must hold at least six levels.
		setLevel (shamos [0], "y1", true);
		setLevel (shamos [1], "y2", false);
		setLevel (shamos [2], "y3", false);
		setLevel (shamos [3], "y4", false);
		setLevel (shamos [4], "y5", false);
		setLevel (shamos [5], "y6", false);
		
		setLevel (fudaos [0], "e1", true);
		setLevel (fudaos [1], "e2", false);
		setLevel (fudaos [2], "e3", false);
		setLevel (fudaos [3], "e4", false);
		setLevel (fudaos [4], "e5", false);
		setLevel (fudaos [5], "e6", false);
		
		setLevel (balis [0], "p1", true);
		setLevel (balis [1], "p2", false);
		setLevel (balis [2], "p3", false);
		setLevel (balis [3], "p4", false);
		setLevel (balis [4], "p5", false);
		setLevel (balis [5], "p6", false);
	}
	
	/// <summary>
	/// Rewrites the saved progress under scenseName: a first level is stored as passed and any
	/// other as locked, with stars cleared.
	/// </summary>
	void setLevel(GameCareerLevel cl,string scenseName,bool isFirstOne){
		GameCareer gc = new GameCareer (scenseName);
		gc.reset (scenseName, isFirstOne);
	}
}

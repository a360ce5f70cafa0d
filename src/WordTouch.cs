using UnityEngine;

public class WordTouch : MonoBehaviour {

	private bool ismoving = false;
	public string theString;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//clear the destroydown when the scale go to zero
		if(ismoving){
			// The animation shrinks the word to zero scale, and the object removes itself at that
			// point.
			if(transform.localScale.x<=0){
				Destroy(gameObject);
			}
		}
	}
	
	//play the animation when word is selected
	public void Selected(){
		// Playing the animation, marking the word's sprite, adding 10 points and flagging the
		// shrink watch all happen on each call.
		animation.Play("WordAni");
		GameObject.Find(theString).GetComponent<UISlicedSprite>().color = new Color(1,1,1,1);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<MainGameControl>().PlusEffect(10);
		ismoving = true;
	}
}

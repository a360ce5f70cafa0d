/*
 * Sends a friend-list update to the game server: UpdateFriend reads the stored userID preference
 * and starts a coroutine that posts it with the given friend ids as a form and waits for the
 * reply.
 */
using UnityEngine;
using System.Collections;


public class UpdateFriends : MonoBehaviour {

	private string UpdateLink="http://game-server.example/BodhiRun/UpdateFriends.php?";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void UpdateFriend(string ss){
		string myname = PlayerPrefs.GetString("userID"); 
		StartCoroutine(addFriendUser(myname,ss));
	}

	private IEnumerator addFriendUser (string mname, string fname) {
		
		WWWForm form = new WWWForm();
		
		form.AddField("userid", mname);
		form.AddField("friendids", fname);
		
		WWW www = new WWW(UpdateLink, form);
		
		yield return www;
		
		if(www.text == "done"){
		
		}
	
	}



}

using UnityEngine;

public class CreatFriends : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void CreatTheFriend(Vector3 theP)//创建1p
	{
		// Loads the "Bodhi" prefab from Resources, so the cast fails if that prefab is missing.
		GameObject friend = (GameObject)Instantiate (Resources.Load ("Bodhi"));
		friend.transform.position = theP;		
	}	
}

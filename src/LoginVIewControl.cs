using UnityEngine;

/// <summary>
/// The old login view ("LoginView"); WeiboLogin closes it when the player chooses to play offline.
/// </summary>
public class LoginVIewControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DestroyLoginView()
	{
		Destroy(gameObject);
	}
}

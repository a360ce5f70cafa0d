using UnityEngine;
using LitJson;

public class PHPAction : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	/// <summary>
	/// The coroutine runs on this component and stops if its object is disabled or destroyed.
	/// </summary>
	public void testJumpScene(){
		PHPManage pm = new PHPManage();
		StartCoroutine(pm.getMessageAction());	
	}
	
	
	public void xxx(){
		
	}
	
}

using UnityEngine;

public class CheckCoinGold : MonoBehaviour 
{
	/// <summary>
	/// Set on gold coins created from a position entry whose fourth field is nonzero.
	/// </summary>
	public bool isGold;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}

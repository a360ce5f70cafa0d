using UnityEngine;

public class ScoreRank : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fills a leaderboard row; the row must have children named "name", "score" and "order", each
	/// with a UILabel.
	/// </summary>
	public void SetLabel(string thename, string thescore, int theorder)
	{
		transform.FindChild("name").GetComponent<UILabel>().text = thename;
		transform.FindChild("score").GetComponent<UILabel>().text = thescore;
		transform.FindChild("order").GetComponent<UILabel>().text = theorder.ToString();

	}
}

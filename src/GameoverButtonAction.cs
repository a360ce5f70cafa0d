using UnityEngine;

/// <summary>
/// 游戏结束时点击选项得到的回调函数类
/// </summary>
public class GameoverButtonAction : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the coin and score totals kept in GlobelMember, which outlive scene loads.
		GameObject.Find("coinNumber").GetComponent<UILabel>().text=GlobelMember.GameCoin.ToString();
		GameObject.Find("scoreNumber").GetComponent<UILabel>().text=GlobelMember.GameScore.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// These have no callers in this class; they are invoked by name.
	/// </summary>
	void GotoNextScene(){
        GameObject.Find("MainGameControl").GetComponent<MainGameControl>().QuitGame();
	}

    void Restart()
    {
        GameObject.Find("MainGameControl").GetComponent<MainGameControl>().RetryGame();
    }
}

using UnityEngine;

public class FriendLabelSet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Sets the F label.对meun中好友名称显示的修改
    /// </summary>
    /// <param name="thename">Thename.</param>
    public void SetFLabel(string thename)
    {
        // Needs a child named "name" carrying a UILabel.
        transform.FindChild("name").GetComponent<UILabel>().text = thename;
    }
}

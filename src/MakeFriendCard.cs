/*
 * Fills one friend card from a UserInfo: three child labels get the gender, level and name text, a
 * child texture shows the user's head picture, and the card's drag component is pointed at the
 * scene's "View Camera" so that dragging the card moves that camera.
 */
using UnityEngine;

public class MakeFriendCard : MonoBehaviour
{
    public Texture2D t2d;

    public MakeFriendCard()
    {
    }

    private void Update()
    {
    }

    public void SetFriendsInfo(UserInfo ui)
    {
        string genderText;
        // Only sex 1 shows "boy"; every other value, including unexpected ones, shows "girl".
        if (ui.sex == 1)
        {
            genderText = "boy";
        }
        else
        {
            genderText = "girl";
        }
        string levelText = "level:" + ui.level;
        string nameText = "name:" + ui.name;
        // Each call builds a new material around ui.headPic with the "Unlit/Transparent Colored"
        // shader.
        Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
        material.mainTexture = ui.headPic;
        transform.Find("gender").GetComponent<UILabel>().text = genderText;
        transform.Find("level").GetComponent<UILabel>().text = levelText;
        transform.Find("name").GetComponent<UILabel>().text = nameText;
        transform.Find("image").GetComponent<UITexture>().material = material;
        GetComponent<UIDragCamera>().draggableCamera = GameObject.Find(
            "View Camera").GetComponent<UIDraggableCamera>();
    }

    private void Start()
    {
    }
}

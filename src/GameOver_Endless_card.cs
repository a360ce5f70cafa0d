/*
 * Fills an NGUI result card with a name, a run distance and a head picture, either a local AI
 * image or one downloaded from a URL.
 */
using UnityEngine;
using System.Collections;

public class GameOver_Endless_card : MonoBehaviour
{

    public UILabel lb_name;
    public UILabel lb_distance;
    public UITexture texture_Head;
    public UISprite sp_sex;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void showView(string name, int runDistance)
    {
        // Names longer than 4 characters keep the first 4 plus '.', so "Alexander" shows "Alex.".
        // A runDistance of 350 shows "350M".
        if (name.Length > 4)
        {
            lb_name.text = name.Substring(0, 4) + ".";
        }
        else
        {
            lb_name.text = name;
        }

        lb_distance.text = runDistance.ToString() + "M";
        string aIImage = GlobelData.getAIImage();
        Texture2D texture = Resources.Load(aIImage) as Texture2D;
        texture_Head.mainTexture = texture;
    }

    public void showView(string name, int runDistance, string gender, string url)
    {
        if (name.Length > 4)
        {
            lb_name.text = name.Substring(0, 4) + ".";
        }
        else
        {
            lb_name.text = name;
        }

        lb_distance.text = runDistance.ToString() + "M";
        StartCoroutine(loadImage(url));
    }
    /// <summary>
    /// On a download error the head texture is left unchanged.
    /// </summary>
    IEnumerator loadImage(string imageURL)
    {

        WWW headimage = new WWW(imageURL);

        yield return headimage;



        if (!string.IsNullOrEmpty(headimage.error))
        {

        }

        else
        {
            texture_Head.mainTexture = headimage.texture as Texture;
        }
    }

};

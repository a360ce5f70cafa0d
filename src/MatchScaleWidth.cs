/*
 * On Start, multiplies local scale x by Screen.width/1024 and y by Screen.height/768 and leaves z
 * unchanged; a 2048x1536 screen doubles both.
 */
using UnityEngine;

public class MatchScaleWidth : MonoBehaviour
{



    // Use this for initialization
    void Start()
    {
        float widthScale, heightScale, baseWidth, baseHeight;

        float width = Screen.width;
        float height = Screen.height;

        baseWidth = 1024;

        baseHeight = 768;

        widthScale = width / baseWidth;

        heightScale = height / baseHeight;

        this.transform.localScale = new Vector3(this.transform.localScale.x * widthScale, this.transform.localScale.y * heightScale, this.transform.localScale.z);
    }

   

    // Update is called once per frame
    void Update()
    {

    }
}

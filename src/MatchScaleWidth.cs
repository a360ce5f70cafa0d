using UnityEngine;

/// <summary>
/// Same non-uniform stretch to the 1024x768 layout as MatchScale, applied once at Start.
/// </summary>
public class MatchScaleWidth : MonoBehaviour
{



    // Use this for initialization
    void Start()
    {
        float scale, scale1, scale2, scale3;

        float width = Screen.width;
        float height = Screen.height;

        scale2 = 1024;

        scale3 = 768;

        scale = width / scale2;

        scale1 = height / scale3;

        this.transform.localScale = new Vector3(this.transform.localScale.x * scale, this.transform.localScale.y * scale1, this.transform.localScale.z);
    }

   

    // Update is called once per frame
    void Update()
    {

    }
}

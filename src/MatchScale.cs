/*
 * On Start, stretches this object's local scale by the screen's ratio to a 1024x768 reference,
 * each axis separately. It also offers static helpers that return those ratios.
 */
using UnityEngine;

public class MatchScale : MonoBehaviour
{



    // Use this for initialization
    void Awake()
    {


    }

    void Start()
    {

        // z is unchanged; on a 1280x720 screen a scale of (1,1,1) becomes (1.25, 0.9375, 1).
        this.transform.localScale = new Vector3(this.transform.localScale.x * getcurWidthScale(), this.transform.localScale.y * getcurHeightScale(), this.transform.localScale.z);
    }

    /// <summary>
    /// 获取当前缩放比例
    /// </summary>
    /// <returns></returns>
    public static float getcurScale()
    {
        float widthScale, heightScale, baseWidth, baseHeight;

        float width = Screen.width;
        float height = Screen.height;

        baseWidth = 1024;

        baseHeight = 768;

        widthScale = width / baseWidth;

        heightScale = height / baseHeight;

        // Returns the larger ratio: on 1280x720 the width gives 1.25 and the height 0.9375, so the
        // result is 1.25.
        return widthScale > heightScale ? widthScale : heightScale;

    }

    public static float getcurWidthScale()
    {

        float scale, baseWidth;

        float width = Screen.width;

        baseWidth = 1024;


        scale = width / baseWidth;

        return scale;
    }

    public static float getcurHeightScale()
    {

        float scale, baseHeight;
        float height = Screen.height;

        baseHeight = 768;

        scale = height / baseHeight;

        return scale;
    }


    // Update is called once per frame
    void Update()
    {

    }
}

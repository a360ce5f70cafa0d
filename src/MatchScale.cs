using UnityEngine;

/// <summary>
/// Scales this object's x by screen width over 1024 and its y by screen height over 768, once at
/// Start; the aspect is allowed to distort.
/// </summary>
public class MatchScale : MonoBehaviour
{



    // Use this for initialization
    void Awake()
    {


    }

    void Start()
    {

        this.transform.localScale = new Vector3(this.transform.localScale.x * getcurWidthScale(), this.transform.localScale.y * getcurHeightScale(), this.transform.localScale.z);
    }

    /// <summary>
    /// 获取当前缩放比例
    /// </summary>
    /// <returns></returns>
    public static float getcurScale()
    {
        float scale, scale1, scale2, scale3;

        float width = Screen.width;
        float height = Screen.height;

        scale2 = 1024;

        scale3 = 768;

        scale = width / scale2;

        scale1 = height / scale3;

        // The larger of the two axis ratios, so content scaled by it covers the screen on both
        // axes. For example, 2048x768 gives 2.
        return scale > scale1 ? scale : scale1;

    }

    public static float getcurWidthScale()
    {

        float scale, scale2;

        float width = Screen.width;

        scale2 = 1024;


        scale = width / scale2;

        return scale;
    }

    public static float getcurHeightScale()
    {

        float scale, scale2;
        float height = Screen.height;

        scale2 = 768;

        scale = height / scale2;

        return scale;
    }


    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Static settings shared across the game: language and platform tags, storage keys, font scale
 * vectors, the streaming-assets file URL, the server address with its time endpoint, shop and
 * dialog type numbers, and a screen size fitted to a 1024x768 reference.
 */
using UnityEngine;

public class GlobalConfig {

    public static string SCN = "s";
    public static string TCN = "t";
    public static string ENGLISH = "e";

    public static string IPHONE = "iphone";

    public static string ANDORID = "andorid";

    public static string WINDOWS = "windows";

    public static string PLAYER_INFO_KEY = "playerInfoKey";

    public static string SHOP_ = "shop_";

    public static string CAREER_INFO_KEY = "careerInfo";

    public static Vector3 SIZE_FONT_8 = new Vector3 ( 0.8f,0.8f,0);
    public static Vector3 SIZE_FONT_6 = new Vector3 ( 0.6f,0.6f,0);
    public static Vector3 SIZE_FONT_4 = new Vector3 ( 0.4f,0.4f,0);
    public static Vector3 SIZE_FONT_2 = new Vector3 ( 0.2f,0.2f,0);

    public static string WWW_FILE = "file:///" + UnityEngine.Application.streamingAssetsPath;
    public static string SERVER = "http://game-server.example/index.php/site/";
    
    public static string TIME_URL = "getUnixTime";
    
    /// <summary>
    /// Divides both screen sides by the smaller of their two ratios to 1024x768, so one side lands
    /// on its reference and the other grows; for example, 1280x720 gives ratios 1.25 and 0.9375 and
    /// a result of about 1365x768.
    /// </summary>
    public static Vector3 SCREEN_VECTOR3 {
    	get{
    		float widthScale = Screen.width / 1024.0f;
	        float heightScale = Screen.height / 768.0f;
	        float scaleScreen = widthScale < heightScale ? widthScale : heightScale;
	        _screen_Vector3 = new Vector3 ( Screen.width /scaleScreen, Screen.height / scaleScreen, 0 );
    		return _screen_Vector3;
    	}
    }
    
    private static Vector3 _screen_Vector3 ;
    
    public static int SHOP_TYPE_CION = 1;
    public static int SHOP_TYPE_DIAMOND = 2;
    
    public static int SHOP_TYPE_HEAD = 3;
    public static int SHOP_TYPE_BODY = 4;
    
    public static int DIALOG_TYPE_NO_BUTTON = 0;
    public static int DIALOG_TYPE_ONE_BUTTON = 1;
    public static int DIALOG_TYPE_TWO_BUTTON = 2;
}

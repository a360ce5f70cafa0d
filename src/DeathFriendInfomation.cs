using UnityEngine;
using System.Collections;

/// <summary>
/// Scrolls friend-death notices right to left, spaced so a new notice starts behind the one before
/// it; destroys itself when the last one leaves.
/// </summary>
public class DeathFriendInfomation : MonoBehaviour
{
    public GUIText g_Text;
    public GUITexture g_Texture;

    private float bg_width;//bg	width
    private float bg_height = 58;//bg height
    private float bg_offset_y;//bg offset by y

    private int tt_font_size = 30;
    private float tt_offset_x;////text offset by x
    private float tt_offset_y;////text offset by y

    private int s_scale = 1;//if screen width > 1500, s_scale is 2

    private int text_count = 0;
    private float text_move_speed = 500.0f;

    private float lastPixedOffsetX = 0.0f;
    private float lastMovementTime = 0.0f;
    private float lastTextLength = 0.0f;

    void Awake()
    {
        if (Screen.width > 1500)
        {
            s_scale = 2;
        }

        // The background covers 80% of the width, leaving 10% on each side.
        bg_width = Screen.width - (Screen.width / 10) * 2;
        bg_height = bg_height * s_scale;

        // Centres the background vertically on the object's anchor.
        bg_offset_y = -(bg_height / 2);


        tt_font_size *= s_scale;
        tt_offset_y = tt_font_size / 2;

        g_Text.fontSize = tt_font_size;
        g_Text.pixelOffset = new Vector2(0, tt_offset_y);

        g_Texture.pixelInset = new Rect(0, bg_offset_y, bg_width, bg_height);
    }


    /// <summary>
    /// Gets the start offset x value.
    /// </summary>
    /// <returns>The start offset x value.</returns>
    float GetStartOffsetXValue()
    {
        // How far the last notice has moved since it started, minus its start offset and length,
        // gives the gap still needed. E.g. 0.5 s at 500 px/s is 250 px; a 600 px text started at 0
        // leaves 350 px of offset.
        float nowTime = Time.time;
        float time_interval = nowTime - lastMovementTime;
        float time_interval_distance = time_interval * text_move_speed;

        float result = time_interval_distance - lastTextLength - lastPixedOffsetX;

        if (result >= 0)
        {
            return 0;
        }
        return Mathf.Abs(result);
    }



    public void ReadyToDisplayFriendDeathInfo(UserInfo info)
    {
        text_count++;
        // Notices queued in quick succession line up one after another.
        float offsetX = GetStartOffsetXValue();

        lastPixedOffsetX = offsetX;

        StartCoroutine(DisplayFriendDeathInfo(info, offsetX));
    }

    IEnumerator DisplayFriendDeathInfo(UserInfo info, float offsetX)
    {
        GUIText gt = Instantiate(g_Text) as GUIText;
        gt.transform.parent = this.transform;
        gt.fontSize = g_Text.fontSize;
        gt.pixelOffset = new Vector2(offsetX, g_Text.pixelOffset.y);

        // Type 41 uses its own message; the others put the death type's text into message 42.
        if (info.deadType == 41)
        {
            gt.text = GlobalManager.instance.languageController.GetLanguageByID(41, new System.Collections.ArrayList() { info.name, info.runDistant });
        }
        else
        {
            gt.text = GlobalManager.instance.languageController.GetLanguageByID(42, new System.Collections.ArrayList() { info.name, info.runDistant, GlobalManager.instance.languageController.GetLanguageByID(info.deadType) });
        }


        lastMovementTime = Time.time;
        // Width is estimated from the character count. English gets 2 px of spacing per character
        // and other languages 20, scaled.
        if (GlobalManager.instance.languageController.Name == GlobalConfig.ENGLISH)
        {
            lastTextLength = gt.text.Length * gt.fontSize + gt.text.Length * 2 * s_scale;
        }
        else
        {
            lastTextLength = gt.text.Length * gt.fontSize + gt.text.Length * 20 * s_scale;
        }

        StartCoroutine(MoveDeathTextInfo(gt));
        yield return null;
    }

	IEnumerator MoveDeathTextInfo(GUIText gtt)
	{
        
		// Keeps moving until the text, estimated as characters times font size, has passed a full
		// screen width to the left.
		while (gtt.pixelOffset.x > -(gtt.text.Length*tt_font_size + Screen.width))
		{
			gtt.pixelOffset = new Vector2(gtt.pixelOffset.x-text_move_speed*(Time.fixedDeltaTime), gtt.pixelOffset.y);
			yield return new WaitForSeconds(Time.fixedDeltaTime);
		}
        
		Destroy(gtt.gameObject);
		text_count--;
		// Only the last notice still on screen removes the host object.
		if(text_count==0)
		{
			Destroy(this.gameObject);
		}
       
	}
}

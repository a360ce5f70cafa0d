/*
 * Draws the endless-mode result row with Unity's immediate-mode GUI: a card for the player and up
 * to three friend cards side by side near the bottom of the screen. A caller runs initView first
 * to set the scale from the screen width, then showUser and showFriend, which build ModelMan
 * records holding the name, distance and textures. OnGUI reads those records every frame. For a
 * remote entry a coroutine downloads the picture and swaps it into the record when it arrives, so
 * a card can first appear with the default head. All positions are laid out for a 1024-wide screen
 * and multiplied by scale.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class GameOver_Endless_GUI : MonoBehaviour
{
    private Texture bg;

    private Texture head;

    private Texture headline;
    private Texture gender;

    public string lb_name;

    private string lb_m;


    private Texture user_bg;
    private Texture user_image;
    private Texture user_head_line;
    private Texture user_head_bg;
    public GUIStyle gs_name;
    public GUIStyle gs_distance;
    public GUIStyle gs_user_name;
    public GUIStyle gs_user_distance;

    /// <summary>
    /// OnGUI draws the player card only after showUser has filled user and set this flag.
    /// </summary>
    private bool isShowUser = false;
    private ModelMan user;

    /// <summary>
    /// Friend slots fill in the order showFriend is called, and each flag turns on its slot's card
    /// in OnGUI.
    /// </summary>
    private bool isShowFriend1 = false;
    private bool isShowFriend2 = false;
    private bool isShowFriend3 = false;
    private ModelMan friend1;
    private ModelMan friend2;
    private ModelMan friend3;

    /// <summary>
    /// Number of showFriend calls so far: 0, 1 and 2 select friend1 to friend3. After a fourth call
    /// the value keeps rising, but the new record is stored nowhere.
    /// </summary>
    private int curFriendIndex = 0;

    /// <summary>
    /// Ratio of the screen width to the 1024-unit layout width, set by initScale. It is 0 until
    /// initView runs, so every rectangle drawn before that has zero size.
    /// </summary>
    private float scale;

    // Use this for initialization
    void Start()
    {
        bg = (Texture)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/bg");
        head = (Texture)Resources.Load("2dUI/Texture/AI_HeadImage/defaultHead");
        headline = (Texture)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/headline");
        gender = (Texture)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/gender_m");
        user_bg = (Texture)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/user_bg");
        user_image = (Texture)Resources.Load("2dUI/Texture/AI_HeadImage/1");
        user_head_line = (Texture)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/user_head_line");
        user_head_bg = (Texture)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/user_head_bg");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Must run before cards are drawn because it sets scale. Fonts are doubled only when scale is
    /// exactly 2, which is a screen 2048 pixels wide. Any other width, such as 1536 (scale 1.5),
    /// keeps the styles' current font sizes.
    /// </summary>
    public void initView()
    {
        initScale();
        // Each screen draws its friends' pictures from the full set of ten again.
        GlobelData.reset();
        if (scale == 2)
        {
            gs_name.fontSize *= 2;
            gs_distance.fontSize *= 2;
            gs_user_name.fontSize *= 2;
            gs_user_distance.fontSize *= 2;
        }
    }

    /// <summary>
    /// Builds the player's card record with default textures first, so the card can be drawn at
    /// once. For a remote player the head stays defaultHead until loadImage replaces it. A local
    /// player instead gets the resource path returned by GlobelData.getBodhiImage straight away.
    /// rank picks the resource rank_&lt;rank&gt;, so 2 loads rank_2.
    /// </summary>
    public void showUser(string name, int gender, string distance, string url, bool isLocal, int rank)
    {
        user = new ModelMan();
        // Cut to a display width of 10 by changeNameLength.
        user.name = changeNameLength(name);
        user.gender = gender;
        user.distance = distance;
        user.ImageUrl = url;
        user.isLocal = isLocal;
        user.image = (Texture2D)Resources.Load("2dUI/Texture/AI_HeadImage/defaultHead");
        user.bg = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/user_bg");
        user.head_line = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/user_head_line");
        user.head_bg = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/user_head_bg");
        user.gender_image = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/gender_m");
        user.rankImage = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/rank_" + rank);
        user.rank_bg = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/rank_bg");

        // gender 1 selects the gender_m icon; every other value, 0 included, selects gender_f.
        if (gender == 1)
        {
            user.gender_image = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/gender_m");
        }
        else
        {
            user.gender_image = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/gender_f");
        }


        if (!isLocal)
        {
            StartCoroutine(loadImage(user, url));
        }
        else
        {
            string bodhiImage = GlobelData.getBodhiImage();
            user.image = (Texture2D)Resources.Load(bodhiImage);
        }
        // Set last, so OnGUI never sees a half-built record.
        isShowUser = true;
    }

    /// <summary>
    /// Works like showUser but uses the friend card textures and the path from
    /// GlobelData.getAIImage for local entries. The record goes into the next free friend slot.
    /// </summary>
    public void showFriend(string name, int gender, string distance, string url, bool isLocal, int rank)
    {
        ModelMan newMan = new ModelMan();
        newMan.name = changeNameLength(name);
        newMan.gender = gender;
        newMan.distance = distance;
        newMan.ImageUrl = url;
        newMan.isLocal = isLocal;
        newMan.bg = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/bg");
        newMan.image = (Texture2D)Resources.Load("2dUI/Texture/AI_HeadImage/defaultHead");
        newMan.head_line = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/headline");
        newMan.gender_image = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/gender_m");
        newMan.rankImage = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/rank_" + rank);
        newMan.rank_bg = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/rank_bg");
        if (gender == 1)
        {
            newMan.gender_image = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/gender_m");
        }
        else
        {
            newMan.gender_image = (Texture2D)Resources.Load("2dUI/Texture/GameOver_EndLess_GUI/gender_f");
        }

        if (!isLocal)
        {
            StartCoroutine(loadImage(newMan, url));
        }
        else
        {
            string aIImage = GlobelData.getAIImage();
            newMan.image = (Texture2D)Resources.Load(aIImage);
        }

        // The first call fills friend1, the second friend2 and the third friend3.
        if (curFriendIndex == 0)
        {
            isShowFriend1 = true;
            friend1 = newMan;
        }
        if (curFriendIndex == 1)
        {
            isShowFriend2 = true;
            friend2 = newMan;
        }
        if (curFriendIndex == 2)
        {
            isShowFriend3 = true;
            friend3 = newMan;
        }
        curFriendIndex++;
    }


    /// <summary>
    /// Works in layout units: startx = 512 - 2*210 - 2*20 = 52 and starty = 600 - 82 - 20 = 498, so
    /// four 210-wide cards with 20-unit gaps span x 52 to 952.
    /// </summary>
    void OnGUI()
    {
        int CardWidth = 210;
        int CardHeight = 82;
        int CardSpace = 20;
        float startx = 512 - CardWidth * 2 - CardSpace * 2;
        float starty = 600 - CardHeight - CardSpace;

        #region Draw User

        if (isShowUser)
        {

            DrawUser1024(startx, starty, user);

        }

        #endregion
        // Each shown friend moves startx by 230 before drawing, giving x 282, 512 and 742. The
        // player card position is reserved even when isShowUser is false, so friend1 never moves
        // left.
        if (isShowFriend1)
        {
            startx += CardWidth + CardSpace;
            DrawFriend1024(startx, starty, friend1);
        }

        if (isShowFriend2)
        {
            startx += CardWidth + CardSpace;
            DrawFriend1024(startx, starty, friend2);
        }

        if (isShowFriend3)
        {
            startx += CardWidth + CardSpace;
            DrawFriend1024(startx, starty, friend3);
        }

    }

    /// <summary>
    /// 绘制头像
    /// </summary>
    private void DrawFriend1024(float startX, float startY, ModelMan man)
    {
        // Layers draw in call order, each over the earlier ones: background, head, frame, gender
        // icon, name, distance, rank badge and digit. Offsets are layout units and every rectangle
        // is multiplied by scale, so at scale 1.5 the 210x82 card becomes 315x123 pixels.
        float x = startX;
        float y = startY;
        float cardWidth = 210;
        float cardHeight = 82;

        Rect cardRect = new Rect(x * scale, y * scale, cardWidth * scale, cardHeight * scale);
        GUI.DrawTexture(cardRect, man.bg);

        float headWidth = 82;
        float headHeight = 82;
        Rect headRect = new Rect(x * scale, y * scale, headWidth * scale, headHeight * scale);
        GUI.DrawTexture(headRect, man.image);

        float headLinex = startX;
        float headLiney = startY;
        float headLineWidth = 82;
        float headLineHeight = 82;
        Rect headLineRect = new Rect(headLinex * scale, headLiney * scale, headLineWidth * scale, headLineHeight * scale);
        GUI.DrawTexture(headLineRect, man.head_line);

        float genderx = startX + 180;
        float gendery = startY + 10;
        float genderWidth = 22;
        float genderHeight = 22;
        Rect genderRect = new Rect(genderx * scale, gendery * scale, genderWidth * scale, genderHeight * scale);
        GUI.DrawTexture(genderRect, man.gender_image);

        float nameX = startX + 82;
        float nameY = startY + 10;
        float nameWidth = 100;
        float nameHeight = 24;
        Rect nameRect = new Rect(nameX * scale, nameY * scale, nameWidth * scale, nameHeight * scale);
        GUI.Label(nameRect, man.name, gs_name);

        float scoreX = startX + 82;
        float scoreY = startY + 50;
        float scoreWidth = 130;
        float scoreHeight = 30;
        Rect scoreRect = new Rect(scoreX * scale, scoreY * scale, scoreWidth * scale, scoreHeight * scale);
        GUI.Label(scoreRect, man.distance, gs_distance);


        // The badge straddles the card's top-left corner, covering x-16 to x+17. The 15x21 digit
        // at x-7, y-10 has its centre at x+0.5, y+0.5, the same centre as the 33x33 badge.
        float rankBg_x = startX - 16;
        float rankBg_y = startY - 16;
        float rankBg_width = 33;
        float rankBg_height = 33;
        Rect rankBg_Rect = new Rect(rankBg_x * scale, rankBg_y * scale, rankBg_width * scale, rankBg_height * scale);
        GUI.DrawTexture(rankBg_Rect, man.rank_bg);

        float rank_x = startX + 9 - 16;
        float rank_y = startY + 6 - 16;
        float rank_width = 15;
        float rank_height = 21;
        Rect rank_Rect = new Rect(rank_x * scale, rank_y * scale, rank_width * scale, rank_height * scale);
        GUI.DrawTexture(rank_Rect, man.rankImage);

    }

    /// <summary>
    /// The player card uses its own layout with no full-card background. The 75x75 head sits at
    /// +3,+3 over head_bg, and the 90x90 frame at -3,-3 is drawn after it so the frame overlays the
    /// head. bg is only a 130x40 strip under the distance at +85,+40.
    /// </summary>
    private void DrawUser1024(float startx, float starty, ModelMan user)
    {

        float x = startx;
        float y = starty;
        //头像
        float userHeadX = x + 3;
        float userHeadY = y + 3;
        float userHeadWidth = 75;
        float userHeadHeight = 75;
        Rect userHeadbgRect = new Rect(userHeadX * scale, userHeadY * scale, userHeadWidth * scale, userHeadHeight * scale);
        GUI.DrawTexture(userHeadbgRect, user.head_bg);

        Rect userHeadRect = new Rect(userHeadX * scale, userHeadY * scale, userHeadWidth * scale, userHeadHeight * scale);
        GUI.DrawTexture(userHeadRect, user.image);
        //头像框
        float userHeadLineX = x - 3;
        float userHeadLineY = y - 3;
        float userHeadLineWidth = 90;
        float userHeadLineHeight = 90;
        Rect userHeadLineRect = new Rect(userHeadLineX * scale, userHeadLineY * scale, userHeadLineWidth * scale, userHeadLineHeight * scale);
        GUI.DrawTexture(userHeadLineRect, user.head_line);
        //卡牌底色
        float userBgX = x + 85;
        float userBgY = y + 40;
        float userBgWidth = 130;
        float userBgHeight = 40;
        Rect userBgRect = new Rect(userBgX * scale, userBgY * scale, userBgWidth * scale, userBgHeight * scale);
        GUI.DrawTexture(userBgRect, user.bg);
        //性别
        float genderx = x + 180;
        float gendery = y + 10;
        float genderWidth = 22;
        float genderHeight = 22;
        Rect genderRect = new Rect(genderx * scale, gendery * scale, genderWidth * scale, genderHeight * scale);
        GUI.DrawTexture(genderRect, user.gender_image);
        //姓名
        float userNameX = x + 82;
        float userNameY = y + 10;
        float userNameWidth = 100;
        float userNameHeight = 24;
        Rect userNameRect = new Rect(userNameX * scale, userNameY * scale, userNameWidth * scale, userNameHeight * scale);
        GUI.Label(userNameRect, user.name, gs_user_name);
        //分数
        float scoreX = x + 82;
        float scoreY = y + 50;
        float scoreWidth = 130;
        float scoreHeight = 30;
        Rect scoreRect = new Rect(scoreX * scale, scoreY * scale, scoreWidth * scale, scoreHeight * scale);
        GUI.Label(scoreRect, user.distance, gs_user_distance);

        //绘制名次的背景
        float rankBg_x = x - 16;
        float rankBg_y = y - 16;
        float rankBg_width = 33;
        float rankBg_height = 33;
        Rect rankBg_Rect = new Rect(rankBg_x * scale, rankBg_y * scale, rankBg_width * scale, rankBg_height * scale);
        GUI.DrawTexture(rankBg_Rect, user.rank_bg);
        //绘制名次
        float rank_x = x + 9 - 16;
        float rank_y = y + 6 - 16;
        float rank_width = 15;
        float rank_height = 21;
        Rect rank_Rect = new Rect(rank_x * scale, rank_y * scale, rank_width * scale, rank_height * scale);
        GUI.DrawTexture(rank_Rect, user.rankImage);

    }

    private void initScale()
    {
        // Only the width counts: a 1280x720 screen gives 1.25, and the height has no effect.
        scale = Screen.width / 1024f;
    }

    private Rect changeScale(Rect rect)
    {
        return rect;
    }
    /// <summary>
    /// Downloads the picture with WWW and replaces man.image in the same record OnGUI draws, so the
    /// card changes on the next frame. On an error the existing image, the default head, stays. The
    /// request is disposed in both cases.
    /// </summary>
    IEnumerator loadImage(ModelMan man, string url)
    {

        WWW headimage = new WWW(url);

        yield return headimage;

        if (!string.IsNullOrEmpty(headimage.error))
        {

        }

        else
        {
            man.image = headimage.texture;

        }
        headimage.Dispose();

    }

    /// <summary>
    /// Trims a name to a display width of 10 and adds one '.' when it cuts. Each character matched
    /// by IsCN counts 2 and any other counts 1. Names shorter than 5 characters return unchanged.
    /// Twelve Latin letters reach width 11 at the eleventh, leaving ten letters plus '.'. Six
    /// matched characters reach 12 at the sixth, leaving five plus '.'. A null name throws at
    /// name.Length.
    /// </summary>
    private string changeNameLength(string name)
    {
        string cutMark = string.Empty;
        if (name.Length < 5)
        {
            return name;
        }
        int width = 0;
        int length = 0;
        for (int i = 0; i < name.Length; i++)
        {
            string charStr = name.Substring(i, 1);
            if (IsCN(charStr))
            {
                width += 2;
            }
            else
            {
                width++;
            }

            // The check comes before length++, so the character that pushes width past 10 is
            // dropped.
            if (width > 10)
            {
                cutMark += ".";
                break;
            }
            length++;
        }
        return name.Substring(0, length) + cutMark;
    }

    /// <summary>
    /// Called with one-character strings. It returns true only when every character lies between
    /// U+4E00 and U+9FA5, a range of CJK ideographs. A new Regex is built on every call.
    /// </summary>
    private bool IsCN(string strInput)
    {
        Regex ERegex = new Regex("^[\u4e00-\u9fa5]+$");
        return ERegex.IsMatch(strInput);
    }

    /// <summary>
    /// Per-card record shared by the show methods, the draw methods and loadImage; loadImage
    /// mutates it in place while it is being drawn.
    /// </summary>
    private class ModelMan
    {
        public string name;
        public int gender;
        public string distance;
        public string ImageUrl;
        public bool isLocal;
        public Texture2D gender_image;
        public Texture2D image;
        public Texture2D bg;
        public Texture2D head_line;
        public Texture2D head_bg;
        public Texture2D rankImage;
        public Texture2D rank_bg;
    }
}

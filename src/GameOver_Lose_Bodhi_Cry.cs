/*
 * Loops a four-frame crying animation on this object's UITexture. From Awake onward it loads
 * frames 1024-0001 to 1024-0004 every 0.1 s and wraps back to frame 1 after 4.
 */
using UnityEngine;

public class GameOver_Lose_Bodhi_Cry : MonoBehaviour
{

    private string ImageURL = "2dUI/Texture/GameOver_Failed_cry/1024-000";

    private int AIndex = 1;

    void Awake()
    {
		InvokeRepeating("bodhiCryAnimation", 0.1f, 0.1f);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    private void bodhiCryAnimation()
    {

        string totalURL = ImageURL + AIndex;

		this.GetComponent<UITexture> ().mainTexture = Resources.Load (totalURL) as Texture2D;

        AIndex++;

        if (AIndex > 4)
        {
            AIndex = 1;
        }
    }



};

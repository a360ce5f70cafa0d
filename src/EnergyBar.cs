/*
 * Runs an energy meter that drains 3 units per second once StartGame is posted, gains 10 on each
 * BoneCollision and stops draining on LostGameLoop. At zero it clamps to 0, posts LostGameLoop
 * itself and stops; OnGUI shows the raw value.
 */
using UnityEngine;

public class EnergyBar : MonoBehaviour {

    //能量槽
    public float nowEnergy = 50;
    bool canPlay;
    public Texture2D energyBar;

	// Use this for initialization
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, "BoneCollision");
        NotificationCenter.DefaultCenter.AddObserver(this, "StartGame");
        NotificationCenter.DefaultCenter.AddObserver(this, "LostGameLoop");
	}
	
	// Update is called once per frame
	void Update () {
        if (canPlay)
        {
            // Starting from the default 50 with no bones collected, energy runs out after about
            // 16.7 seconds.
            nowEnergy -= Time.deltaTime * 3;

            if (nowEnergy <= 0)
            {
                nowEnergy = 0;
                NotificationCenter.DefaultCenter.PostNotification(this, "LostGameLoop");
                canPlay = false;
            }
        }
	}

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width / 2 - 100, 30, 400, 900), "Energy:" + nowEnergy.ToString());
    }

    void BoneCollision()
    {
        // No upper limit is applied, so energy can grow past its start value.
        nowEnergy += 10;
    }

    void StartGame()
    {
        canPlay = true;
    }

    void LostGameLoop()
    {
        canPlay = false;
    }
}

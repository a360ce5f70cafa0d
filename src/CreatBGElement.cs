/*
 * Shows one random background piece for the level theme and recycles it as the camera advances.
 * Start picks the theme number, distances and piece count from the first letter of
 * GlobelMember.LoadedLevel, then spawns a child piece. Once the main camera is moveTick or more
 * ahead on x, RePosition moves this holder rollTick forward and swaps in a new random piece.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatBGElement : MonoBehaviour {
    int levelHead;
    GameObject bgElement;
    int moveTick;
    int rollTick;
    int elementNum;
	// Use this for initialization
	void Start () {
        if(GlobelMember.LoadedLevel == null)
        {
            levelHead = 1;
            moveTick = 4500;
            rollTick = 5400;
            elementNum = 4;
        }
        else
        {
            switch(GlobelMember.LoadedLevel.Substring(0,1))
            {
                case "y":
                    levelHead = 1;
                    moveTick = 4000;
                    rollTick = 5200;
                    elementNum = 9;
                    break;
                case "e":
                    levelHead = 2;
                    moveTick = 4700;
                    rollTick = 8070;
                    elementNum = 5;
                    break;
                case "p":
                    levelHead = 3;
                    moveTick = 9790;
                    rollTick = 15773;
                    elementNum = 6;
                    break;
                case "g":
                    levelHead = 4;
                    moveTick = 4500;
                    rollTick = 5100;
                    elementNum = 6;
                    break;
            }
        }



        // For p levels, the holder starts 850 units further left before its first piece spawns.
        if(GlobelMember.LoadedLevel != null && GlobelMember.LoadedLevel.Substring(0,1) == "p")
        {
            transform.position = new Vector3(transform.position.x - 850 , transform.position.y, transform.position.z);
        }
        // Integer Random.Range excludes the upper bound, so elementNum + 1 gives 1 to elementNum.
        // For e levels that means BGElement_2_1 to BGElement_2_5.
        bgElement = Instantiate(Resources.Load("BGElement/BGElement_" + levelHead + "_" + Random.Range(1,elementNum + 1)), transform.position, Quaternion.Euler(1, 0, 0)) as GameObject;
        bgElement.transform.parent = transform;
	}
	
	// Update is called once per frame
	void Update () {
        if(Camera.mainCamera.transform.position.x - transform.position.x >= moveTick)
        {
            RePosition();
        }
	}

    void RePosition()
    {
        // With no level, a holder at x 88 jumps to 5488 once the camera reaches x 4588.
        transform.position += new Vector3(rollTick,0,0);
        Destroy(bgElement);
        bgElement = Instantiate(Resources.Load("BGElement/BGElement_" + levelHead + "_" + Random.Range(1,elementNum + 1)), transform.position, Quaternion.Euler(1, 0, 0)) as GameObject;
        bgElement.transform.parent = transform;
    }
}

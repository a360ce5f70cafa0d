/*
 * Spawns background holders once at scene start. The first letter of GlobelMember.LoadedLevel
 * picks spacing and count, copies of BGElement are placed that far apart along x from (88, 2,
 * 100), and this spawner destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatBG : MonoBehaviour {
    Vector3 startP = new Vector3(88,2,100);
	// Use this for initialization
	void Start () 
    {
        int elementHead = 0;
        int fill = 0;
        // With no level, spacing is 2700 with 2 copies; an unmatched letter leaves fill 0 and
        // spawns none.
        if(GlobelMember.LoadedLevel == null)
        {
            elementHead = 2700;
            fill = 2;
        }
        else
        {
            switch(GlobelMember.LoadedLevel.Substring(0,1))
            {
                case "y":
                    elementHead = 2600;
                    fill = 2;
                    break;
                case "e":
                    elementHead = 2690;
                    fill = 3;
                    break;
                case "p":
                    elementHead = 7891;
                    fill = 2;
                    break;
                case "g":
                    elementHead = 1700;
                    fill = 3;
                    break;
            }
        }
        // For an e level, copies land at x 88, 2778 and 5468.
        for(int i = 0; i < fill;i ++)
        {
            Instantiate(Resources.Load("BGElement"), startP + new Vector3(elementHead * i , 0, 0), transform.rotation);
        }
        Destroy(gameObject);
	}
}

/*
 * Spawns the background for the current level once, chosen by the first letter of
 * GlobelMember.LoadedLevel. The desert set is used when there is no level name or the letter is
 * unmatched. Afterwards the object destroys its own GameObject.
 */
using UnityEngine;

public class CreateBGPanel : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(GlobelMember.LoadedLevel==null)
		{
			Instantiate(Resources.Load("BGElement/Desert/BG_Desert"));
		}
		else
		{
			string mapType=GlobelMember.LoadedLevel.Substring(0,1);//关卡名字的第一个字符
			switch(mapType)
			{
			case "y":
				Instantiate(Resources.Load("BGElement/Desert/BG_Desert"));
				break;
			case "e":
				Instantiate(Resources.Load("BGElement/Easter/BG_Easter"));
				break;
			case "p":
				Instantiate(Resources.Load("BGElement/Paris/BG_Paris"));
				break;
			case "g":
				Instantiate(Resources.Load("BGElement/GreatWall/BG_GreatWall"));
				break;
			case "u":
				Instantiate(Resources.Load("BGElement/Universe/BG_Universe"));
				break;
			// This is the only case that spawns two background objects.
			case "c":
				Instantiate(Resources.Load("BGElement/Cave/BG_Cave"));
				Instantiate(Resources.Load("BGElement/Cave/CAVE_BG_SETS"));
				break;
			default:
				Instantiate(Resources.Load("BGElement/Desert/BG_Desert"));
				break;
			}
		}
		Destroy(this.gameObject);
	}
}

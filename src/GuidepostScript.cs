/*
 * Labels itself with GlobelMember.LoadedEL in endless mode, otherwise GlobelMember.LoadedLevel.
 */
using UnityEngine;

public class GuidepostScript : MonoBehaviour {
	 
	void Start () {
		GetComponent<UILabel> ().text = GameObject.Find ( "MainGameControl" ).GetComponent<MainGameControl> ().IsEndless () ? GlobelMember.LoadedEL : GlobelMember.LoadedLevel; 
	}
}

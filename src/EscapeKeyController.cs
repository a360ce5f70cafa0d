/*
 * On an Escape press, calls the current EscapeKeyInfo.eka handler if one is set.
 */
using UnityEngine;

public class EscapeKeyController : MonoBehaviour {
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {

			if(EscapeKeyInfo.eka != null) {				
				EscapeKeyInfo.eka();
			}
		}
	}
}

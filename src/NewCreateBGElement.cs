/*
 * Fills one background panel with a random element prefab and keeps recycling the panel ahead of
 * the camera. Start picks per-theme values from the level's first letter, shifts the panel, and
 * loads the element after a delay that grows with distance from the camera. Update jumps the panel
 * forward by the whole strip width once the camera has passed it by rollWidth.
 */
using UnityEngine;
using System.Collections;

public class NewCreateBGElement : MonoBehaviour {
	int id;
	
	int width;
	int rollWidth;
	int panelCount;
	int elementNum;
	
	// Use this for initialization
	void Start () {
		if(GlobelMember.LoadedLevel != null){
			switch(GlobelMember.LoadedLevel.Substring(0, 1)) {
			case "y":
				id = 1;
				width = 3047;
				panelCount = 2;
				elementNum = 9;
				transform.position = new Vector3(transform.position.x, transform.position.y - 20.0f, transform.position.z);
				break;
			case "e":
				id = 2;
				width = 2686;
				panelCount = 3;
				elementNum = 5;
				transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 40.0f);
				break;
			case "p":
				id = 3;
				width = 7888;
				panelCount = 2;
				elementNum = 6;
				transform.position = new Vector3(transform.position.x, transform.position.y + 3.0f, transform.position.z + 10.0f);
				break;
			}
			// For example, width 3047 gives rollWidth 3047 + 1523 - 100 = 4470 units.
			rollWidth = width + width / 2 - 100;
		}
		
		// One second of delay per full 1000 units between the panel and the camera. Panels level
		// with or behind the camera give zero or less and load at once.
		int interval = (int)((transform.position.x - Camera.main.transform.position.x) / 1000.0f);
		if(GlobelMember.LoadedLevel != null && GlobelMember.LoadedLevel.Substring(0, 1) == "p"){
			transform.position += new Vector3(-900.0f, 0.0f, 0.0f);
			if(transform.position.x < 0.0f){
				StartCoroutine(LoadBGElement(0));
			}else{
				StartCoroutine(LoadBGElement(interval));
			}
		}else{
			StartCoroutine(LoadBGElement(interval));
		}
	}
	
	IEnumerator LoadBGElement(int waitSeconds){
		if(waitSeconds > 0){
			yield return new WaitForSeconds(waitSeconds);
		}
		
		// Random.Range with ints excludes the maximum, so elementNum + 1 picks an element from 1
		// through elementNum.
		GameObject bge = Instantiate(Resources.Load(
			"BGElement/BGElement_" + id + "_" + Random.Range(1, elementNum + 1)), transform.position, Quaternion.identity
			) as GameObject;
		bge.transform.parent = transform;
		
		yield return null;
	}
	
	// Update is called once per frame
	void Update () {
		if(Camera.main.transform.position.x - transform.position.x >= rollWidth){
			// Moving by width times panelCount places this panel after the last one; for example,
			// 3047 × 2 = 6094.
			transform.position += new Vector3(width * panelCount, 0.0f, 0.0f);
		}
	}
}

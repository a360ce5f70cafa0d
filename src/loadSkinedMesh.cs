using UnityEngine;

public class loadSkinedMesh : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// true includes inactive children, so hidden skinned meshes reach ChangeCloth too.
		GameObject.Find ("Target").GetComponent<ChangeCloth>().db_skined = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

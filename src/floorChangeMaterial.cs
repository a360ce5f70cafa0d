using UnityEngine;
using System.Collections.Generic;

public class floorChangeMaterial : MonoBehaviour {

	public List<Material> mats = new List<Material>();
	// Use this for initialization
	void Start () {
	    // Int Random.Range excludes the maximum, so every material can be picked; an empty list
	    // throws.
	    int index = Random.Range(0,mats.Count);
		renderer.material = mats[index];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

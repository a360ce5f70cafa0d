#region
using UnityEngine;
#endregion

public class AlnotixCombineMeshes : MonoBehaviour {

	/// <summary>
	/// Merges every child mesh into this object's mesh in world space, then hides the sources and
	/// shows this object again with the merged mesh.
	/// </summary>
	void Start () {
		//MeshFilter combine
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		//切割重组
        for(int i=0; i<meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            // The sources are deactivated so the merged mesh does not draw them twice; this
            // object's own MeshFilter is among them.
            meshFilters[i].gameObject.SetActive(false);
        }
			
		//把重组后的mesh赋值给mesh
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
        transform.gameObject.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Merges every child skinned mesh, inactive ones included, into one SkinnedMeshRenderer added to
 * this object. It appends their materials in child order and maps each part's bones by name onto
 * this hierarchy's transforms. Finally it plays Take 001 on every child Animation. Start must
 * create the lists and add the renderer before calling Combine.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeCloth : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		db_skined = GetComponentsInChildren<SkinnedMeshRenderer>(true);
		AddToDictionary();
		db_combineInstances = new List<CombineInstance>();
		db_material = new List<Material>();
		db_bone = new List<Transform>();
		gameObject.AddComponent<SkinnedMeshRenderer>();
		// Collected after the renderer is added; it includes this object's own transform and all
		// descendants.
		bones = GetComponentsInChildren<Transform>();
		Combine();
	}


	public SkinnedMeshRenderer[] db_skined;
	public Material theM;

	private List<CombineInstance> db_combineInstances;
	private List<Transform> db_bone;
	private List<Material> db_material;

	private Transform[] bones;
	/// <summary>
	/// Each renderer name must have at least three underscore-separated parts; the second groups
	/// entries, and a repeated third part within one group throws.
	/// </summary>
	void AddToDictionary(){
		Dictionary<string,Dictionary<string,SkinnedMeshRenderer>> tempdb_skins = new Dictionary<string, Dictionary<string,SkinnedMeshRenderer>>();

		foreach(SkinnedMeshRenderer temp in db_skined){
			if(!tempdb_skins.ContainsKey(temp.name.Split(new char[]{'_'})[1])){
				tempdb_skins.Add(temp.name.Split(new char[]{'_'})[1],new Dictionary<string, SkinnedMeshRenderer>());
			}
			tempdb_skins[temp.name.Split(new char[]{'_'})[1]].Add(temp.name.Split(new char[]{'_'})[2],temp);
		}
	}

	void Combine(){

		for(int i = 0;i<db_skined.Length;i++){
			CombineInstance instance;
			instance = new CombineInstance();
			instance.mesh= db_skined[i].sharedMesh;
			db_combineInstances.Add(instance);

			db_material.AddRange(db_skined[i].materials);
			
			foreach(Transform partBone in db_skined[i].bones){
				foreach(Transform bone in bones){
					// The first transform with the same name is used; a part bone with no match
					// adds nothing.
					if(partBone.name==bone.name){
						db_bone.Add(bone);
						break;
					}
				}
			}


		}
		GetComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh();
		// Passing false for mergeSubMeshes keeps each part as its own submesh, and false for
		// useMatrices ignores part transforms.
		GetComponent<SkinnedMeshRenderer>().sharedMesh.CombineMeshes(db_combineInstances.ToArray(),false,false);
		GetComponent<SkinnedMeshRenderer>().bones= db_bone.ToArray();
		GetComponent<SkinnedMeshRenderer>().materials = db_material.ToArray();

		Animation[] animtions = GetComponentsInChildren<Animation>();
		foreach(Animation a in animtions){
			a.Play("Take 001");
		}
				
	}
}

/*
 * Swaps skinned-mesh parts on a character at runtime. Renderer names follow suit_part, and the
 * text after the first underscore decides which slot, such as head or body, a renderer fills.
 * Start or ShowView records the default renderers in normalSMRs, then applies each saved suit
 * entry through ChangeSuitPart, which loads a prefab, merges its meshes with CombineMesh and
 * rebinds it to this character's bones with AssembleBoneMesh. addSMRs tracks the added parts; when
 * no NewFingerControl is attached, their names are written back to GlobelMember.player.suit after
 * each change.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinMeshSystem : MonoBehaviour {
	/// <summary>
	/// Renderers created by AssembleBoneMesh; a new part removes an earlier one of the same slot
	/// from this list and the scene.
	/// </summary>
	private List<SkinnedMeshRenderer> addSMRs = new List<SkinnedMeshRenderer>();
	/// <summary>
	/// Default head mesh, kept so a return to the normal head can restore it after a suit head has
	/// cleared it.
	/// </summary>
	private Mesh normalHeadMesh;
	private SkinnedMeshRenderer[] normalSMRs;
	private List<string> tempSuit;
	
	// Use this for initialization
	void Start () {
		// The renderers found at start are the default parts; normalSMRs is later used as the
		// template list for new parts. A ShowView before Start has read them already, before its
		// parts were added.
		if(normalSMRs == null){
			normalSMRs =  GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer tsmr in normalSMRs) {
				if(tsmr.name == "normal_head")
				{
					normalHeadMesh = tsmr.sharedMesh;
					break;
				}
			}
		}
		tempSuit = new List<string>();
		// In the MainGame3D level the suit comes from this character's NewFingerControl info;
		// anywhere else it comes from the global player.
		if(Application.loadedLevelName == "MainGame3D"){
			foreach (string ss in GetComponent<NewFingerControl>().info.suit) {
				tempSuit.Add(ss);
			}
		}
		else
		{
			foreach (string ss in GlobelMember.player.suit) {
				tempSuit.Add (ss);
			}
        }
        foreach (string s in tempSuit)
        {
            foreach (string s2  in tempSuit)
            {
            }
			// An entry such as "x_head" becomes suit "x" and part "head".
			ChangeSuitPart(s.Split('_')[0],s.Split('_')[1]);
        }
	}

	/// <summary>
	/// Repeats the Start setup so the outfit can be rebuilt on demand. The defaults are read only
	/// the first time, while no other part has replaced them.
	/// </summary>
	public void ShowView(){
		if(normalSMRs == null){
			normalSMRs =  GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer tsmr in normalSMRs) {
				if(tsmr.name == "normal_head")
				{
					normalHeadMesh = tsmr.sharedMesh;
					break;
				}
			}
		}
		tempSuit = new List<string>();
		if(Application.loadedLevelName == "MainGame3D"){
			foreach (string ss in GetComponent<NewFingerControl>().info.suit) {
				tempSuit.Add(ss);
			}
		}
		else
		{
			foreach (string ss in GlobelMember.player.suit) {
				tempSuit.Add (ss);
			}
		}
		foreach (string s in tempSuit)
		{
			foreach (string s2  in tempSuit)
			{
			}
			ChangeSuitPart(s.Split('_')[0],s.Split('_')[1]);
		}
		
	}
	
	//公共接口
	public void ChangeSuitPart(string suitName,string partName)
	{
		// Lowercasing lets comparisons with renderer names ignore the caller's casing.
		suitName = suitName.ToLower();
		partName = partName.ToLower();
		SkinnedMeshRenderer [] smrs = GetComponentsInChildren<SkinnedMeshRenderer>();

		//换回普通的
		if(suitName == "normal"){
			// Restoring the default head re-enables normal_head, gives it back the saved mesh and
			// destroys every added renderer in the head slot.
			if(partName == "head"){
			    foreach(SkinnedMeshRenderer smr in smrs)
			    {
			        if(smr.name == "normal_head")
			        {
						smr.enabled = true;
						smr.sharedMesh = normalHeadMesh;
					}
					else if(smr.name.Split('_')[1] == partName)
					{
						addSMRs.Remove(smr);
						Destroy(smr.gameObject);
					}
				}
				// Only a character without NewFingerControl writes back, and the global suit list
				// is rebuilt from addSMRs.
				if(GetComponent<NewFingerControl>() == null){
					GlobelMember.player.suit.Clear();
					foreach (SkinnedMeshRenderer smr in addSMRs) {
						GlobelMember.player.suit.Add(smr.name);
					}
				}
				return;
			}
			else if(partName == "body"){
				// Restoring the default body re-enables normal_body, scales the tail bone to 2.5
				// and destroys every added body renderer.
				foreach(SkinnedMeshRenderer smr in smrs)
				{
					
					if(smr.name == "normal_body")
					{
						smr.enabled = true;
						transform.FindChild("Bip005").FindChild("Bip005 Pelvis").FindChild("Bip005 Tail").localScale = new Vector3(2.5f,2.5f,2.5f);
					}
					else if(smr.name.Split('_')[1] == partName)
					{
						addSMRs.Remove(smr);
						Destroy(smr.gameObject);
					}
				}
				if(GetComponent<NewFingerControl>() == null){
					GlobelMember.player.suit.Clear();
					foreach (SkinnedMeshRenderer smr in addSMRs) {
						GlobelMember.player.suit.Add(smr.name);
					}
				}
				return;
			}
		}
		else
		{
			// For any other suit, a renderer already named suit_part means the part is worn, so
			// nothing changes.
			foreach (SkinnedMeshRenderer smr in smrs) {
				if(smr.name == suitName + "_" + partName){
					return;
				}
			}
		}

		
		// Reached for a part not yet worn and for normal parts other than head and body; the
		// prefab is loaded from Resources at Bodhi/Bodhi_suit_part.
		GameObject sourcezhuangBeiModel = Instantiate(Resources.Load("Bodhi/Bodhi_" + suitName + "_" + partName)) as GameObject; 
		// Merging first leaves one renderer, so AssembleBoneMesh, which reads only the first, gets
		// every mesh and material of the prefab.
		CombineMesh(sourcezhuangBeiModel);
		AssembleBoneMesh(sourcezhuangBeiModel.GetComponentInChildren<SkinnedMeshRenderer>());
		// A suit head hides the default head by clearing its mesh; the normal head branch puts
		// normalHeadMesh back.
		if(partName == "head"){
		    foreach(SkinnedMeshRenderer smr in smrs)
		    {
		        if(smr.name == "normal_head")
		        {
					smr.sharedMesh = null;
					break;
		        }
			}
		}
		else if(partName == "body"){
			// A suit body sets the tail bone scale to 1; the normal body branch sets it back to
			// 2.5.
			transform.FindChild("Bip005").FindChild("Bip005 Pelvis").FindChild("Bip005 Tail").localScale = new Vector3(1f,1f,1f);
		}

		// The prefab copy was only a source of mesh, bones and materials, which have already been
		// copied to the new renderer.
		Destroy(sourcezhuangBeiModel);
		if(GetComponent<NewFingerControl>() == null){
			GlobelMember.player.suit.Clear();
			foreach (SkinnedMeshRenderer smr in addSMRs) {
				GlobelMember.player.suit.Add(smr.name);
			}
		}
	}
	
	/// <summary>
	/// Finds the default renderer for the source's slot in normalSMRs, hides it (clearing its mesh
	/// for a head, disabling it otherwise) and clones it under this object as the holder for the
	/// new part, named after the source.
	/// </summary>
	public void AssembleBoneMesh(SkinnedMeshRenderer sourceSMR)
	{
		SkinnedMeshRenderer temptarget = null;
		foreach (SkinnedMeshRenderer tsmr in normalSMRs) {

			if(tsmr.name.Split('_')[1] == sourceSMR.name.Split('_')[1]){
				temptarget = tsmr;
				if(tsmr.name.Split('_')[1] == "head")
				{
					tsmr.sharedMesh = null;
				}
				else
				{
					tsmr.enabled = false;
				}
				break;
			}
		}
		GameObject target = Instantiate(temptarget.gameObject)as GameObject;
		target.name = sourceSMR.name;
		target.transform.parent = transform;
		SkinnedMeshRenderer targetSMR = target.GetComponentInChildren<SkinnedMeshRenderer>();
		targetSMR.enabled = true;

		// The new renderer is listed before the scan so the scan can skip it and remove the first
		// older renderer of the same slot.
		addSMRs.Add(targetSMR);
		foreach (SkinnedMeshRenderer tempSMR in addSMRs) {
			if(tempSMR ==targetSMR)
			{
				continue;
			}
			if(tempSMR.name.Split('_')[1] == targetSMR.name.Split('_')[1])
			{
				// The break right after Remove is needed, since continuing to enumerate a List
				// after changing it throws.
				addSMRs.Remove(tempSMR);
				Destroy(tempSMR.gameObject);
				break;
			}
		}

		// Bones are rebound by name: each source bone maps to this character's first Transform
		// with the same name, so the part deforms with this skeleton.
		List<Transform> tempTransforms = new List<Transform>();
        foreach (Transform smrBone in sourceSMR.bones)
		{
            foreach (Transform gsTransform in GetComponentsInChildren<Transform>())
            {
                 if(gsTransform.name != smrBone.name) continue;
                 tempTransforms.Add(gsTransform);
                 break;
            }
        }
		targetSMR.bones = tempTransforms.ToArray();
		targetSMR.sharedMesh = sourceSMR.sharedMesh;
		targetSMR.materials = sourceSMR.materials;
		
	}
	
	
	
	/// <summary>
	/// Merges all skinned renderers of a prefab into its first one: each mesh becomes its own
	/// submesh without transforms applied, and materials and bones are concatenated in renderer
	/// order. Two renderers with one material each give a mesh with two submeshes and two
	/// materials. The other renderers' objects are destroyed; with one renderer or none it returns
	/// at once.
	/// </summary>
	public void CombineMesh(GameObject target)
	{
		SkinnedMeshRenderer[] smrArray = target.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		if(smrArray.Length <= 1) return;
		
		List<CombineInstance> ciList = new List<CombineInstance>();
		
		List<Transform> tempTransforms = new List<Transform>();
		
		List<Material> materials = new List<Material>();
		
		Transform[] transforms = target.GetComponentsInChildren<Transform>();
		
		for (int i = 0; i < smrArray.Length;i++)
		{
			CombineInstance ci;
			ci = new CombineInstance();
			ci.mesh = smrArray[i].sharedMesh;
			ciList.Add(ci);
			materials.AddRange(smrArray[i].materials);
			
			foreach (Transform smrBone in smrArray[i].bones)
			{
				foreach (Transform myTransform in transforms)
				{
					if(myTransform.name != smrBone.name) continue;
					
					tempTransforms.Add(myTransform);
					break;
				}
			}
		}
		
		for (int i = 0; i < smrArray.Length;i++)
		{
			if(i == 0){
				// The first renderer's own mesh is already in ciList, so replacing it with a fresh
				// Mesh loses nothing.
				smrArray[0].sharedMesh = new Mesh();
				smrArray[0].sharedMesh.CombineMeshes(ciList.ToArray(),false,false);
				smrArray[0].bones = tempTransforms.ToArray();
				smrArray[0].materials = materials.ToArray();
			}
			else
			{
				Destroy(smrArray[i].gameObject);
			}
		}
	}

	/// <summary>
	/// Destroys every renderer that shares a slot with a default but is not that default, empties
	/// addSMRs and the global suit, then reapplies normal head and body to restore the default
	/// look.
	/// </summary>
	public void Restore()
	{
		SkinnedMeshRenderer[] smrs =  GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer normalSMR in normalSMRs) {
		    foreach (SkinnedMeshRenderer smr in smrs) {	
				if(smr.name.Split('_')[1] != normalSMR.name.Split('_')[1])
				    continue;
			    if(smr.name != normalSMR.name)
			    {
				    Destroy(smr.gameObject);
			    }
            }
		}
		addSMRs.Clear();
		GlobelMember.player.suit.Clear();
		ChangeSuitPart("normal","head");
		ChangeSuitPart("normal","body");
	}
	
	public void ApplySuit()
	{
		List<string> tempSuit;
		if(GetComponent<NewFingerControl>() == null){
			tempSuit = new List<string>(GlobelMember.player.suit);
		}
		else{
			// This list is used directly, not copied; ChangeSuitPart writes no suit back when
			// NewFingerControl is present.
			tempSuit = GetComponent<NewFingerControl>().info.suit;
	    }
        // Reapplies each saved part; the global suit is copied first, since ChangeSuitPart clears
        // and refills it.
        foreach (string s in GlobelMember.player.suit)
        {
        }
        foreach (string s in tempSuit)
        {
            ChangeSuitPart(s.Split('_')[0],s.Split('_')[1]);
        }
        for (int i = tempSuit.Count - 1; i >= 0; i--)
        {
        }
	}
}

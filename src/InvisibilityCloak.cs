/*
 * Hides and restores a character's visuals in response to the WearInvisibilityCloak and
 * TakeOffInvisibilityCloak notifications, and applies the cloak at start when
 * UserTempData.isWearInvisibilityCloak is already set. On a Player-tagged object whose
 * NewFingerControl is not AI the component removes itself, so it acts on AI players and on other
 * objects. Wearing turns off renderers and records them in the three lists, and taking off turns
 * the recorded ones back on, then empties the lists. An object named Bodhi also has its line
 * renderers, NPC script and Shadow child toggled, and particle renderers are toggled only under an
 * AI root.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvisibilityCloak : MonoBehaviour {
	
	/// <summary>
	/// Renderers this component turned off, so restoring touches only these and leaves others as
	/// they were.
	/// </summary>
	private List<MeshRenderer> meshRenders = new List<MeshRenderer>();
	
	private List<SkinnedMeshRenderer> sMeshRenders = new List<SkinnedMeshRenderer>();
	
	private List<LineRenderer> lineRenders = new List<LineRenderer>();
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, "WearInvisibilityCloak");
	    NotificationCenter.DefaultCenter.AddObserver(this, "TakeOffInvisibilityCloak");
		if(transform.CompareTag("Player") && !this.gameObject.GetComponent<NewFingerControl>().isAI) {
			Destroy(this);
			return;
		}
		
		if (UserTempData.isWearInvisibilityCloak)
		{
			WearInvisibilityCloak();
		}
	}
	
	void WearInvisibilityCloak()
	{
		// The lists add up until TakeOff restores them, so a second Wear while hidden keeps what
		// the first recorded.
		InvisibleBodhiBody();
		InvisibleBodhiNameAndLine();
		InvisibleBodhiShadow();
		InvisibleTuoWeiEffect();
		
		
	}
	
	void TakeOffInvisibilityCloak()
	{
		VisibleBodhiBody();
		VisibleBodhiNameAndLine();
		VisibleBodhiShadow();
		VisibleTuoWeiEffect();
		// Emptying after the restore lets the next Wear record a fresh set.
		meshRenders.Clear();
		sMeshRenders.Clear();
		lineRenders.Clear();
	}
	
	
	void InvisibleBodhiBody()
	{
		// Only Player-tagged objects have body meshes hidden, and after Start's check these are AI
		// players.
		if(!transform.CompareTag("Player"))
		{
			return;
		}
		MeshRenderer[] tempMeshRenderers =  this.gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer tempMesh in tempMeshRenderers)
		{
			// Renderers that are already off are not recorded, so they stay off after TakeOff.
			if(tempMesh.enabled == true)
			{
		        meshRenders.Add(tempMesh);
		        tempMesh.enabled = false;
			}
		}
		
		SkinnedMeshRenderer[] tempsMesh = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		 foreach(SkinnedMeshRenderer tempMesh in tempsMesh)
		{
			if(tempMesh.enabled == true)
			{
		        sMeshRenders.Add(tempMesh);
		        tempMesh.enabled = false;
			}
		}
	}
	
	void VisibleBodhiBody()
	{
		foreach(MeshRenderer tempMesh in meshRenders)
		{
			tempMesh.enabled = true;
		}
		foreach(SkinnedMeshRenderer tempMesh in sMeshRenders)
		{
			tempMesh.enabled = true;
		}
	}
	
	void InvisibleBodhiNameAndLine()
	{
	    if(transform.name == "Bodhi")
		{
				// These are recorded without checking enabled, so TakeOff turns every one on.
				// GetComponentsInChildren also returns the object's own LineRenderer.
				LineRenderer[] lineRenderers =  this.gameObject.GetComponentsInChildren<LineRenderer>();
				foreach(LineRenderer line in lineRenderers)
				{
		
		               line.enabled = false;
					   lineRenders.Add(line);
				}
				
				//The line of bodhi
				if(this.gameObject.GetComponent<LineRenderer>() != null)
				{
					this.gameObject.GetComponent<LineRenderer>().enabled = false;
				}
				
				//close the npc script
				if(this.gameObject.GetComponent<NPC>() != null)
				{
					this.gameObject.GetComponent<NPC>().enabled =false;
				}

		}
	}
	
	void VisibleBodhiNameAndLine()
	{
		if(transform.name == "Bodhi")
		{
				foreach(LineRenderer line in lineRenders)
				{
		             line.enabled = true;
				}
				
				//The line of bodhi
				if(this.gameObject.GetComponent<LineRenderer>() != null)
				{
					this.gameObject.GetComponent<LineRenderer>().enabled = true;
				}
				
				//open the npc script
				if(this.gameObject.GetComponent<NPC>() != null)
				{
					this.gameObject.GetComponent<NPC>().enabled =true;
				}
		}
	}
	
	void InvisibleBodhiShadow()
	{
		if(transform.name == "Bodhi")
		{
			// FindChild returns null when there is no Shadow child, so a Bodhi object needs one
			// for this line to work.
			transform.FindChild("Shadow").gameObject.SetActive(false);
		}
	}
	
	void VisibleBodhiShadow()
	{
		if(transform.name == "Bodhi")
		{
			transform.FindChild("Shadow").gameObject.SetActive(true);
		}
	}
	
	void InvisibleTuoWeiEffect()
	{
		Transform tuowei = transform.FindChild("tuowei_Final(Clone)");
		
		// The trail child and every child particle system are hidden only when the root's
		// NewFingerControl is AI.
		if(tuowei != null && transform.root.GetComponent<NewFingerControl>().isAI)
		{
			tuowei.particleSystem.renderer.enabled = false;
		}
		ParticleSystem[] particles = this.gameObject.GetComponentsInChildren<ParticleSystem>();
		
		foreach(ParticleSystem particle in particles)
		{
			if(transform.root.GetComponent<NewFingerControl>().isAI)
			{
		              particle.renderer.enabled = false;
			}
		}
	}
	
	void VisibleTuoWeiEffect()
	{
		
		Transform tuowei = transform.FindChild("tuowei_Final(Clone)");
		
		if(tuowei != null && transform.root.GetComponent<NewFingerControl>().isAI)
		{
			tuowei.particleSystem.renderer.enabled = true;
		}
		ParticleSystem[] particles = this.gameObject.GetComponentsInChildren<ParticleSystem>();
		
		foreach(ParticleSystem particle in particles)
		{
			if(transform.root.GetComponent<NewFingerControl>().isAI)
			{
		              particle.renderer.enabled = true;
			}
		}
	}
}

/*
 * Recycles a strip of decorative scenery that follows the player: it fills on start, and whenever
 * the Player-tagged object gets more than 300 units past it in x, the strip jumps 640 units
 * forward, deletes its children and rebuilds them. Every piece is a clone of simple with one of
 * the assigned materials, layered by z and parented to this object so that the next rebuild
 * removes it. AddTree fills three wide slots with a tree and four flowers each, and AddFlowers
 * scatters five smaller bulbs.
 */
using UnityEngine;

public class GrassControl : MonoBehaviour {

	/// <summary>
	/// Transform of the Player-tagged object, found once in Start; Update compares its x with the
	/// strip's every frame.
	/// </summary>
	private Transform bodhiPos;
	/// <summary>
	/// Prefab cloned for every tree and flower; its own rotation is reused for each clone.
	/// </summary>
	public GameObject simple;
	
	public Material kind1;
	public Material kind2;
	public Material kind3;
	
	/// <summary>
	/// flower1 to flower3 appear only with trees, while flower4 and flower5 serve both tree kind 2
	/// and the bulbs of AddFlowers.
	/// </summary>
	public Material flower1;
	public Material flower2;
	public Material flower3;
	public Material flower4;
	public Material flower5;
	
	// Use this for initialization
	void Start () {
		// Needs an active Player-tagged object at start; without one this line throws and the
		// strip never fills.
		bodhiPos = GameObject.FindGameObjectWithTag("Player").transform;
		AddTree();
		AddFlowers();
	}
	
	// Update is called once per frame
	void Update () {
		// Example: strip at x 1000 and player at 1301 give a gap of 301, so the strip moves to
		// 1640 and is rebuilt; it then stays put until the player passes 1940.
		if(bodhiPos.position.x - transform.position.x > 300){
			transform.position = new Vector3(transform.position.x+640,transform.position.y,transform.position.z);
			
			// Destroy only takes effect at the end of the frame, so the child count stays fixed
			// during this loop and every old child is reached; the pieces added below come after
			// the loop has finished.
			for(int i = 0;i < transform.GetChildCount();i++){
				Destroy(transform.GetChild(i).gameObject);
			}
			
			AddTree();
			AddFlowers();
		}
	}
	
	//增加树的xy方向随机性
	private void AddTree(){
		// The three slots sit at x offsets -106, 0 and +106 from the strip's centre.
		for(int i=0;i<3;i++){
			// Integer Random.Range excludes its maximum, so treeKind is 0, 1 or 2, treeScale runs
			// from 0.9 to 1.2 in steps of 0.1, and offSet runs from -37 to 36.
			int treeKind = Random.Range(0,3);
			float treeScale = Random.Range(9, 13) / 10.0f;
			int offSet=Random.Range(-37, 37);
			
			if(treeKind == 0){
				// Example: strip at x 500, i of 2 and offSet of 10 put the tree at x 616, at z 12
				// behind its flowers at z 7 to 11.
				GameObject kind1Tree = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1) + offSet, transform.position.y + 14, 12),simple.transform.rotation);
			 	kind1Tree.transform.localScale = new Vector3(8.414168f * treeScale, 1, 9.532508f * treeScale);
			 	kind1Tree.renderer.material=kind1;
				kind1Tree.transform.parent = transform;
				
				// A tree's four flowers share its offSet and treeScale, so they keep their layout
				// around the tree wherever it lands.
				GameObject flower11 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1) -35 + offSet, transform.position.y + 17, 11),simple.transform.rotation);
				flower11.transform.localScale = new Vector3(1.9f * treeScale, 1, 1.8f * treeScale);
			 	flower11.renderer.material=flower1;
				flower11.transform.parent = transform;
				
				GameObject flower12 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1)-20 + offSet, transform.position.y + 20, 11),simple.transform.rotation);
			 	flower12.transform.localScale = new Vector3(1.3f * treeScale, 1, 1.3f * treeScale);
			 	flower12.renderer.material=flower1;
				flower12.transform.parent = transform;
				
				GameObject flower13 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1)+offSet, transform.position.y + 17, 9),simple.transform.rotation);
			 	flower13.transform.localScale = new Vector3(2.2f * treeScale, 1, 2f * treeScale);
			 	flower13.renderer.material=flower1;
				flower13.transform.parent = transform;
				
				GameObject flower14 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1)+15 + offSet, transform.position.y + 17, 7),simple.transform.rotation);
			 	flower14.transform.localScale = new Vector3(1.4f * treeScale, 1, 1.4f * treeScale);
			 	flower14.renderer.material=flower3;
				flower14.transform.parent = transform;
			}else if(treeKind == 1){
				GameObject kind2Tree = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1) + offSet, transform.position.y + 16, 12), simple.transform.rotation);
			 	kind2Tree.transform.localScale = new Vector3(6.136f * treeScale, 1, 8.372f * treeScale);
			 	kind2Tree.renderer.material=kind2;
				kind2Tree.transform.parent = transform;
				
				GameObject flower21 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1)-45 + offSet, transform.position.y + 17, 11),simple.transform.rotation);
				flower21.transform.localScale = new Vector3(1.9f * treeScale, 1, 1.8f * treeScale);
			 	flower21.renderer.material=flower1;
				flower21.transform.parent = transform;
				
				GameObject flower22 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1)-20 + offSet, transform.position.y + 20, 11),simple.transform.rotation);
			 	flower22.transform.localScale = new Vector3(1.3f * treeScale, 1, 1.2f * treeScale);
			 	flower22.renderer.material=flower1;
				flower22.transform.parent = transform;
				
				GameObject flower23 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1)+15 + offSet, transform.position.y + 17, 7),simple.transform.rotation);
			 	flower23.transform.localScale = new Vector3(1.4f * treeScale, 1, 1.4f * treeScale);
			 	flower23.renderer.material=flower3;
				flower23.transform.parent = transform;
				
				GameObject flower24 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1) + offSet, transform.position.y + 17, 8),simple.transform.rotation);
			 	flower24.transform.localScale = new Vector3(2f * treeScale, 1, 1.6f * treeScale);
			 	flower24.renderer.material=flower2;
				flower24.transform.parent = transform;
			}else if(treeKind == 2){
				GameObject kind3Tree = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1) + offSet, transform.position.y + 13, 12),simple.transform.rotation);
			 	kind3Tree.transform.localScale = new Vector3(8.06f * treeScale, 1, 10.868f * treeScale);
			 	kind3Tree.renderer.material=kind3;
				kind3Tree.transform.parent = transform;
				
				GameObject flower31 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1)-45 + offSet, transform.position.y + 17, 8),simple.transform.rotation);
				flower31.transform.localScale = new Vector3(1.5f * treeScale, 1, 1.2f * treeScale);
			 	flower31.renderer.material=flower2;
				flower31.transform.parent = transform;
				
				GameObject flower32 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1)-20 + offSet, transform.position.y + 20, 8),simple.transform.rotation);
			 	flower32.transform.localScale = new Vector3(1.3f * treeScale, 1, 1.2f * treeScale);
			 	flower32.renderer.material=flower2;
				flower32.transform.parent = transform;
				
				GameObject flower33 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1)+15 + offSet, transform.position.y + 17, 9),simple.transform.rotation);
			 	flower33.transform.localScale = new Vector3(2f * treeScale, 1, 2f * treeScale);
			 	flower33.renderer.material=flower5;
				flower33.transform.parent = transform;
				
				GameObject flower34 = (GameObject)Instantiate(simple,
				new Vector3(transform.position.x + 106 * (i - 1) + offSet, transform.position.y + 17, 9),simple.transform.rotation);
			 	flower34.transform.localScale = new Vector3(2f * treeScale, 1, 1.6f * treeScale);
			 	flower34.renderer.material=flower4;
			 	flower34.transform.parent = transform;
			}
		}
	}
	
	//增加花bulb的随机性
	private void AddFlowers(){
		// Five bulbs sit at x offsets -128, -64, 0, 64 and 128, each shifted by a further -10 to 9
		// units.
		for(int i=0;i<5;i++){
			// kind is 0 or 1, choosing flower4 or flower5, and scale runs from 0.5 to 1.2; for
			// example, i of 0 and a jitter of 5 on a strip at 500 give x 377.
			int kind = Random.Range(0,2);
			float scale = Random.Range(5, 13) / 10.0f;
			if(kind == 0){
				// The local names hide the material fields, which is why the material is read
				// through this.
				GameObject flower4 = (GameObject)Instantiate(simple,new Vector3(transform.position.x+64*(i-2)+ Random.Range(-10, 10),transform.position.y+13,9),simple.transform.rotation);
				flower4.transform.localScale = new Vector3(1.5f*scale,1,1.5f*scale);
			 	flower4.renderer.material=this.flower4;
			 	flower4.transform.parent = transform;
			 }else if(kind == 1){	
				GameObject flower5 = (GameObject)Instantiate(simple,new Vector3(transform.position.x+64*(i-2)+ Random.Range(-10, 10),transform.position.y+13,9),simple.transform.rotation);	 
			 	flower5.transform.localScale = new Vector3(1.5f*scale,1,1.5f*scale);
			 	flower5.renderer.material=this.flower5;
			 	flower5.transform.parent = transform;
			 }
		}
	}
}

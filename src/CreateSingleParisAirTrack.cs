/*
 * Builds a row of air-track pieces the first time the player comes near, and removes the whole row
 * later. Update calls InitFloor once, guarded by hasShow. InitFloor loads the prefabs from
 * Resources and instantiates a left end, count middle pieces and a right end. AddFloorToList
 * parents each piece to this object, so the single Destroy in Update takes them all with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateSingleParisAirTrack : MonoBehaviour {

	private Transform bodhi;

	public int count;
	public GameObject floor;
	public GameObject start_floor;
	public GameObject end_floor;

	private bool hasShow;

	List<GameObject> floors = new List<GameObject>();


	void Start () {
	
		bodhi = GameObject.FindGameObjectWithTag("Player").transform;
	}

	void AddFloorToList(GameObject fl){
		floors.Add(fl);
		fl.transform.parent = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
		// The test also passes once the player is already past this object, because the difference
		// is then negative.
		if(transform.position.x - bodhi.position.x < 2000 && !hasShow){
			InitFloor();
			hasShow = true;
		}else if( bodhi.position.x - transform.position.x > 6000 && hasShow){
			Destroy(gameObject);
		}
	}

	public void InitFloor(){
		
		if(count < 1)
		{
			return ;
		}
		
		float wallX = transform.position.x;
		float wallY = transform.position.y;
		// The prefab fields set in the Inspector are overwritten here, so only the Resources
		// assets are ever placed.
		floor = Resources.Load("BGElement/ParisAirTrack/NSingleParisAirTrack") as GameObject;
		GameObject floor2 = Resources.Load("BGElement/ParisAirTrack/NSingleParisAirTrack2") as GameObject;
		start_floor = Resources.Load("BGElement/ParisAirTrack/ParisAirTrack_L") as GameObject;
		end_floor = Resources.Load("BGElement/ParisAirTrack/ParisAirTrack_R") as GameObject;
		
		if(count == 1){
			GameObject sf = Instantiate(start_floor,new Vector3(wallX,wallY-20,0),start_floor.transform.rotation) as GameObject; 
			AddFloorToList(sf);

			GameObject af = Instantiate(floor,new Vector3(wallX + 90,wallY,60),floor.transform.rotation) as GameObject;
			AddFloorToList(af);

			GameObject ef = Instantiate(end_floor,new Vector3(90 + wallX + count*135 + 40,wallY,0),end_floor.transform.rotation) as GameObject; 
			AddFloorToList(ef);

		}
		else{		
			// i starts at 1, so piece i sits at (i-1)*135. Example with count 3: the start is at
			// wallX, the middle pieces at wallX+90, +225 and +360 (z 60), and the end at
			// wallX+90+405+40 = wallX+535.
			for (int i = 1; i < count + 1; i++) 
			{		
				if(i==1){
					GameObject sf = Instantiate(start_floor,new Vector3(wallX, wallY - 20, 0),start_floor.transform.rotation) as GameObject; 
					AddFloorToList(sf);
				}else if(i==count){
					
					GameObject ef = Instantiate(end_floor,new Vector3(90 + wallX + i*135 + 40,wallY,0),end_floor.transform.rotation) as GameObject; 
					
					AddFloorToList(ef);
				}

				GameObject lf;
				// Each middle piece picks one of the two prefabs with even odds, and both use the
				// first prefab's rotation.
				if(Random.value < 0.5)
				{
					lf = Instantiate(floor,new Vector3(90 + wallX + (i-1)*135,wallY,60),floor.transform.rotation) as GameObject;
				}else{
					lf = Instantiate(floor2,new Vector3(90 + wallX + (i-1)*135,wallY,60),floor.transform.rotation) as GameObject;
				}
				
				AddFloorToList(lf);
			}
		}
	}
}

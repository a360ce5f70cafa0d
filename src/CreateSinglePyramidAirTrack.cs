/*
 * Lazily builds a row of pyramid air-track pieces. Update calls InitFloor once, when the player is
 * less than 2000 units behind on x. Once the row is built, Update destroys it when the player is
 * more than 6000 units past. Every piece is parented to this object, so they are all destroyed
 * together.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateSinglePyramidAirTrack : MonoBehaviour {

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
		floor = Resources.Load("BGElement/PyramidAirTrack/NSinglePyramidAirTrack") as GameObject;
		start_floor = Resources.Load("BGElement/PyramidAirTrack/PyramidAirTrack_L") as GameObject;
		end_floor = Resources.Load("BGElement/PyramidAirTrack/PyramidAirTrack_R") as GameObject;
		
		// A single piece uses fixed offsets: the start at wallX, the piece at wallX+70 and the end
		// at wallX+220.
		if(count == 1){

			GameObject sf = Instantiate(start_floor,new Vector3(wallX,wallY-20,0),start_floor.transform.rotation) as GameObject; 
			AddFloorToList(sf);

			GameObject af = Instantiate(floor,new Vector3(wallX + 70,wallY,60),floor.transform.rotation) as GameObject;
			AddFloorToList(af);

			GameObject ef = Instantiate(end_floor,new Vector3(wallX + 220,wallY ,0), end_floor.transform.rotation) as GameObject; 
			AddFloorToList(ef);
			
		}
		else{		
			// Example with count 3: the pieces are at wallX+70, +175 and +280, and the end is at
			// wallX+70+210+165 = wallX+445, which is 165 past the last piece.
			for (int i = 1; i < count + 1; i++) 
			{		
				if(i==1){
					GameObject sf = Instantiate(start_floor,new Vector3(wallX, wallY - 20, 0), start_floor.transform.rotation) as GameObject; 
					AddFloorToList(sf);
				}else if(i==count){					
					GameObject ef = Instantiate(end_floor,new Vector3(70 + wallX + (i-1)*105 + 165,wallY,0), end_floor.transform.rotation) as GameObject; 					
					AddFloorToList(ef);
				}

				// Middle pieces sit at z 60, while both ends stay at z 0 and the start is 20 units
				// lower.
				GameObject lf = Instantiate(floor,new Vector3(70 + wallX + (i-1)*105,wallY,60),floor.transform.rotation) as GameObject;
				AddFloorToList(lf);
			}
		}
	}
}

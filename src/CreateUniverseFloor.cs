/*
 * Builds a strip of randomly chosen floor pieces between a left and a right end cap when the
 * player comes near, and destroys it once the player is far past. The chosen piece IDs are kept in
 * floorID, so a later build, or one with IDs already stored on the object, lays out the same
 * sequence. prevCount is set in Start or SetPrevCount, which lets the editor notice a changed
 * count and discard the stored IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateUniverseFloor : MonoBehaviour 
{

	public bool rightClose;
	private Transform bodhi;
	public int count;
	
	private GameObject floor;
	private GameObject start_floor;
	private GameObject end_floor;
	
	private bool hasShow;
	/// <summary>
	/// Widths of piece IDs 1 to 5, indexed by ID minus 1, used to place the pieces edge to edge.
	/// </summary>
	int[] floor_width = {315,200,125,200,100};

	public List<int> floorID = new List<int>();
	private int prevCount;
	
	List<GameObject> floors = new List<GameObject>();
	
	void Start () 
	{	
		bodhi = GameObject.FindGameObjectWithTag("Player").transform;
		prevCount = count;
	}
	
	void AddFloorToList(GameObject fl)
	{
		floors.Add(fl);
		fl.transform.parent = transform;
	}

	public void SetPrevCount()
	{
		prevCount = count;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(transform.position.x - bodhi.position.x < 2000 && !hasShow)
		{
			InitFloor();
			hasShow = true;
		}
		else if( bodhi.position.x - transform.position.x > 6000 && hasShow)
		{
			Destroy(gameObject);
		}
	}
	
	public void InitFloor()
	{	
		// Only in the editor: a count that differs from prevCount clears the stored IDs, so a
		// fresh random layout of the new length is made.
		if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			if(prevCount != count)
			{
				prevCount = count;
				floorID.Clear();
			}
		}
		if(count < 1)
		{
			return ;
		}
		
		float wallX = transform.position.x;
		float wallY = transform.position.y;
		float wallZ = transform.position.z;
		
		start_floor = Resources.Load("BGElement/Universe/U_L") as GameObject;
		end_floor = Resources.Load("BGElement/Universe/U_R") as GameObject;

		GameObject sf = Instantiate(start_floor,new Vector3(wallX - 20,wallY + 40,wallZ - 60),start_floor.transform.rotation) as GameObject; 
		AddFloorToList(sf);
		
		float newX = wallX;
		int lastWidth = 0;
		int pieceId;
		if(floorID.Count < 1)
		{
			for (int i = 0; i < count; i++) 
			{
				// Random.Range with int bounds excludes the upper bound, so the IDs run from 1 to
				// 5.
				pieceId = Random.Range(1,6);
				floorID.Add(pieceId);

				// Each centre moves on by half this width plus half the previous width, using
				// integer halves. Example with IDs 1 then 3: the first centre is wallX+157, the
				// second wallX+157+62+157 = wallX+376, and the end cap goes to wallX+376+62+100 =
				// wallX+538.
				newX = newX + floor_width[pieceId-1]/2;
				newX = newX + lastWidth/2;
				lastWidth = floor_width[pieceId-1];
				
				floor = Resources.Load("BGElement/Universe/U_" + pieceId) as GameObject;
				GameObject lf = Instantiate(floor,new Vector3( newX,wallY,wallZ),floor.transform.rotation) as GameObject;
				AddFloorToList(lf);
			}
		
			GameObject ef = Instantiate(end_floor,new Vector3(newX + lastWidth/2 + 100 , wallY + 100 ,wallZ - 60),end_floor.transform.rotation) as GameObject; 
			AddFloorToList(ef);
			// rightClose switches off the end cap's FallTrigger child.
			if(rightClose)
			{
				ef.transform.FindChild("FallTrigger").gameObject.SetActive(false);
			}
		}
		else
		{
			for(int i = 0; i < count; i++)
			{
				// Replays the stored IDs, so floorID must hold at least count entries.
				pieceId = floorID[i];
				
				newX = newX + floor_width[pieceId-1]/2;
				newX = newX + lastWidth/2;
				lastWidth = floor_width[pieceId-1];
				
				floor = Resources.Load("BGElement/Universe/U_" + pieceId) as GameObject;
				GameObject lf = Instantiate(floor,new Vector3( newX,wallY,wallZ),floor.transform.rotation) as GameObject;
				AddFloorToList(lf);
			
			}
			GameObject ef = Instantiate(end_floor,new Vector3(newX + lastWidth/2 + 100 , wallY + 100 , wallZ - 60),end_floor.transform.rotation) as GameObject; 
			AddFloorToList(ef);
			if(rightClose)
			{
				ef.transform.FindChild("FallTrigger").gameObject.SetActive(false);
			}
		}
	}
}

/*
 * Builds one air track from PyramidAirTrack prefabs when the Player-tagged object comes within
 * 2000 units. The object is destroyed, together with its parented pieces, once the player is 6000
 * units past it. hasShow keeps InitFloor to a single run per object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateAirFloor : MonoBehaviour {
	private Transform bodhi;
	public int count;		// 水泥地的数量
	public GameObject floor;	// 生成的地面
	public GameObject start_floor;	// 生成的起点
	public GameObject end_floor;	// 生成的终点
	private bool hasShow=false;//这个平台是否已经显示了
	List<GameObject> floors=new List<GameObject>();
	// Use this for initialization
	void Start () {
		bodhi=GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	/// <summary>
	/// Adds the floor to list. 把生成的平台添加到list里，并指明归属于谁
	/// </summary>
	/// <param name="fl">Fl.</param>
	void AddFloorToList(GameObject fl)
	{
		floors.Add(fl);
		fl.transform.parent=this.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(transform.position.x-bodhi.position.x<2000f && !hasShow)
		{
			InitFloor();
			hasShow=true;
		}
		else if(bodhi.position.x-transform.position.x>6000f && hasShow)
		{
			Destroy(this.gameObject);
		}
	}
	/// <summary>
	/// Inits the floor. 生成一段地面，可能只有一块，也可能是多块
	/// </summary>
	public void InitFloor()
	{
		// With count below 1 nothing is built, but Update still marks the track as shown.
		if(count<1)
		{
			return;
		}
		float tmpX=this.transform.position.x;//增加一个temp。原属性是只读
		float tmpY=this.transform.position.y;
		floor=Resources.Load("BGElement/PyramidAirTrack/PyramidAirTrack") as GameObject;
		start_floor=Resources.Load("BGElement/PyramidAirTrack/PyramidAirTrack_L") as GameObject;
		end_floor=Resources.Load("BGElement/PyramidAirTrack/PyramidAirTrack_R") as GameObject;
		// A lone track puts the start at x, the middle at x+220 and the end at x+800.
		if(count == 1)
		{
			// start_floor
			GameObject fl=Instantiate(start_floor,new Vector3(tmpX,tmpY,0f),start_floor.transform.rotation) as GameObject;
			AddFloorToList(fl);
			
			// floor
			GameObject flo=Instantiate(floor,new Vector3(tmpX+220f,tmpY,0f),floor.transform.rotation) as GameObject;
			AddFloorToList(flo);
			
			// end_floor
			GameObject end=Instantiate(end_floor,new Vector3(tmpX+800f,tmpY,0f),end_floor.transform.rotation) as GameObject;
			AddFloorToList(end);
		}
		else
		{
			// Middles sit at x+220+(i-1)*690 and the end sits 550 past the last one. Count 3 gives
			// middles at x+220, x+910 and x+1600 and the end at x+2150; i==1 also adds the start
			// at x.
			for(int i=1;i<count+1;i++)
			{
				if(i==1)
				{
					GameObject fl=Instantiate(start_floor,new Vector3(tmpX,tmpY,0f),start_floor.transform.rotation) as GameObject;
					AddFloorToList(fl);
				}
				else if(i==count)
				{
					GameObject end=Instantiate(end_floor,new Vector3(220+tmpX+(i-1)*690+550,tmpY,0f),end_floor.transform.rotation) as GameObject;
					AddFloorToList(end);
				}
				GameObject flo=Instantiate(floor,new Vector3(220+tmpX+(i-1)*690,tmpY,0f),floor.transform.rotation) as GameObject;
				AddFloorToList(flo);
			}
		}
	}
}

/*
 * Builds one stretch of ground out of prefabs loaded from Resources once the Player-tagged object
 * comes within 2000 units, and removes it after the player has moved 6000 units past it. Start
 * caches the player transform and picks a tileset number from the first letter of
 * GlobelMember.LoadedLevel. Update calls InitFloor once, guarded by hasShow. Every spawned piece
 * goes through AddFloorToList, which parents it to this object, so destroying this object also
 * removes the pieces.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatFloor : MonoBehaviour {
	public bool rightClose=false;
	private Transform bodhi;
	/// <summary>
	/// Number of middle pieces; for tilesets 1 to 3 the values 0 and 1 take their own layout
	/// branches.
	/// </summary>
	public int count;		// 水泥地的数量
	public GameObject floor;	// 生成的地面
	public GameObject start_floor;	// 生成的起点
	public GameObject end_floor;	// 生成的终点
	/// <summary>
	/// Set after the first InitFloor call, so the segment is built once and can be removed only
	/// after that.
	/// </summary>
	private bool hasShow=false;//这个平台是否已经显示了
	List<GameObject> floors=new List<GameObject>();
	int type=1;//这一段配置哪一套 1.desert 2.easter 3.paris
	// Use this for initialization
	void Start () {
		bodhi=GameObject.FindGameObjectWithTag("Player").transform;
		InitType();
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
		// The difference is also negative when the player is already past this object, so a
		// segment placed behind the player is built on the first frame too.
		if(transform.position.x-bodhi.position.x<2000f && !hasShow)
		{
			InitFloor();
			hasShow=true;
		}
		else if(bodhi.position.x-transform.position.x>6000f && hasShow)
		{
			// In the NewPlayerManual scene the segment is never removed, however far behind the
			// player it falls.
			if(Application.loadedLevelName!="NewPlayerManual")
			{
				Destroy(this.gameObject);
			}
		}
	}
	public void InitType()
	{
		if(GlobelMember.LoadedLevel==null)
		{
			type=1;
		}
		else
		{
			// LoadedLevel must be non-empty here; a letter without a case falls back to tileset 1.
			string mapType=GlobelMember.LoadedLevel.Substring(0,1);//关卡名字的第一个字符
			switch(mapType)
			{
			case "y":
				type=1;
				break;
			case "e":
				type=2;
				break;
			case "p":
				type=3;
				break;
			case "g":
				type =4;
				break;
			case "u":
				type=5;
				break;
			case "c":
				type=6;
				break;
			default:
				type=1;
				break;
			}
		}
	}
	/// <summary>
	/// Inits the floor. 生成一段地面，可能只有一块，也可能是多块
	/// </summary>
	public void InitFloor()
	{
		float tmpX=this.transform.position.x;//增加一个temp。原属性是只读
		float tmpY=this.transform.position.y;
		float tmpZ=this.transform.position.z;
		// Tileset 5 places one piece at this object's own position and ignores count.
		if(type==5)
		{
			floor=Resources.Load("BGElement/Universe/Universe_Default") as GameObject;
			GameObject fl=Instantiate(floor) as GameObject;//生成对象
			fl.transform.position=new Vector3(tmpX,tmpY,tmpZ);
			AddFloorToList(fl);
		}
		else if(type==6)
		{
			GameObject fl=Resources.Load("BGElement/Cave/Cave_Floor_L") as GameObject;//生成对象
			start_floor=Instantiate(fl) as GameObject;
			start_floor.transform.position=new Vector3(tmpX-160f,tmpY-35f,tmpZ);
			AddFloorToList(start_floor);

			floor=Resources.Load("BGElement/Cave/Cave_Floor") as GameObject;
			// Counts down from count-1 to 0. With count 3 the pieces land at x+540, x+270 and x+0,
			// 270 apart, at z 0 rather than this object's z.
			for(int i=count;--i>=0;)
			{
				GameObject flo=Instantiate(floor) as GameObject;
				flo.transform.position=new Vector3(tmpX+i*270,tmpY,0f);
				AddFloorToList(flo);
			}

			GameObject end=Resources.Load("BGElement/Cave/Cave_Floor_R") as GameObject;//生成碰撞对象
			end_floor=Instantiate(end) as GameObject;
			// With count 3 the end sits at x + 2*270 + 200 = x+740, past the last middle piece at
			// x+540.
			end_floor.transform.position=new Vector3(tmpX+(count-1)*270+200f,tmpY,tmpZ);
			AddFloorToList(end_floor);
			// Only this tileset reads rightClose; when it is set, the end piece's child named
			// Cave_Floor_R is switched off.
			if(rightClose)
			{
				end_floor.transform.FindChild("Cave_Floor_R").gameObject.SetActive(false);
			}
		}
		else
		{
			if(type==1)
			{
				floor=Resources.Load("BGElement/Floor/Desert_Floor") as GameObject;
				start_floor=Resources.Load("BGElement/Floor/LR/Desert_Floor_L") as GameObject;
				end_floor=Resources.Load("BGElement/Floor/LR/Desert_Floor_R") as GameObject;
			}
			else if(type==2)
			{
				floor=Resources.Load("BGElement/Floor/Easter_Floor") as GameObject;
				start_floor=Resources.Load("BGElement/Floor/LR/Easter_Floor_L") as GameObject;
				end_floor=Resources.Load("BGElement/Floor/LR/Easter_Floor_R") as GameObject;
			}
			else if(type==3)
			{
				floor=Resources.Load("BGElement/Floor/Paris_Floor") as GameObject;
				start_floor=Resources.Load("BGElement/Floor/LR/Paris_Floor_L") as GameObject;
				end_floor=Resources.Load("BGElement/Floor/LR/Paris_Floor_R") as GameObject;
			}
			// With no middle piece the start and end pieces overlap. The end is nudged left by 6
			// for tileset 1 and by 1.5 for tileset 3.
			if(count == 0)
			{
				GameObject fl=Instantiate(start_floor,new Vector3(tmpX,tmpY,0f),start_floor.transform.rotation) as GameObject;
				AddFloorToList(fl);
				
				GameObject end;
				if(type==1)
				{
					end=Instantiate(end_floor,new Vector3(tmpX-6f,tmpY,0f),end_floor.transform.rotation) as GameObject;
				}
				else if(type==3)
				{
					end=Instantiate(end_floor,new Vector3(tmpX-1.5f,tmpY,0f),end_floor.transform.rotation) as GameObject;
				}
				else
				{
					end=Instantiate(end_floor,new Vector3(tmpX,tmpY,0f),end_floor.transform.rotation) as GameObject;
				}
				AddFloorToList(end);
			}
			else if(count == 1)
			{
				// start_floor
				GameObject fl=Instantiate(start_floor,new Vector3(tmpX,tmpY,0f),start_floor.transform.rotation) as GameObject;
				AddFloorToList(fl);

				// floor
				GameObject flo=Instantiate(floor,new Vector3(tmpX,tmpY,0f),floor.transform.rotation) as GameObject;
				AddFloorToList(flo);

				// end_floor
				GameObject end=Instantiate(end_floor,new Vector3(tmpX+239.8f,tmpY,0f),end_floor.transform.rotation) as GameObject;
				AddFloorToList(end);
			}
			else
			{
				// i runs from 1 to count and every i adds a middle piece; i==1 also adds the start
				// and i==count also adds the end. For tileset 1 with count 3: middles at x+0,
				// x+245.66 and x+491.32, end at 491.32+239.8 = x+731.12. Other tilesets step 240
				// and end at x+719.8.
				for(int i=1;i<count+1;i++)
				{
					if( i==1)
					{
				    	   GameObject fl=Instantiate(start_floor,new Vector3(tmpX+0.2f,tmpY,0f),start_floor.transform.rotation) as GameObject;
						   AddFloorToList(fl);
					}
					else if( i == count)
					{
						GameObject end;
						if(type==1)
						{
							end=Instantiate(end_floor,new Vector3(tmpX+(i-1)*245.66f+239.8f,tmpY,0f),end_floor.transform.rotation) as GameObject;
						}
						else
						{
							end=Instantiate(end_floor,new Vector3(tmpX+(i-1)*240+239.8f,tmpY,0f),end_floor.transform.rotation) as GameObject;
						}
						AddFloorToList(end);
					}

					// floor
					GameObject flo;//生成对象
					if(type==1)
					{
						flo=Instantiate(floor,new Vector3(tmpX+(i-1)*245.66f,tmpY,0f),floor.transform.rotation) as GameObject;
					}
					else
					{
						flo=Instantiate(floor,new Vector3(tmpX+(i-1)*240,tmpY,0f),floor.transform.rotation) as GameObject;
					}
					AddFloorToList(flo);
				}
			}
		}
	}
}

/*
 * Lays out a fixed course of ground tiles when the scene starts. Start fills grounds with 11
 * hard-coded groups, each holding a tile count, a gap and a y height. CreatGroundGroup then walks
 * the groups in list order, and CreatGround instantiates each group's tiles 20 units apart into
 * groundList.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundDetail
{
	public int count; //地面的数量
	public int jumpDis;  //空隙个数
	public int height;   //高度
}


public class CreatGround1 : MonoBehaviour {

	public GroundDetail a;
	//所有地面的起点
	public int startPosition;
	public int groundCount;
	
	public GameObject landM;
	public GameObject landL;
	public GameObject landR;
	public List<GameObject> groundList;
	
	public List<GroundDetail> grounds;
	// Use this for initialization
	void Start () {
		grounds = new List<GroundDetail>();
		
		for (int i = 0; i < 11; i++)
		{
			GroundDetail tempD = new GroundDetail();
			if( i == 0)
			{
				tempD.count = 20;
				tempD.jumpDis = 0;
				tempD.height = -5;
			}
			if( i == 1)
			{
				tempD.count = 10;
				tempD.jumpDis = 2;
				tempD.height = -5;
			}
			if( i == 2)
			{
				tempD.count = 7;
				tempD.jumpDis = 3;
				tempD.height = -5;
			}
			if( i == 3)
			{
				tempD.count = 5;
				tempD.jumpDis = 2;
				tempD.height = 8;
			}
			if( i == 4)
			{
				tempD.count = 10;
				tempD.jumpDis = 4;
				tempD.height = -20;
			}
			
			if( i == 5)
			{
				tempD.count = 6;
				tempD.jumpDis = 4;
				tempD.height = 0;
			}
			if( i == 6)
			{
				tempD.count = 3;
				tempD.jumpDis = 3;
				tempD.height = 5;
			}
			if( i == 7)
			{
				tempD.count = 7;
				tempD.jumpDis = 3;
				tempD.height = -5;
			}
			if( i == 8)
			{
				tempD.count = 10;
				tempD.jumpDis = 3;
				tempD.height = 9;
			}
			if( i == 9)
			{
				tempD.count = 5;
				tempD.jumpDis = 3;
				tempD.height = 0;
			}
			if( i == 10)
			{
				tempD.count = 20;
				tempD.jumpDis = 6;
				tempD.height = 0;
			}
			
			grounds.Add(tempD);
		}
		
		CreatGroundGroup(groundCount);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The first tile uses landL, the last landR and the rest landM; with ncount 1 only landL is
	/// placed. heightOffset is used directly as the y coordinate.
	/// </summary>
	void CreatGround(int startP,int ncount, int heightOffset)
	{
		for(int i=0;i<ncount;i++)
		{
			GameObject temp;//生成对象
			if(i==0)
			{
				 temp = Instantiate(landL,new Vector3(startP+20*i,heightOffset,0f),landL.transform.rotation) as GameObject;
			}
			else if(i==ncount-1)
			{
				 temp = Instantiate(landR,new Vector3(startP+20*i,heightOffset,0f),landR.transform.rotation) as GameObject;
			}
			else
			{
				 temp = Instantiate(landM,new Vector3(startP+20*i,heightOffset,0f),landM.transform.rotation) as GameObject;
			}
			groundList.Add(temp);
		}
	}
	
	void CreatGroundGroup(int groupAmount)
	{
		// tempStart counts in tile units, and the world x is 20 times it. From startPosition 0:
		// group 0 starts at 0 with 20 tiles, group 1 skips 2 and starts at 20*(20+2)=440, and
		// group 2 starts at 20*(32+3)=700.
		int tempStart = startPosition;
		
		int j = 0;
		// The do-while reads grounds[0] before any check, so grounds must already hold at least
		// one entry, which Start ensures.
		do
		{
			int tempNCount = grounds[j].count;
			int tempJCount = grounds[j].jumpDis;
			int tempHeight = grounds[j].height;
			
			
			CreatGround (20*(tempStart+tempJCount), tempNCount, tempHeight);
			tempStart += tempNCount+tempJCount;
			j++;
		} while(j<grounds.Count);
	}
}

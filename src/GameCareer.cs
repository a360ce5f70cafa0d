/*
 * Reads and writes one level's progress straight to PlayerPrefs under keys built from the level
 * name, so instances sharing a name share the same state.
 */
using UnityEngine;

public class GameCareer{
	//scense name_ 
	public string _scenseName;
	bool _isPass;
	int _starCount;
	
	public GameCareer(string scenseName){
		_scenseName = scenseName;
	}
	
	public int isPass{
		get{ 
			return PlayerPrefs.GetInt(_scenseName + "_ispass");
		}
		set{
			PlayerPrefs.SetInt(_scenseName + "_ispass",value);
		}
	}
	
	/// <summary>
	/// Only raises the stored best: setting 2 after 3 keeps 3.
	/// </summary>
	public int starCount{
		get{
			return PlayerPrefs.GetInt(_scenseName + "_count");
		}
		set{
			int sc = starCount;

			if(value>sc){
				PlayerPrefs.SetInt(_scenseName + "_count",value);
			}
		}
	}

	public void setgc(string name,bool isPass,int starCount){
		_scenseName = name;

		if(isPass){
			this.isPass = 1;
		}else{
			this.isPass = 0;
		}

		this.starCount = starCount;
	}
	//重置
	public void reset(string sName,bool isfirstOne){
		_scenseName = sName;
		if (isfirstOne) {
			isPass = 1;
		} else {
			isPass = 0;
		}
		// Written directly because the starCount setter cannot lower a stored value.
		PlayerPrefs.SetInt(_scenseName + "_count",0);
	}
	
}

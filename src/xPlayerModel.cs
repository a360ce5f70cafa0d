/*
 * Holds the signed-in player's id, name, avatar URL, gender and login type as strings.
 */
using UnityEngine;


public class xPlayerModel{
	
	public string name;
	
	public string id;
	
	public string headurl; 
	
	public string gender;	
	
	public string type;
	
}

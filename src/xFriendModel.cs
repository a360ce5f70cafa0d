/*
 * Holds one friend's id, name, avatar URL and gender as strings.
 */
using UnityEngine;

public class xFriendModel{
	
	public string name;
	
	public string id;
	
	public string headurl; 
	
	public string gender;
	
	
}

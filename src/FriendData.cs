/*
 * Plain record of one friend's display name, picture address and sex flag.
 */
using UnityEngine;

public class FriendData {
	public string name;
	public string picUrl;
	public bool isMan;
}

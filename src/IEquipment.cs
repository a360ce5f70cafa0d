/*
 * Keeps an equipment level in PlayerPrefs under preString, which each subclass sets; addLV raises
 * it by one up to maxLV.
 */
using UnityEngine;

public class IEquipment {
	public string preString = string.Empty;
	int maxLV = 5;
	public IEquipment(){
		
	}

	public void addLV(){
		// An unset key reads as 0, so the first call stores 1; a stored value of 5 or more is
		// rewritten as 5.
		if (PlayerPrefs.GetInt(preString) < maxLV) {
			PlayerPrefs.SetInt (preString, PlayerPrefs.GetInt (preString) + 1);
		} else {
			PlayerPrefs.SetInt (preString, maxLV);		
		}
	}
	public int getLV(){
		return PlayerPrefs.GetInt (preString);
	}

}

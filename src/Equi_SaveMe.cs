/*
 * Sets the PlayerPrefs key under which this equipment's level is kept.
 */
using UnityEngine;

public class Equi_SaveMe :IEquipment {
	
	public Equi_SaveMe(){
		preString = "Equi_SaveMe";	
	}
}

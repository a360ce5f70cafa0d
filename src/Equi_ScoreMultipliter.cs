/*
 * Supplies the PlayerPrefs key used by the inherited level methods.
 */
using UnityEngine;

public class Equi_ScoreMultipliter :IEquipment {
	
	public Equi_ScoreMultipliter(){
		preString = "Equi_ScoreMultipliter";	
	}
}

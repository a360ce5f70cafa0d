/*
 * Gives the inherited level methods this equipment's own PlayerPrefs key.
 */
using UnityEngine;

public class Equi_CoinMagnet :IEquipment {
	
	public Equi_CoinMagnet(){
		preString = "Equi_CoinMagnet";	
	}
}

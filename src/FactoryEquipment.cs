/*
 * Maps a TypeEquipment value to a new equipment object; a value with no case returns null, so
 * callers must check.
 */
using UnityEngine;

public class FactoryEquipment {

	public static IEquipment getEqui(TypeEquipment typeEqui){
		IEquipment ie = null;
		switch (typeEqui) {
		case TypeEquipment.CoinMagnet:
			ie = new Equi_CoinMagnet ();
			break;
		case TypeEquipment.SaveMe:
			ie = new Equi_SaveMe ();
			break;
		case TypeEquipment.ScoreMultipliter:
			ie = new Equi_ScoreMultipliter ();
			break;
		}
		return ie;
	}
}

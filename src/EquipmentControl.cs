using UnityEngine;

public class EquipmentControl : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Each Start raises the SaveMe level by one, up to the cap.
		IEquipment ie = FactoryEquipment.getEqui (TypeEquipment.SaveMe);
		ie.addLV();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

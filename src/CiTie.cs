/*
 * When a non-AI Player-tagged collider enters this trigger, it calls Citieon on its BodhiControl.
 * If that object is named Bodhi, it attaches an effect under its Bip005 child. It then destroys
 * this pickup so it fires once.
 */
using UnityEngine;

public class CiTie : MonoBehaviour {
    GameObject citieEffect;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // AI players return before anything changes, so the pickup stays for the human player.
            if ( other.GetComponent<NewFingerControl>().isAI )
            {
                return;
            }
            other.GetComponent<BodhiControl>().Citieon();
            if (other.transform.name == "Bodhi")
            {
                Vector3 vpos = other.transform.position;
                // The effect spawns 60 units above and 5 units right of the player's pivot, then
                // follows Bip005 through reparenting.
                vpos.y += 60.0f;
                vpos.x += 5.0f;
                citieEffect = Instantiate(Resources.Load("Effect/5/forceFieldBase2"), vpos, Quaternion.identity) as GameObject;
                citieEffect.transform.parent = other.transform.FindChild("Bip005").transform;
            }
            Destroy(this.gameObject);
        }
    }
}

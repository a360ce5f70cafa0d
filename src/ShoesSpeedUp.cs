/*
 * Pickup that, when a Player-tagged collider enters it, triggers BodhiRush on that player,
 * attaches a trail effect 50 units above it and destroys itself. In endless mode only the player
 * whose info.id equals belongID can take it; others pass through with no effect.
 */
using UnityEngine;

public class ShoesSpeedUp : MonoBehaviour {

    MainGameControl ls;
    float startY;
    GameObject shoeseEffect;
    public string belongID;

	// Use this for initialization
	void Start () {
	}

    void FindPlayer()
    {
        
    }
	
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless() && other.GetComponent<NewFingerControl>().info.id != belongID)
                return;
            other.GetComponent<BodhiControl>().BodhiRush();
            Vector3 tempv3 = other.transform.position;
            tempv3.y += 50;
            shoeseEffect = Instantiate(Resources.Load("Effect/6/tuowei_Final"), tempv3,Quaternion.identity) as GameObject;
            // Parenting makes the trail follow the player, and the zero local rotation aligns it
            // with the player.
            shoeseEffect.transform.parent = other.transform;
            shoeseEffect.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            Destroy(gameObject);

        }
    }
	// Update is called once per frame
	void Update () {
    }
}

/*
 * Handles an enemy's trigger child, which reads its own tag (crashWin or crashLost) and its
 * parent's tag (littleenemy or middleenemy). Update marks an attack once the Player is within 10
 * units. While no attack is marked, a middle enemy moves left as long as the player is within 30
 * units. On contact with the Player, every object holding a BoxCollider under the parent is
 * destroyed. A protected player, or a crashWin trigger, then spawns effects and posts BeatEnemy,
 * while crashLost posts LostGameLoop.
 */
using UnityEngine;

public class EnemyReact : MonoBehaviour {

	string theTag;
	string parentTag;
	GameObject bodhi;
	int enemylevel;
	int bodhilevel;
	int thePrice;
	bool hasAttack;
	bool hasWalk;
	public GameObject combo;
	public GameObject bang;

	// Use this for initialization
	void Start () {
		theTag=gameObject.tag;
		bodhi=GameObject.FindGameObjectWithTag("Player");
		parentTag=transform.parent.gameObject.tag;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Vector2.Distance drops z, so only x and y count toward the 10-unit radius.
		if(Vector2.Distance(bodhi.transform.position,transform.parent.transform.position)<10&&!hasAttack&&parentTag=="littleenemy")
		{
			hasAttack=true;
		}

		if(Vector2.Distance(bodhi.transform.position,transform.parent.transform.position)<10&&!hasAttack&&parentTag=="middleenemy")
		{
			hasAttack=true;
		}

		//移动
		if(!hasAttack&&Vector2.Distance(bodhi.transform.position,transform.parent.transform.position)<30&&parentTag=="middleenemy")
		{
			hasWalk=true;
			// The step is a fixed 0.04 units per Update call, taken from the parent's x.
			transform.parent.transform.position=new Vector3(transform.parent.transform.position.x-0.04f,transform.parent.transform.position.y,transform.parent.transform.position.z);
		}
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Removing the enemy's colliders first keeps later contacts with it from firing again.
            CancelTrigger();
            if (bodhi.GetComponent<BodhiControl>().isPotected)
            {

                CrashWinAction();
            }
            else
            {
                // A tag other than crashWin or crashLost makes contact do nothing beyond removing
                // the colliders.
                switch (theTag)
                {
                    case "crashWin":
                        CrashWinAction();
                        break;
                    case "crashLost":
                        NotificationCenter.DefaultCenter.PostNotification(this, "LostGameLoop");
                        break;
                }
            }
        }
    }
    void CrashWinAction()
    {
        Vector3 v = transform.parent.transform.position;
        if (parentTag == "littleenemy")
        {
            // Little enemies get both combo and bang, offset 0.4 in x and -2 in z from the parent,
            // with bang also raised 0.5 in y.
            Instantiate(combo, new Vector3(v.x + 0.4f, v.y, v.z - 2f), transform.rotation);
            Instantiate(bang, new Vector3(v.x + 0.4f, v.y + 0.5f, v.z - 2f), transform.rotation);
        }
        if (parentTag == "middleenemy")
        {
            Instantiate(combo, transform.position, transform.rotation);
        }

        NotificationCenter.DefaultCenter.PostNotification(this, "BeatEnemy");
    }
    void CancelTrigger()
    {
        BoxCollider[] boxCols = transform.parent.gameObject.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider bc in boxCols)
        {
            Destroy(bc.gameObject);
        }
    }
}

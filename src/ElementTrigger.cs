/*
 * Spawns level elements lazily as the main camera approaches, and removes them once it has passed.
 * An object placed in the scene replaces itself in Start with an empty trigger object that carries
 * only its name. FixedUpdate on that trigger loads the named prefab from Resources once the
 * camera's x plus range.x reaches it. An active, spawned element is destroyed once the camera is
 * range.y beyond it, except in level "y0n". When MainGameControl reports endless mode, Create also
 * makes faded per-player copies of the hand, slow tool and shoes pickups, each tagged with a
 * player id.
 */
using UnityEngine;

public class ElementTrigger : MonoBehaviour {
    private string element;//物件名
    /// <summary>
    /// x is how far ahead of the camera an element spawns; y is how far behind the camera it is
    /// released. For example, an element at x=5000 spawns when the camera reaches 4200 and is
    /// released when the camera reaches 6200.
    /// </summary>
    private Vector2 range = new Vector2(800f,1200f);//生成范围
	// Use this for initialization
	void Start () {
        // element is null only on objects placed in the scene; objects made by this class get
        // element set right after AddComponent or Instantiate, before their own Start runs, so
        // they skip this block.
        if (element == null)
        {
            GameObject go = new GameObject();
            go.name = "Trigger_"+transform.name;
            go.transform.position = transform.position;
            go.AddComponent<ElementTrigger>();
            // The trigger remembers the prefab by the placed object's name, so that name must be a
            // valid Resources path.
            go.GetComponent<ElementTrigger>().element = transform.name;
            Destroy(gameObject);
			//是否在摄像机兼备内
			if (Camera.mainCamera.transform.position.x + range.x >= transform.position.x) 
			{
				element=transform.name;
            	isActive = true;
				Destroy(this);
			}
			else
			{
				Destroy(gameObject);
			}
        }
	}

    void FixedUpdate()
    {
        // Active objects are spawned elements waiting to be released; inactive ones are triggers
        // waiting to spawn.
        if (isActive)
        {
            if (Camera.mainCamera.transform.position.x >= transform.position.x + range.y)
            {
                Released();
            }
        }
        else
        {
            if (Camera.mainCamera.transform.position.x + range.x >= transform.position.x)
            {
                Create();
            }
        }
    }

	private bool isActive;//判断这个物件是否被创建

	private void Create()
	{
		if(element==null)
		{
			// A trigger without a name releases itself instead of spawning anything.
			Released();
			return;
		}
		// The loaded prefab must carry an ElementTrigger, because the next lines read that
		// component.
		GameObject thepart=Instantiate(Resources.Load(element)) as GameObject;
		thepart.name = element;
		thepart.transform.position=transform.position;
		thepart.GetComponent<ElementTrigger>().element=element;
		// Setting element and isActive on the spawned copy keeps its own Start from replacing it
		// again, and lets its FixedUpdate release it behind the camera.
		thepart.GetComponent<ElementTrigger>().isActive=true;

        //多人时
        if (GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless())
        {
            switch (element)
            {
                case "JointPrivot":
                    // The main spawned hand belongs to the local player; one more copy is made for
                    // each entry in playerList, counting down from the last.
                    thepart.transform.FindChild("Trigger").GetComponent<touchAndWave>().belongID = GlobelMember.player.id;
                    int index = GlobelMember.playerList.Count;
                    while (index-- > 0)
                    {

                        GameObject hand = Instantiate(Resources.Load("JointPrivot"), transform.position, transform.rotation) as GameObject;
                        hand.name = element;
                        hand.transform.FindChild("Trigger").GetComponent<touchAndWave>().belongID = GlobelMember.playerList[index].id;
                        // Copies lose the props hand child and their ElementTrigger, so they are
                        // not released on their own; being parented to the spawned hand, they are
                        // destroyed along with it.
                        Destroy(hand.transform.FindChild("Props hand").gameObject);
                        Destroy(hand.GetComponent<ElementTrigger>());
                        foreach (MeshRenderer r in hand.GetComponentsInChildren<MeshRenderer>())
                        {
                            // Copies tied to playerList ids are drawn at alpha 0.2; whether that
                            // shows depends on the material's shader.
                            r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, 0.2f);
                        }
                        foreach (SkinnedMeshRenderer r in hand.GetComponentsInChildren<SkinnedMeshRenderer>())
                        {
                            r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, 0.2f);
                        }
                        hand.transform.parent = thepart.transform;
                    }
                    break;
                case "SlowTool":
                    thepart.GetComponent<SlowAction>().belongID = GlobelMember.player.id;
                    int slowToolIndex = GlobelMember.playerList.Count;
                    while (slowToolIndex-- > 0)
                    {
                        GameObject slowtool = Instantiate(Resources.Load("SlowTool"), transform.position, transform.rotation) as GameObject;
                        slowtool.name = element;
                        slowtool.GetComponent<SlowAction>().belongID = GlobelMember.playerList[slowToolIndex].id;
                        // The copy keeps its ElementTrigger, marked active, so it is released
                        // behind the camera like the original.
                        slowtool.GetComponent<ElementTrigger>().element = element;
                        slowtool.GetComponent<ElementTrigger>().isActive = true;
                        foreach (MeshRenderer r in slowtool.GetComponentsInChildren<MeshRenderer>())
                        {
                            r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, 0.2f);
                        }
                    }
                    break;
                case "shoes":
                    thepart.GetComponent<ShoesSpeedUp>().belongID = GlobelMember.player.id;
                    int shoesIndex = GlobelMember.playerList.Count;
                    while (shoesIndex-- > 0)
                    {
                        GameObject shoes = Instantiate(Resources.Load("shoes"), transform.position, transform.rotation) as GameObject;
                        shoes.name = element;
                        shoes.GetComponent<ShoesSpeedUp>().belongID = GlobelMember.playerList[shoesIndex].id;
                        // The copy keeps its ElementTrigger, marked active, so it is released
                        // behind the camera like the original.
                        shoes.GetComponent<ElementTrigger>().element = element;
                        shoes.GetComponent<ElementTrigger>().isActive = true;
                        foreach (MeshRenderer r in shoes.GetComponentsInChildren<MeshRenderer>())
                        {
                            r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, 0.2f);
                        }
                    }
                    break;
            }
        }

		// Only the trigger object is destroyed here; the spawned element now carries its own
		// trigger state.
		Destroy(gameObject);
	}


	private void Released()
	{
		// In level "y0n" nothing is released, so spawned elements and triggers stay for the whole
		// level.
		if(GlobelMember.LoadedLevel=="y0n")
		{
			return;
		}
		Destroy(gameObject);
	}
}

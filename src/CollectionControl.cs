/*
 * Runs the collectible card shown in endless mode. Each time Collection.sumMapPart enters a new
 * block of 14, a target part 3 to 12 into the block is picked. On reaching it, ShowCollectionItem
 * rolls a 20% chance to show an unused item at a random point ahead of the view. Clicking it saves
 * a count in PlayerPrefs and Collection, then shrinks and hides the panel. Keys X and C force or
 * close the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CollectionControl : MonoBehaviour {
    public float backDistance;

    public int maxItems = 50;
    public float minMoveValue;
    public float maxMoveValue;

    public float randomSpeed = 50.0f;
    public bool isAdjust = true;

    public bool isGoUp = true;
    public bool isClearCollectionData = false;
    float smallSpeed = 0.2f;

    bool isToSmall = false;
    Vector3 velocity;

    int currentCount = 0;


    /// <summary>
    /// Produces 45 IDs, A_1 to A_9 through S_1 to S_9. Shown IDs are removed so none repeats until
    /// the pool is rebuilt.
    /// </summary>
    string ctypes = "ACDMS";
    List<string> ItemsID = new List<string> ();
    string randItemID; 

    /// <summary>
    /// 0 means nothing pending, 1 means a new section's roll is still due, and 2 means an item is
    /// shown and can be collected.
    /// </summary>
    int showCollectionSignal = 0;

	Transform player;

    bool isDebug = false;

    float sourceZAxis;

    Vector3 sourcePosition = Vector3.zero;
    Vector3 targetPosition = Vector3.zero;

    void ResetItemsIDData()
    {
        ItemsID.Clear();
        for (int i = 0; i < ctypes.Length; i++)
        {
            int j = 0;
            while (++j <= 9)
            {
                ItemsID.Add(ctypes[i] + "_" + j);
            }
        }
    }

	// Use this for initialization
	void Start () {
        gameObject.SetActive(false);
        if (isClearCollectionData)
        {
            PlayerPrefs.DeleteAll();
        }

        ResetItemsIDData();

        GameObject[] palyers = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject pl in palyers)
        {
            if (!pl.GetComponent<NewFingerControl>().isAI)
            {
                player = pl.transform;
                break;
            }
        }

        // The item's z and the screen-to-world depth both derive from this z.
        sourceZAxis = player.position.z;

        // Destroy takes effect after this frame, so the line below still runs.
        if (!GameObject.Find("MainGameControl").GetComponent<MainGameControl>().IsEndless())
        {
            Destroy(gameObject);
        }
        transform.FindChild("CollectionEffect").gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

        // After four saved items nothing below runs, including the shrink and bobbing motion.
        if (currentCount > 3)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            isDebug = true;
            ShowCollectionItem();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            isDebug = false;
            CloseCollectionPanel();
        }

        if (isDebug)
        {
            if (Collection.section != Collection.sumMapPart)
            {
                Collection.section = Collection.sumMapPart;
                ShowCollectionItem();
            }
        }
        else
        {
            //体验部分
            if (Collection.section != Collection.sumMapPart / 14)
            {
                showCollectionSignal = 1;
                // Uses integer division: sumMapPart 30 gives section 2. A randMapID of 5 then
                // makes part 33 the roll point.
                Collection.section = Collection.sumMapPart / 14;
                Collection.randMapID = UnityEngine.Random.Range(3, 13);
            }
            else if (Collection.randMapID + Collection.section * 14 == Collection.sumMapPart && showCollectionSignal == 1)
            {
                // Only a 20% roll in ShowCollectionItem sets the signal to 2. A miss sets it to 0,
                // so each section rolls once.
                ShowCollectionItem();
            }
        }

        if (isToSmall)
        {
            // Shrinks x and y toward 0 over about 0.2 s while rising 700 units per second if
            // isGoUp.
            transform.localScale = Vector3.SmoothDamp(transform.localScale, new Vector3(0, 0, 1), ref velocity, smallSpeed);
            if (isGoUp) {
                transform.Translate(Vector3.up * Time.deltaTime * 700);
            }
        }

        CollectionPanelRanomdMove();

        // Rebuilds the pool whenever sumMapPart is a multiple of 91 (13 sections of 14), and again
        // each frame the value stays there.
        if (Collection.sumMapPart % 91 == 0)
        {
            ResetItemsIDData();
        }
	}

    public void DoCollection()
    {
        // Disabling the collider on any click stops a second click from saving again;
        // ShowCollectionItem turns it back on.
        collider.enabled = false;

        if (showCollectionSignal == 2)
        {
			// An ID such as M_4 splits into type M and number 4.
			SaveCollectionItems(randItemID.Split('_')[0],int.Parse(randItemID.Split('_')[1]));
            CloseCollectionPanel();
        }
    }

    void SaveCollectionItems(string itemType, int itemID)
    {
        if (showCollectionSignal != 2) {
            return;
        }

        // Uses keys of the form C_type_id, for example C_A_3; the count starts at 1 and grows by
        // one per collection.
        if (PlayerPrefs.HasKey("C_" + itemType + "_" + itemID))
        {
            int count = PlayerPrefs.GetInt("C_" + itemType + "_" + itemID);
            PlayerPrefs.SetInt("C_" + itemType + "_" + itemID, count + 1);
        }
        else
        {
            PlayerPrefs.SetInt("C_" + itemType + "_" + itemID, 1);
        }
        PlayerPrefs.Save();

        Collection.SaveToList(itemType, itemID);

        currentCount++;
        PlayerScore.AddCollection(1);
    }

    void CloseCollectionPanel() {
        showCollectionSignal = 0;
        isToSmall = true;
        // After 1 s, RecoverCollectionPanel hides the renderer and effect and restores scale 75,
        // 75, 1 for the next show.
        Invoke("RecoverCollectionPanel", 1.0f);
    }

    void RecoverCollectionPanel () {
        isToSmall = false;
        this.renderer.enabled = false;
        transform.FindChild("CollectionEffect").gameObject.SetActive(false);
        transform.localScale = new Vector3(75.0f, 75.0f, 1.0f);
    }

    void ShowCollectionItem() {
        collider.enabled = true;
        // Debug mode skips the roll. A miss sets the signal to 0, so the section cannot roll
        // again.
        if (UnityEngine.Random.Range(0, 100) < 20 || isDebug)
        {
            showCollectionSignal = 2;

            if (ItemsID.Count == 0)
            {
                ResetItemsIDData();
            }

            int randomValue = UnityEngine.Random.Range(0, ItemsID.Count);
            randItemID = ItemsID[randomValue];
            ItemsID.RemoveAt(randomValue);
        } else {
            showCollectionSignal = 0;
            return ;
        }
        
		// The texture path is CollectionItems/type/ID, for example CollectionItems/D/D_7.
		Texture texture = Resources.Load("CollectionItems/" + randItemID.Split('_')[0] + "/" + randItemID) as Texture;

        this.transform.position = GetShowPosition(this.transform.localScale.x, this.transform.localScale.y);
        this.renderer.material.mainTexture = texture;
        transform.FindChild("CollectionEffect").gameObject.SetActive(true);
        Vector3 vTemp = transform.position;
        vTemp.z += 0.2f;
        transform.FindChild("CollectionEffect").transform.position = vTemp;
        this.renderer.enabled = true;
    }

    Vector3 GetShowPosition (float xScale, float yScale){
        // Takes the screen corners in world space at the player's z depth.
        Vector3 pMin = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, sourceZAxis - Camera.main.transform.position.z));
        Vector3 pMax = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, sourceZAxis - Camera.main.transform.position.z));

        // 屏幕比例为 9 ：16 , 但有些机型可能比例不一样， 需要调整。
        float xAxis = pMax.x - pMin.x;
        // Shifting both bounds by the visible width places the item one screen right of the
        // current view.
        pMin.x += xAxis;
        pMax.x += xAxis;

        // The bottom is raised 300 units and the top lowered by the item's y scale.
        pMin.y += 300;

        pMax.y -= yScale;
        
        Vector3 p = new Vector3(UnityEngine.Random.Range(pMin.x, pMax.x), UnityEngine.Random.Range(pMin.y, pMax.y), sourceZAxis + backDistance);
        sourcePosition = p;
        // The item then bobs between its spawn point and a point minMoveValue to maxMoveValue
        // above it.
        targetPosition = new Vector3(sourcePosition.x, sourcePosition.y + UnityEngine.Random.Range(minMoveValue, maxMoveValue), sourcePosition.z);
        return p;
    }

    void CollectionPanelRanomdMove () {
        // Exact equality holds because MoveTowards lands on the target once within one step. The
        // endpoints then swap, reversing the motion.
        if (transform.position != targetPosition) {
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, randomSpeed * Time.deltaTime);
        }else {
            Vector3 temp = targetPosition;
            targetPosition = sourcePosition;
            sourcePosition = temp;
        }
    }

    void OnMouseDown()
    {
        DoCollection();
    }
}

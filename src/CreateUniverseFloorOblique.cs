/*
 * Builds a strip of oblique floor pieces from Resources once the player is less than 2000 units to
 * the left of this object. The strip is removed when the player is more than 6000 units past it.
 * It is made of a left cap, count pieces placed edge to edge by their widths, and a right cap.
 * Every piece is parented here, so destroying this object removes them all. Piece ids are replayed
 * from floorID when it has entries; otherwise they are drawn at random and recorded into floorID
 * so the same layout can be rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateUniverseFloorOblique : MonoBehaviour
{
    public bool rightClose; //右侧墙面用一个封闭状态
    public List<int> floorID = new List<int>();
    private List<GameObject> floors = new List<GameObject>();
    /// <summary>
    /// Widths of pieces U_1 to U_5, indexed by id - 1; spacing uses integer halves of these.
    /// </summary>
    private int[] floor_width = new int[5] { 315, 200, 125, 200, 100 };
    private Transform bodhi;
    public int count;
    private GameObject floor;
    private GameObject start_floor;
    private GameObject end_floor;
    private bool hasShow;
    /// <summary>
    /// Last count seen. In the editor, a change to count makes InitFloor drop the recorded ids and
    /// roll a new layout.
    /// </summary>
    private int prevCount;
    
    void Start()
    {
        bodhi = GameObject.FindGameObjectWithTag("Player").transform;
        prevCount = count;
    }

    private void AddFloorToList(GameObject fl)
    {
        floors.Add(fl);
        fl.transform.parent = transform;
    }
    /*当编辑器的次数改变了，强行只刷新一次游戏里的地形*/
    public void SetPrevCount()
    {
        prevCount = count;
    }
    void Update()
    {
        // hasShow lets the build happen only once and gates the destroy check until after it.
        if (transform.position.x - bodhi.position.x < 2000 && !hasShow)
        {
            InitFloor();
            hasShow = true;
        }
        else if (bodhi.position.x - transform.position.x > 6000 && hasShow)
        {
            Destroy(gameObject);
            return;
        }
    }
    /*此版本地形是随机组合，不可设定。如果地形玩色了用此来生成。生成的地形列表
     floorID可以被复制下来，用来固定生成相同类型地形*/
    public void InitFloor()
    {
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Editor only: a changed count clears floorID so the replay branch never reads a
            // layout made for the old length.
            if (prevCount != count)
            {
                prevCount = count;
                floorID.Clear();
            } 
        }
        if (count < 1)
            return;
        float x = transform.position.x;
        float y = transform.position.y;
        float z = transform.position.z;
        start_floor = Resources.Load("BGElement/Universe/U_L") as GameObject;
        end_floor = Resources.Load("BGElement/Universe/U_R") as GameObject;
        GameObject startCap = Instantiate(start_floor, new Vector3(x - 20, y + 40, z - 60), start_floor.transform.rotation) as GameObject;
        AddFloorToList(startCap);
        float newX = x;
        int lastWidth = 0;
        int rand_id;
        if (floorID.Count < 1)
        {
            for (int i = 0; i < count; i++)
            {
                // The integer Range excludes its upper bound, so ids run 1 to 5, matching the five
                // widths.
                rand_id = UnityEngine.Random.Range(1, 6);
                floorID.Add(rand_id);
                // Each centre sits half its own width plus half the previous width past the last
                // centre. Ids 1 then 3 give x + 157 (315 / 2 in integers), then x + 157 + 62 + 157
                // = x + 376.
                newX += floor_width[rand_id - 1] / 2;
                newX += lastWidth / 2;
                lastWidth = floor_width[rand_id - 1];
                floor = Resources.Load("BGElement/Universe/Oblique/U_" + rand_id) as GameObject;
                GameObject piece = Instantiate(floor, new Vector3(newX, y, z), floor.transform.rotation) as GameObject;
                AddFloorToList(piece);
            }
            // The right cap goes half the last width plus 100 past the last centre, and 100
            // higher. For the example above that is x + 376 + 62 + 100 = x + 538.
            GameObject endCap = Instantiate(end_floor, new Vector3(newX + lastWidth / 2 + 100, y + 100, z - 60), end_floor.transform.rotation) as GameObject;
            AddFloorToList(endCap);
            if (rightClose)
            {
                // With rightClose set, the cap's FallTrigger child is deactivated.
                endCap.transform.FindChild("FallTrigger").gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                // Replays stored ids, so floorID must hold at least count entries here.
                rand_id = floorID[i];
                newX += floor_width[rand_id - 1] / 2;
                newX += lastWidth / 2;
                lastWidth = floor_width[rand_id - 1];
                floor = Resources.Load("BGElement/Universe/Oblique/U_" + rand_id) as GameObject;
                GameObject piece = Instantiate(floor, new Vector3(newX, y, z), floor.transform.rotation) as GameObject;
                AddFloorToList(piece);
            }
            GameObject endCap = Instantiate(end_floor, new Vector3(newX + lastWidth / 2 + 100, y + 100, z - 60), end_floor.transform.rotation) as GameObject;
            AddFloorToList(endCap);
            if (rightClose)
            {
                endCap.transform.FindChild("FallTrigger").gameObject.SetActive(false);
            }
        }
    }
}

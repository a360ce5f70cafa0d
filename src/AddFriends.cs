using UnityEngine;

/// <summary>
/// Places one friend runner per player entry, 80 units apart behind the player, and gives it that
/// friend's recorded run.
/// </summary>
public class AddFriends : MonoBehaviour
{

    public GameObject target;
    void Start()
    {
        float bodhiPosition = GameObject.FindGameObjectWithTag("Player").transform.position.x;
        int count = 0;
        foreach (UserInfo info in GlobelMember.playerList)
        {
            count++;
            // Friends are placed at 80, 160 and so on behind; y and z are fixed.
            GameObject friend = (GameObject)GameObject.Instantiate(target, new Vector3(bodhiPosition - 80 * count, 19.77921f, 41.57069f), target.transform.rotation);
            // Named as the runners are: only an object named "Bodhi" replays its record.
            friend.name = "Bodhi";
            friend.GetComponent<NewFingerControl>().info = info;
            friend.GetComponent<NewFingerControl>().LoadRecord();
        }
    }

    void Update()
    {

    }
}

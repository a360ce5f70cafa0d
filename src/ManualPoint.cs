/*
 * Fires a tutorial point once the object named Bodhi is both right of and above it, and hands the
 * point's settings to NewPlayerManualControl. A normal point posts TimePause, applies its settings
 * and stays spent until a ReActiveManualPoint notification re-arms it. A triggerDestroy point
 * applies its settings and removes itself without pausing.
 */
using UnityEngine;

public class ManualPoint : MonoBehaviour
{
    public int pointID;  //点触发时显示的文字唯一ID,如果不需要文字显示，设置为-1
    public bool isTriggered; //显示过了？
    public bool isRelivePoint;//这个点设为复活点
    //-----------------------特殊操作---------------------------
    public bool isLimitedRunPoint;  //进入了受限状态（亚瑟的小屋步行，大象哥跟随等）
    public bool isOpenJumpTwoUp;  //固定时间内可以二次起跳？
    public float canJumpTwoUpTime;   //可以二段跳的限制时间
    public bool triggerDestroy;
    private Transform bodhi;
    void Start()
    {
        bodhi = GameObject.Find("Bodhi").transform;
        NotificationCenter.DefaultCenter.AddObserver(this, "ReActiveManualPoint"); 
    }
    void Update()
    {
        if (!isTriggered)
        {
            if (bodhi.position.x > transform.position.x)
            {
                if (bodhi.position.y > transform.position.y)
                {
                    /*如果只需要触发，那么触发点不会被暂停，而且可以被复用，也不显示文字说明，
                    只用到锁的是操作限制和二段跳限制*/
                    if (triggerDestroy)
                    {
                        GameObject.Find("NewPlayerManualControl").GetComponent<NewPlayerManualControl>().ManualPointControl(this);
                        Destroy(gameObject);
                    }
                    else
                    {
                        // The pause is posted before the settings are applied, so the controller
                        // is already in PAUSE when the guide text appears.
                        NotificationCenter.DefaultCenter.PostNotification(this, "TimePause");
                        GameObject.Find("NewPlayerManualControl").GetComponent<NewPlayerManualControl>().ManualPointControl(this);
                        isTriggered = true;
                    }
                }
            }
        }
    }

    private void ReActiveManualPoint()
    {
        // Only points at or ahead of the player are re-armed after a relive, so points already
        // passed stay spent.
        if (transform.position.x >= bodhi.position.x)
        {
            isTriggered = false;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, 10);
        Gizmos.color = Color.red;
        Gizmos.DrawIcon(transform.position - new Vector3(0, 50, 0), "Point: " + pointID);
    }
}

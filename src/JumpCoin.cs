/*
 * Makes a coin bob once the object tagged Player comes within 800 units. From then on the coin
 * keeps moving between its start position and 200 units above it, eased by the curve ac.
 */
using UnityEngine;

// 2d 上下跳金币
public class JumpCoin : MonoBehaviour
{
    public AnimationCurve ac;

    private float startPos;
    private float startTime;

    private Vector3 st;

    private bool canJump;

    private Transform bodhi;

    void Start()
    {
        st = transform.position;
      
    }

    void FixedUpdate()
    {
        bodhi = GameObject.FindGameObjectWithTag("Player").transform;
        float dis = Vector3.Distance(bodhi.position, transform.position);
        if (dis < 800f && !canJump)
        {
            startTime = Time.time;
            canJump = true;
        }

        if (canJump)
        {
            // The elapsed time is doubled before Mathf.PingPong, so the curve input runs from 0 to
            // 1 and back once per second.
            transform.position = Vector3.Lerp(st, new Vector3(st.x, st.y + 200, st.z), ac.Evaluate(Mathf.PingPong((startTime - Time.time) * 2, 1)));
        }
    }
}

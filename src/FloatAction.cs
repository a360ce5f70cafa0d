/*
 * Moves the object back and forth along a normalized direction in local space, reversing once the
 * accumulated travel reaches distance. For example, velocity 2 and distance 1 reverse about every
 * half second.
 */
using UnityEngine;

//浮动类
public class FloatAction : MonoBehaviour {
    public Vector3 direction = Vector3.up;
	public float velocity;//浮动速度
	public float distance;//最大浮动距离
	float tick;
    float moveYTick;

    void Start()
    {
        direction.Normalize();
    }
	// Update is called once per frame
	void FixedUpdate () {
        Vector3 step;
        moveYTick = transform.localPosition.y;
        step = direction * velocity * Time.deltaTime;
        transform.localPosition += (step);
        // tick sums step lengths, so reversal comes after at least distance of travel and can
        // overshoot by up to one step.
        tick += Mathf.Abs(Vector3.Distance(step, Vector3.zero));
        if (tick >= distance)
        {
            tick = 0;
            direction = -direction;
        }
        moveYTick = transform.localPosition.y - moveYTick;

	}


    /// <summary>
    /// 当碰撞体离开时
    /// </summary>
    /// <param name="c"></param>
    void OnCollisionExit(Collision c)
    {
    }

}

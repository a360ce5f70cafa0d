/*
 * Each frame either spins the object about its own up axis or moves it up and down, as chosen by
 * isRotate.
 */
using UnityEngine;

public class StoneRotate : MonoBehaviour
{
    public bool isRotate;
    public float speed = 5.0f;
    public float borderRange = 150.0f;
    public float upDownRange = 2.0f;
    void Start()
    {

    }
    /*如果是旋转石头，月亮和星星，则转动。如果是行星或是水晶则上下浮动*/
    void Update()
    {
        if (isRotate)
        {
            Rotate();
        }
        else
        {
            UpDownMove();
        }
    }

    void Rotate()
    {
        transform.Rotate(Vector3.up * speed * Time.deltaTime, Space.Self);
    }
    void UpDownMove()
    {
        // Moves at a steady borderRange units per second, upward while the sine is positive. With
        // upDownRange 2, the direction flips about every 1.57 s.
        transform.Translate(Vector3.up * (Mathf.Sin(Time.time * upDownRange) > 0 ? borderRange : -borderRange) * Time.deltaTime, Space.World);
    }
}

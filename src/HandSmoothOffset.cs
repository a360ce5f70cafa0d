using UnityEngine;

public class HandSmoothOffset : MonoBehaviour
{
    public Vector3 sourceLocalPos;
    public float timeCounting;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timeCounting += Time.fixedDeltaTime * 10;
        // Bobs 5 units either side of the stored y, advancing by the fixed step regardless of
        // frame time.
        transform.localPosition = new Vector3(transform.localPosition.x, sourceLocalPos.y + Mathf.Sin(timeCounting) * 5, transform.localPosition.z);

    }
}

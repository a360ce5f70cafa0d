using UnityEngine;

/// <summary>
/// Spins the object around z at moveSpeed degrees per second; a positive speed turns clockwise.
/// </summary>
public class UIBG : MonoBehaviour
{
    public float moveSpeed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, this.transform.localEulerAngles.y, this.transform.localEulerAngles.z - moveSpeed * Time.deltaTime);
    }
}

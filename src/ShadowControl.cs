/*
 * Keeps a shadow under bodhiShadowCube in each LateUpdate, copying its x and z but not its y, and
 * shrinking the shadow as the cube rises above its starting height.
 */
using UnityEngine;

public class ShadowControl : MonoBehaviour
{
    public Transform bodhiShadowCube;

    private Vector3 sourceScale;

    private float sourceShadowCubeY;

    // Use this for initialization
    void Start () {
        sourceScale = transform.localScale;
        sourceShadowCubeY = bodhiShadowCube.position.y;
    }

    // Update is called once per frame
    void LateUpdate () {
        transform.position = new Vector3 ( bodhiShadowCube.position.x, transform.position.y, bodhiShadowCube.position.z );

        // All three axes use sourceScale.x minus the rise times deltaTime, cut to thousandths; for
        // example, scale 1, rise 10 and deltaTime 0.02 give 0.8, and the scale then moves toward
        // that by at most deltaTime per frame.
        Vector3 targetScale = new Vector3 (
                        ( int ) ( ( sourceScale.x - ( bodhiShadowCube.position.y - sourceShadowCubeY ) * Time.deltaTime ) * 1000f ) * 0.001f,
                        ( int ) ( ( sourceScale.x - ( bodhiShadowCube.position.y - sourceShadowCubeY ) * Time.deltaTime ) * 1000f ) * 0.001f,
                        ( int ) ( ( sourceScale.x - ( bodhiShadowCube.position.y - sourceShadowCubeY ) * Time.deltaTime ) * 1000f ) * 0.001f );
        if ( transform.localScale != targetScale ) {
            transform.localScale = Vector3.MoveTowards ( transform.localScale, targetScale, Time.deltaTime );
        }
    }
}

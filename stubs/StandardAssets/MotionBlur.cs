// Stands in for Unity Standard Assets' MotionBlur image effect on a camera. The scripts only switch it
// on and off (enabled); nothing is drawn, so it has no members of its own.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}

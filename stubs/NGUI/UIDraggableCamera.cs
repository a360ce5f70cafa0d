// Stands in for NGUI's UIDraggableCamera: a camera moved by dragging. The scripts only hand it to a
// UIDragCamera, so it has no members of its own.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
}

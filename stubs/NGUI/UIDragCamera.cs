// Stands in for NGUI's UIDragCamera: passes drags on its object to a UIDraggableCamera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

// Stands in for NGUI's UIDraggablePanel: a panel whose content scrolls by dragging.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// Moves the content by relative (local units) and the panel's clip rectangle the other way, so the
	/// visible window stays where it was while the content scrolls under it.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			panel.clipRange = cr;
		}
	}
}

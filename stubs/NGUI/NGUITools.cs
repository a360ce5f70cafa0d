// Stands in for NGUI's NGUITools: the helpers the scripts call to add, show and remove UI objects.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// A live copy of prefab under parent, with its local position and rotation reset, its local scale one
	/// and the parent's layer.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// As AddChild(parent, prefab). The third number (a draw-order setting at its one caller) changes
	/// nothing here, since nothing is drawn.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab, int depth)
	{
		return AddChild(parent, prefab);
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>
	/// Destroys obj at the end of the frame; a GameObject leaves its parent at once, so a grid laid out
	/// before then no longer counts it. Null is ignored.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}
}

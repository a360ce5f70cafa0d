// Stands in for NGUI's UITable: lays its active children out in rows of `columns` (0: one row), when
// Reposition is called or on the Update after repositionNow is set. Nothing is measured here, so each
// child counts as having no size and the cells are `padding` apart.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool repositionNow = false;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform child in transform)
			if (child != null && child.gameObject.activeSelf) list.Add(child);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		for (int i = 0; i < list.Count; i++)
		{
			int column = columns > 0 ? i % columns : i;
			int row = columns > 0 ? i / columns : 0;
			Transform t = list[i];
			t.localPosition = new Vector3(padding.x * column, -padding.y * row, t.localPosition.z);
		}
	}
}

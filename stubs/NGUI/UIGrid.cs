// Stands in for NGUI's UIGrid: lays its children out in cells of cellWidth by cellHeight, by their local
// positions, when Reposition is called or on the Update after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells in a row (Horizontal) or a column (Vertical); 0 means no limit.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Lay the children out in the order of their names rather than in child order.</summary>
	public bool sorted = false;
	/// <summary>Leave out inactive children.</summary>
	public bool hideInactive = true;
	public bool repositionNow = false;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Child i goes to column i % maxPerLine of row i / maxPerLine (Horizontal; Vertical swaps the two):
	/// x = cellWidth * column, y = -cellHeight * row, z kept.
	/// </summary>
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child == null) continue;
			if (hideInactive && !child.gameObject.activeSelf) continue;
			list.Add(child);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		for (int i = 0; i < list.Count; i++)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int across = maxPerLine > 0 ? i / maxPerLine : 0;
			int column = arrangement == Arrangement.Horizontal ? along : across;
			int row = arrangement == Arrangement.Horizontal ? across : along;
			Transform t = list[i];
			t.localPosition = new Vector3(cellWidth * column, -cellHeight * row, t.localPosition.z);
		}
	}
}

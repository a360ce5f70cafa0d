// Stands in for NGUI's UILabel: a text widget. Holds its text; actualSize is an estimate from the text,
// since no font is measured here.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";

	/// <summary>
	/// The printed size: the longest line's character count by the number of lines, each character one
	/// unit of the label's scale (in NGUI a label's scale is its font size).
	/// </summary>
	public Vector2 actualSize
	{
		get
		{
			if (string.IsNullOrEmpty(text)) return Vector2.zero;
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines) if (line.Length > longest) longest = line.Length;
			Vector3 scale = transform.localScale;
			return new Vector2(longest * scale.x, lines.Length * scale.y);
		}
	}
}

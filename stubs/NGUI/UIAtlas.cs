// Stands in for NGUI's UIAtlas: the sprite sheet that UISprite names its sprites from. Holds each
// sprite's name and inner rectangle, the size that callers read through UISprite.GetAtlasSprite.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name = "";
		public Rect inner = new Rect(0f, 0f, 0f, 0f);
	}

	public List<Sprite> spriteList = new List<Sprite>();

	/// <summary>The sprite of that name, or null.</summary>
	public Sprite GetSprite(string name)
	{
		foreach (Sprite s in spriteList)
			if (s != null && s.name == name) return s;
		return null;
	}
}

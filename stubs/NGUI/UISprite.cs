// Stands in for NGUI's UISprite: a widget that shows one sprite of an atlas, by name.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";

	/// <summary>
	/// The atlas entry for spriteName. Never null: with no atlas, or no entry of that name, it is a blank
	/// entry of that name whose rectangles are empty.
	/// </summary>
	public UIAtlas.Sprite GetAtlasSprite()
	{
		UIAtlas.Sprite sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sprite == null)
		{
			sprite = new UIAtlas.Sprite();
			sprite.name = spriteName;
		}
		return sprite;
	}
}

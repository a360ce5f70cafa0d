// Stands in for NGUI's UITexture: a widget that shows a whole texture, through its material.
using UnityEngine;

public class UITexture : UIWidget
{
	public Material material;

	Texture mTexture;

	/// <summary>The texture shown: the one set here, else the material's.</summary>
	public Texture mainTexture
	{
		get
		{
			if (mTexture != null) return mTexture;
			return material != null ? material.mainTexture : null;
		}
		set { mTexture = value; }
	}
}

// Stands in for NGUI's UIImageButton, with the game's own additions (unClickSprite, UnClick): a button
// that shows a sprite of its target for each state. While UnClick is set (the selected tab or item) the
// target shows unClickSprite and hover and press leave it as it is.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string unClickSprite;

	bool mUnClick;

	public bool UnClick
	{
		get { return mUnClick; }
		set
		{
			mUnClick = value;
			Show(mUnClick ? unClickSprite : normalSprite);
		}
	}

	void OnEnable()
	{
		Show(mUnClick ? unClickSprite : normalSprite);
	}

	void OnHover(bool isOver)
	{
		if (!mUnClick) Show(isOver ? hoverSprite : normalSprite);
	}

	void OnPress(bool pressed)
	{
		if (!mUnClick) Show(pressed ? pressedSprite : normalSprite);
	}

	/// <summary>Sets the target's sprite; a state without a sprite name leaves it as it is.</summary>
	void Show(string sprite)
	{
		if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
	}
}

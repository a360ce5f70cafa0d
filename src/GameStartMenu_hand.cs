/*
 * Animates a UISprite by swapping hand1 and hand2 every 0.3 s through InvokeRepeating. When
 * passcount reaches 1.8, it resets and that tick leaves the sprite unchanged, giving a brief hold
 * before the cycle restarts.
 */
using UnityEngine;

public class GameStartMenu_hand : MonoBehaviour
{
	private bool isOne;
	private float passcount;
	private float space = 0.3f;
	private float maxcount = 1.8f;

	private void Start()
	{
		base.InvokeRepeating("changeSprite", this.space, this.space);
	}

	private void Update()
	{
	}

	private void changeSprite()
	{
		UISprite sprite = base.GetComponent<UISprite>();
		this.passcount += this.space;
		if (this.passcount >= this.maxcount)
		{
			this.passcount = 0f;
			this.isOne = false;
			return;
		}
		this.isOne = !this.isOne;
		if (this.isOne)
		{
			sprite.spriteName = "hand1";
		}
		else
		{
			sprite.spriteName = "hand2";
		}
	}
}

/*
 * Plain data record holding a price, a Texture2D image and an integer type.
 */
using UnityEngine;

public class ShopItem
{
	public int price;
	public Texture2D image;
	public int type;
}

/*
 * Declares a callback delegate that receives an item type, an item id and a shop mode.
 */
using UnityEngine;

public delegate void ClothRoomItemCallBack(int type, int id, ShopMode shopMode);

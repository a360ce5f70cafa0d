// Stands in for NGUI's UIWidget: the base of the drawn UI parts (labels, sprites, textures).
// Holds the colour and depth that the scripts set; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth = 0;
}

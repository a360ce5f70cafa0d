// Stands in for NGUI's UIPanel: the container that draws and clips its widgets. Holds the clip
// rectangle (centre x, y, width, height); nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange = Vector4.zero;
}

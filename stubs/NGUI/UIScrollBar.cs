// Stands in for NGUI's UIScrollBar: a scroll bar's position and bar size, each 0 to 1. The scripts only
// derive from it (GameSettingScrollBar).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue = 0f;
	public float barSize = 1f;
}

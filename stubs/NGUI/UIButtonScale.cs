// Stands in for NGUI's UIButtonScale: a button's scale reaction to hover and press. The scripts only
// switch it on and off (enabled), and nothing is drawn, so it has no members of its own.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}

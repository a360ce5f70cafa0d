// Stands in for NGUI's UIButton: a button's colour reaction to hover and press. The scripts only hold
// references to it, so it has no members of its own.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}

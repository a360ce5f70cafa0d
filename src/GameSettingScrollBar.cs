/*
 * A UIScrollBar subclass with no members of its own, added from the NGUI menu and run in edit
 * mode.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Scroll Bar")]
[ExecuteInEditMode]
public class GameSettingScrollBar : UIScrollBar 
{
}

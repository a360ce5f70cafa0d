using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What will trigger the tween.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Members take implicit values from 0 in declaration order, so inserting one shifts every
		/// later number; add new triggers at the end.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	/// <summary>
	/// What action will occur when the tweening animation is enabled.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Animation will play from the current position.
		/// </summary>

		DoNothing,

		/// <summary>
		/// Animation will rewind itself first, then play.
		/// </summary>

		EnableThenPlay,
	}

	/// <summary>
	/// What action will occur when the tweening animation is finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The tween will be disabled after the animation finishes playing in reverse.
		/// Useful for popup messages.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Tween's 'enabled = false' action will be left intact.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// The tween will be disabled after it finishes playing forward.
		/// </summary>

		DisableAfterForward = 1,
	}

	/// <summary>
	/// Tween direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are fixed at -1 and +1, with Toggle at 0, the same signs
		/// DisableCondition uses for reverse and forward.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}

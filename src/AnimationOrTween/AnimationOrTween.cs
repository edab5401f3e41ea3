using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction that a UIPlayAnimation component should take with its animation.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are signed so a direction can be flipped by negation; Toggle is
		/// zero.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Behavior for enabling an object in relation to playing a tween.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Behavior for disabling an object in relation to playing a tween.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction, so a disable condition can be compared with the direction just
		/// played.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Condition that must be met for the tween to trigger.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values are positional; inserting a member shifts the values stored for later ones.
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
}

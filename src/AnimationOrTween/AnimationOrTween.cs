/*
 * Names the events that can start an animation or tween, which way it plays, and how its enabled
 * state is handled before and after playback.
 */
namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// The -1 and 1 values match Direction's Reverse and Forward values.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}

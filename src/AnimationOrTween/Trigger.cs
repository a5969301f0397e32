/*
 * Lists the input events a callback can be notified of, with separate true and false variants for
 * hover, press, activate and select.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// Callback function's notification states.
	/// </summary>

	public enum Trigger
	{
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

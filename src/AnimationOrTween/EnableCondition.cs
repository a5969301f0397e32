namespace AnimationOrTween
{
	/// <summary>
	/// In many instances you would want to have the target object enabled before playing a tween animation.
	/// However if the target is already enabled, we don't want to reset its state (so we won't be resetting the animations).
	/// IgnoreDisabledState setting means that the target will be enabled only if it wasn't already enabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}

namespace AnimationOrTween
{
	/// <summary>
	/// When playing an animation in reverse, we want to disable the target once it finishes.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}

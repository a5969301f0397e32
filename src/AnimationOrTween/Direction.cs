namespace AnimationOrTween
{
	/// <summary>
	/// When a tween is initiated, the direction is expected to be a well-defined value.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}

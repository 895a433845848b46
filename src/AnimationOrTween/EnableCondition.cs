namespace AnimationOrTween
{
	/// <summary>
	/// Values are stored numbers, so keep them fixed when reordering.
	/// </summary>
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,       // Enable the game object, then play the animation
		IgnoreDisabledState = 2,	// Enable the game object, ignore disabled state, then play the animation
	}
}

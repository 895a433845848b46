namespace AnimationOrTween
{
	/// <summary>
	/// Signs match Direction, so a condition lines up with a play direction.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1, // Should be disabled after tweening is finished and it's playing in reverse
		DoNotDisable = 0,   // Do not disable after the tween is finished.
		DisableAfterForward = 1,  // Should be disabled after tweening is complete and it's playing forward
	}
}

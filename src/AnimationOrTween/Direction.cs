/*
 * Reverse, Toggle and Forward are given the values -1, 0 and 1, and Toggle is the default.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}

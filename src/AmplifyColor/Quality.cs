/*
 * Lists two quality levels, Mobile and Standard; Mobile is the zero default.
 */
namespace AmplifyColor
{
	public enum Quality
	{
		Mobile,
		Standard
	};
}

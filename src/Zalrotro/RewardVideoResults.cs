/*
 * Lists three result values, Completed, Skipped and Failed; Completed is the zero default.
 */
namespace Zalrotro
{
	public enum RewardVideoResults
	{
	    Completed,
		Skipped,
		Failed
	}
}

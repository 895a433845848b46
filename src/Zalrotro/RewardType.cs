/*
 * Lists three reward kinds; Cash comes first and so is the zero default.
 */
namespace Zalrotro
{
	public enum RewardType
	{
		Cash,
		Gold,
		Coins
	}
}

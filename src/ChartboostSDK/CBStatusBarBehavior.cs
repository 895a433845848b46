namespace ChartboostSDK
{
	/// <summary>Level of behavior regarding android system bars.</summary>
	public enum CBStatusBarBehavior
	{
		Ignore,
		RespectButtons,
		Respect
	}
}

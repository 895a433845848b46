namespace ChartboostSDK
{
	/// <summary>Level of behavior regarding android system bars.</summary>
	public enum CBStatusBarBehavior
	{
		/// <summary>
		/// How far ads keep clear of the Android system bars.
		/// </summary>
		Ignore,
		RespectButtons,
		Respect
	}
}

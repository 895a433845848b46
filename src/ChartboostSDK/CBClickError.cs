namespace ChartboostSDK
{
	/// <summary>Reasons that a clicked url may fail to be opened by the Android OS.</summary>
	public enum CBClickError
	{
		/// <summary>
		/// Click failure reasons, reported in this order.
		/// </summary>
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}

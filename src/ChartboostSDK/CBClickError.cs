namespace ChartboostSDK
{
	/// <summary>Reasons that a clicked url may fail to be opened by the Android OS.</summary>
	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}

namespace ChartboostSDK
{
/// <summary>
/// Kinds of failure when handling a Chartboost click.
/// </summary>
public enum CBClickError {
	UriInvalid,							// invalid URI was returned script Chartboost
	UriUnrecognized,					// URI not recognized
	AgeGateFailure,				        // age-gate validation failed
	Internal							// some other explanation (results of internal incongruency)
}
}

// Texts the snippet conversion shows.
internal static class UIGlobals
{
	public const string NOT_FREE_EDITION_MSG = "Another conversion is running. Wait until it has finished.";
	public const string conversionStopped = "The conversion was cancelled.";
}

// Texts the snippet conversion shows.
internal static class UIGlobals
{
	public const string NOT_FREE_EDITION_MSG = "The converter is busy with another conversion. Try again when it has finished.";
	public const string conversionStopped = "The conversion was cancelled.";
}

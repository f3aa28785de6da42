/// <summary>Per-line state of the source-information pass.</summary>
internal static class MiscTools
{
	// the full input line is set before this; the rest belongs to the previous line
	public static void ClearLineData()
	{
		// Reset to empty, not null, so readers need no null check.
		CurrentLine.ExcludingComments = "";
		CurrentLine.Original = "";
		CurrentLine.Converted = "";
	}
}

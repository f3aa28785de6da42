// Field.OriginKind: where a recorded member comes from, as the source information pass names it (h12).
internal static class Field
{
	internal static class OriginKind
	{
		public const CodeOrigin UserCode = CodeOrigin.UserCode;
	}
}

// Per-line data of the source information pass (h12).
internal static class MiscTools
{
	// a new input line: the data of the previous one no longer applies (the full line is set by the caller)
	public static void ClearLineData()
	{
		CurrentLine.Original = "";
		CurrentLine.Converted = "";
		CurrentLine.ExcludingComments = "";
	}
}

// Bracket helper names of ConversionHelpers and MiscMethods.
internal static partial class PatternMatchingHelperMethods
{
	/// <summary>
	/// Both forward to FindClosingBracket. The kind comes from the character at openingPosition,
	/// and -1 means no closing bracket.
	/// </summary>
	public static int GetClosingParentheses(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int FindMatchingBracket(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	/// <summary>
	/// The characters at both positions are not checked; only the text strictly between them is
	/// returned.
	/// </summary>
	public static string GetMethodParameters(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	// end of the chain of '[..][..]' index groups (at most maxGroups), with the number of groups found
	public static int FindArrayIndexEnd(string text, int openingPosition, int maxGroups, out int groupCount) => FindEndOfGroupChain(text, openingPosition, maxGroups, out groupCount);
}

// The ParenthesesExpressionTracker names callers use.
internal static partial class PatternMatchingHelperMethods
{
	/// <summary>
	/// Both overloads return GetBracketContents' result unchanged; the one-position form leaves
	/// finding the closing bracket to that method.
	/// </summary>
	public static string GetExpressionString(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string GetExpressionString(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	/// <summary>
	/// Only tests whether the position lies inside brackets of the given type, through
	/// IsWithinBrackets.
	/// </summary>
	public static bool TrackForward(string text, int position, BracketType type) => IsWithinBrackets(text, position, type);
}

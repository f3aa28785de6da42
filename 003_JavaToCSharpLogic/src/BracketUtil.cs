/*
 * Bracket queries under JavaToCSharpLogic names; each passes its arguments unchanged to the
 * matching PatternMatchingHelperMethods call.
 */
namespace JavaToCSharpLogic;

internal static class BracketUtil
{
	public static bool IsInsideBrackets(string text, int position, BracketType type) => PatternMatchingHelperMethods.IsWithinBrackets(text, position, type);

	/// <summary>
	/// Callers such as AnnotationHandler compare the result with -1 to detect an opening bracket
	/// with no match.
	/// </summary>
	public static int GetClosingBracketIndex(string text, int openingPosition) => PatternMatchingHelperMethods.FindClosingBracket(text, openingPosition);

	public static string GetSubstringInBrackets(string text, int openingPosition, int closingPosition) => PatternMatchingHelperMethods.GetBracketContents(text, openingPosition, closingPosition);

	// the closing ']' of the chain of array dimension groups ("[][]", "[2][3]") opening at openingPosition
	public static int GetArrayDimensionsEndIndex(string text, int openingPosition) => PatternMatchingHelperMethods.FindEndOfGroupChain(text, openingPosition);
}

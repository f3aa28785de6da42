namespace JavaToCSharpLogic;

internal static class BracketUtil
{
	public static bool IsInsideBrackets(string text, int position, BracketType type) => PatternMatchingHelperMethods.IsWithinBrackets(text, position, type);

	public static int GetClosingBracketIndex(string text, int openingPosition) => PatternMatchingHelperMethods.FindClosingBracket(text, openingPosition);

	public static string GetSubstringInBrackets(string text, int openingPosition, int closingPosition) => PatternMatchingHelperMethods.GetBracketContents(text, openingPosition, closingPosition);
}

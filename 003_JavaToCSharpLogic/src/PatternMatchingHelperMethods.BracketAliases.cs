/*
 * Gives the bracket helpers of PatternMatchingHelperMethods many extra names. Each name passes its
 * arguments unchanged to one of eight methods: GetTrimmedBracketContents, GetBracketContents,
 * IsWithinBrackets, FindEndOfGroupChain, FindClosingGenericBracket, FindClosingBracket,
 * FindOpeningBracket and FindEnclosingOpeningBracket. It returns that method's result, so every
 * name behaves exactly like its target, and a change to a target changes all its names at once.
 * Names that take a closing position use the one given; overloads without one leave finding it to
 * GetBracketContents. Renaming or removing a name breaks the code that calls it, even where a
 * synonym exists.
 */
using System.Collections.Generic;

// Obfuscated member names (PatternMatchingHelperMethods) and the bracket helper names callers use.
internal static partial class PatternMatchingHelperMethods
{
	/// <summary>
	/// _g108 is the only name here for the trimmed variant; every other content name returns the
	/// text just as GetBracketContents gives it.
	/// </summary>
	public static string _g108(string text, int openingPosition) => GetTrimmedBracketContents(text, openingPosition);
	/// <summary>
	/// _g109 comes in both forms, like GetBracketContents itself: this one leaves the closing
	/// position to be found, the next takes it as given.
	/// </summary>
	public static string _g109(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string _g109(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static bool _g119(string text, int position, BracketType type) => IsWithinBrackets(text, position, type);
	/// <summary>
	/// _g128 uses the two-argument FindEndOfGroupChain, while FindArrayIndexEnd in this class uses
	/// the form with a group limit and a group count.
	/// </summary>
	public static int _g128(string text, int openingPosition) => FindEndOfGroupChain(text, openingPosition);
	/// <summary>
	/// _g130 is the only name that reaches FindClosingGenericBracket. FindClosingAngle and
	/// FindClosingAngleBracket go to FindClosingBracket instead, so a change to '&lt;...&gt;'
	/// handling has to go into the method those names actually reach.
	/// </summary>
	public static int _g130(string text, int openingPosition) => FindClosingGenericBracket(text, openingPosition);

	// closing bracket of the bracket at the given position (outside string and char literals)
	public static int FindClosing(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	/// <summary>
	/// Every closing name below calls the same FindClosingBracket with the same two arguments,
	/// whatever bracket kind the name mentions; the name adds no check of its own.
	/// </summary>
	public static int ClosingParen(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int ClosingBracket(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int IndexOfClosingCharacter(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int IndexOfMatchingCloseCharacter(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int GetMatchingParenthesis(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int GetCloseParenthesisIndex(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int IndexOfClosingParenthesis(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int GetClosingParenthesesOrBracketOrBrace(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int FindClosingParenthesis(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int FindClosingSquare(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int FindClosingSquareBracket(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int GetClosingBracketIndex(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int FindClosingAngle(string text, int openingPosition) => FindClosingBracket(text, openingPosition);
	public static int FindClosingAngleBracket(string text, int openingPosition) => FindClosingBracket(text, openingPosition);

	// opening bracket of the bracket at the given position
	public static int FindOpening(string text, int closingPosition) => FindOpeningBracket(text, closingPosition);
	/// <summary>
	/// The opening names mirror the closing ones: each passes a closing position, not an opening
	/// one, to FindOpeningBracket.
	/// </summary>
	public static int OpeningParen(string text, int closingPosition) => FindOpeningBracket(text, closingPosition);
	public static int FindOpeningAngle(string text, int closingPosition) => FindOpeningBracket(text, closingPosition);
	public static int FindOpeningParenthesis(string text, int closingPosition) => FindOpeningBracket(text, closingPosition);
	public static int GetOpeningParenthesisOrBracketOrBrace(string text, int closingPosition) => FindOpeningBracket(text, closingPosition);
	public static int GetIndexOfMatchingOpenCharacter(string text, int closingPosition) => FindOpeningBracket(text, closingPosition);
	/// <summary>
	/// Unlike the other opening names, FindEnclosingOpen takes any position plus a bracket type and
	/// forwards both to FindEnclosingOpeningBracket.
	/// </summary>
	public static int FindEnclosingOpen(string text, int position, BracketType type) => FindEnclosingOpeningBracket(text, position, type);

	// the text between a bracket and its closing bracket
	public static string GetTextBetween(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	/// <summary>
	/// Every name that takes two positions gives the same text for the same pair of positions.
	/// </summary>
	public static string GetBetween(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string GetAreaBetween(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string GetContent(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string SubstringInside(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	/// <summary>
	/// Between, SubstringBetween and the pairs below are overloaded: with one position,
	/// GetBracketContents finds the closing bracket; with two, the given closing position is used.
	/// </summary>
	public static string Between(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string Between(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string SubstringBetween(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string SubstringBetween(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string GetInnerText(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string GetInnerText(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string GetMethodArgumentsString(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string GetMethodArgumentsString(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string GetTextInsideParentheses(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string GetTextInsideParentheses(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string SubstringBetweenParentheses(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string SubstringBetweenParentheses(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string GetParenthesizedText(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string GetParenthesizedText(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string GetContentsOfParentheses(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string GetContentsOfParentheses(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);
	public static string GetParenthesesContents(string text, int openingPosition) => GetBracketContents(text, openingPosition);
	public static string GetParenthesesContents(string text, int openingPosition, int closingPosition) => GetBracketContents(text, openingPosition, closingPosition);

	// whether a position lies inside a pair of brackets of the given kind
	public static bool IsWithin(string text, int position, BracketType type) => IsWithinBrackets(text, position, type);
	/// <summary>
	/// IsInside and IsInsideBrackets, like IsWithin and _g118, all give IsWithinBrackets' answer
	/// for the same position and type.
	/// </summary>
	public static bool IsInside(string text, int position, BracketType type) => IsWithinBrackets(text, position, type);
	public static bool IsInsideBrackets(string text, int position, BracketType type) => IsWithinBrackets(text, position, type);
}

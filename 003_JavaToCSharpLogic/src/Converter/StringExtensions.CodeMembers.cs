/*
 * Gives many alternative names to StringHelper's code-aware matching, searching, replacing and
 * splitting; each is a one-line forward with unchanged arguments. Two parsers are added: one cuts
 * the type argument list out of a generic type name using the bracket matcher of
 * PatternMatchingHelperMethods, and the other scans backward for an assignment '='. Because
 * several names share one target, a behaviour change made in StringHelper reaches every synonym at
 * once. No state is kept.
 */
using System.Collections.Generic;

// Synonyms of StringExtensions that callers use for the code-aware searches of StringHelper
// (matching at a position, searching and replacing outside string and char literals, splitting outside brackets).
public static partial class StringExtensions
{
	/// <summary>
	/// This name and the next four call IsNext with the same arguments and differ only in name.
	/// </summary>
	public static bool StartsWithAt(string str, int index, string value, bool skipWhitespace, bool caseSensitive) => StringHelper.IsNext(str, index, value, skipWhitespace, caseSensitive);
	public static bool RegionMatches(string str, int index, string value, bool skipWhitespace, bool caseSensitive) => StringHelper.IsNext(str, index, value, skipWhitespace, caseSensitive);
	public static bool RegionMatches(string str, int index, char value, bool skipWhitespace) => StringHelper.IsNext(str, index, value, skipWhitespace);
	public static bool IsWordAt(string str, int index, string value, bool skipWhitespace, bool caseSensitive) => StringHelper.IsNext(str, index, value, skipWhitespace, caseSensitive);
	public static bool IsMatchAt(string str, int index, string value, bool skipWhitespace, bool caseSensitive) => StringHelper.IsNext(str, index, value, skipWhitespace, caseSensitive);
	public static bool CodeAppearsAtPosition(string str, int index, string value, bool skipWhitespace, bool caseSensitive) => StringHelper.IsNext(str, index, value, skipWhitespace, caseSensitive);
	/// <summary>
	/// This name and IsMatchEndingAt both test backward from index through IsPrevious.
	/// </summary>
	public static bool CodeAppearsBeforePosition(string str, int index, string value, bool skipWhitespace, bool caseSensitive) => StringHelper.IsPrevious(str, index, value, skipWhitespace, caseSensitive);
	public static bool IsMatchEndingAt(string str, int index, string value, bool skipWhitespace, bool caseSensitive) => StringHelper.IsPrevious(str, index, value, skipWhitespace, caseSensitive);

	/// <summary>
	/// Only this overload passes caseSensitive; IndexOutsideLiterals and IndexOfCode call
	/// IndexOfTextOutsideLiterals without a case flag.
	/// </summary>
	public static int IndexOfAppearanceOutsideStringAndChar(string str, string value, int startIndex, bool caseSensitive) => StringHelper.IndexOfTextOutsideLiterals(str, value, startIndex, caseSensitive);
	public static int IndexOutsideLiterals(string str, string value, int startIndex = 0) => StringHelper.IndexOfTextOutsideLiterals(str, value, startIndex);
	public static int IndexOfCode(string str, string value, int startIndex) => StringHelper.IndexOfTextOutsideLiterals(str, value, startIndex);
	public static int LastIndexOfCode(string str, string value, int startIndex) => StringHelper.LastIndexOfOutsideLiterals(str, value, startIndex);
	/// <summary>
	/// IndexOfWholeWord and IndexOfWord call IndexOfOutsideLiterals, a different StringHelper
	/// search from IndexOfTextOutsideLiterals above, despite the similar names.
	/// </summary>
	public static int IndexOfWholeWord(string str, string word, int startIndex = 0, bool caseSensitive = true) => StringHelper.IndexOfOutsideLiterals(str, word, startIndex, caseSensitive);
	public static int IndexOfWord(string str, string word, int startIndex, bool caseSensitive) => StringHelper.IndexOfOutsideLiterals(str, word, startIndex, caseSensitive);

	/// <summary>
	/// SpecialReplaceOf and ReplaceAppearancesOutsideStringAndCharLiterals both call
	/// ReplaceNonMemberWord, ReplaceWholeWord calls ReplaceWord, and
	/// ReplaceOutsideStringAndCharLiterals calls ReplaceText. Similar names therefore do not mean
	/// the same replacement.
	/// </summary>
	public static string SpecialReplaceOf(string str, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringHelper.ReplaceNonMemberWord(str, oldValue, newValue, replaceAll, caseSensitive);
	public static string ReplaceWholeWord(string str, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringHelper.ReplaceWord(str, oldValue, newValue, replaceAll, caseSensitive);
	public static string ReplaceAppearancesOutsideStringAndCharLiterals(string str, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringHelper.ReplaceNonMemberWord(str, oldValue, newValue, replaceAll, caseSensitive);
	public static string ReplaceOutsideStringAndCharLiterals(string str, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringHelper.ReplaceText(str, oldValue, newValue, replaceAll, caseSensitive);

	/// <summary>
	/// All five split names forward unchanged to SplitOutsideBrackets.
	/// </summary>
	public static List<string> Split(string str, char delimiter, bool ignoreParenAndChevron) => StringHelper.SplitOutsideBrackets(str, delimiter, ignoreParenAndChevron);
	public static List<string> SplitOn(string str, char delimiter, bool ignoreParenAndChevron) => StringHelper.SplitOutsideBrackets(str, delimiter, ignoreParenAndChevron);
	public static List<string> SplitTopLevel(string str, char delimiter, bool ignoreParenAndChevron) => StringHelper.SplitOutsideBrackets(str, delimiter, ignoreParenAndChevron);
	public static List<string> SplitArguments(string str, char delimiter, bool ignoreParenAndChevron) => StringHelper.SplitOutsideBrackets(str, delimiter, ignoreParenAndChevron);
	public static List<string> ParseArguments(string str, char delimiter, bool ignoreParenAndChevron) => StringHelper.SplitOutsideBrackets(str, delimiter, ignoreParenAndChevron);

	/// <summary>
	/// PreviousNonSpaceChar is the same call as PreviousNonWhiteSpaceChar, so it also skips tabs
	/// and other whitespace.
	/// </summary>
	public static char PreviousNonWhiteSpaceChar(string str, int index) => StringHelper.PreviousNonWhitespaceChar(str, index);
	public static char PreviousNonSpaceChar(string str, int index) => StringHelper.PreviousNonWhitespaceChar(str, index);
	public static char NextNonWhiteSpaceChar(string str, int index) => StringHelper.NextNonWhitespaceChar(str, index);
	public static string ExtractLeadingWhiteSpace(string str) => StringHelper.GetLeadingWhitespace(str);
	public static string GetFirstWhitespaces(string str) => StringHelper.GetLeadingWhitespace(str);

	/// <summary>The type argument list of a generic type name, e.g. "&lt;Nullable&lt;int&gt;&gt;" for "List&lt;Nullable&lt;int&gt;&gt;".</summary>
	public static string GetGenericArguments(string str)
	{
		// Uses the first '<' in the string; when there is none, close stays -1 and the result is
		// empty.
		int open = str.IndexOf('<');
		// The matcher gives the index of the '>' that closes this '<', so nested arguments stay
		// whole; any negative result yields "".
		int close = open > -1 ? PatternMatchingHelperMethods.FindClosingGenericBracket(str, open) : -1;
		// For "List<Nullable<int>>", open is 4 and close is 18, so Substring(4, 15) returns
		// "<Nullable<int>>".
		return close > -1 ? str.Substring(open, close + 1 - open) : "";
	}

	/// <summary>Index of the last '=' at or before startIndex (-1: end of the string) that is an assignment,
	/// not part of ==, !=, &lt;=, &gt;= or =&gt;, and not inside a string or char literal.</summary>
	public static int IndexOfAssignmentOperator(string str, int startIndex)
	{
		if (startIndex == -1)
			startIndex = str.Length - 1;
		// The scan runs backward, so the rightmost qualifying '=' wins. For "a = b == c", the '='
		// at 7 and at 6 are skipped and 2 is returned.
		for (int i = startIndex; i > -1; i--)
		{
			// Skips an '=' that begins "==" or "=>".
			if (str[i] != '=' || (i + 1 < str.Length && (str[i + 1] == '=' || str[i + 1] == '>')))
				continue;
			// Skips the second character of "==" or "!=".
			if (i > 0 && (str[i - 1] == '=' || str[i - 1] == '!'))
				continue;
			// Skips "<=" and ">=", but not when the two characters before the '=' are equal, so
			// "<<=", ">>=" and ">>>=" count as assignments. In "x >>= 2", the '=' at 4 has '>' at
			// 3 and at 2, so it is kept.
			if (i > 0 && (str[i - 1] == '<' || str[i - 1] == '>') && (i < 2 || str[i - 2] != str[i - 1]))
				continue;
			// Only an '=' outside string and char literals is returned; one inside a literal is
			// passed over and the scan continues left.
			if (!StringHelper.IsInLiteral(str, i))
				return i;
		}
		// Also reached for an empty string, because startIndex becomes -1 and the loop never runs.
		return -1;
	}
}

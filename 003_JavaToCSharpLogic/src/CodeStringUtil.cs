/*
 * Thin wrappers that forward code-aware searches, prefix checks and replacements to StringHelper
 * without changing their arguments or results.
 */
namespace JavaToCSharpLogic;

internal static class CodeStringUtil
{
	/// <summary>
	/// Returns the index IndexOfNonMemberWord reports, not a bool, so callers compare the result
	/// rather than testing it.
	/// </summary>
	public static int ContainsCodeTerm(string text, string term, int startIndex, bool caseSensitive) => StringHelper.IndexOfNonMemberWord(text, term, startIndex, caseSensitive);

	public static int IndexOfCodeChar(string text, char value, int startIndex) => StringHelper.IndexOfOutsideLiterals(text, value, startIndex);

	public static bool StartsWithCode(string text, int index, char value, bool skipWhitespace) => StringHelper.IsNext(text, index, value, skipWhitespace);

	public static bool StartsWithCode(string text, int index, string value, bool skipWhitespace, bool caseSensitive) => StringHelper.IsNext(text, index, value, skipWhitespace, caseSensitive);

	/// <summary>
	/// Whole-word replacement goes to ReplaceWord, while ReplaceOutsideStrings below uses
	/// ReplaceText.
	/// </summary>
	public static string ReplaceDelimitedSubstring(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringHelper.ReplaceWord(text, oldValue, newValue, replaceAll, caseSensitive);

	public static string ReplaceOutsideStrings(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringHelper.ReplaceText(text, oldValue, newValue, replaceAll, caseSensitive);
}

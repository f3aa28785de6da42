/*
 * Gives the converter short-named string helpers that forward to StringHelper, StringExtensions or
 * ordinal string methods; only CharAt has logic of its own.
 */
namespace JavaToCSharpLogic;

internal static class StringUtil
{
	/// <summary>
	/// This returns an index rather than a bool: the first ordinal match, or -1 when value is
	/// absent.
	/// </summary>
	public static int ContainsSubstring(string text, string value) => text.IndexOf(value, System.StringComparison.Ordinal);

	public static string GetIndentation(string line) => StringHelper.GetLeadingWhitespace(line);

	/// <summary>
	/// An index outside the text yields '\0' instead of throwing, so CharAt("ab", 2) and
	/// CharAt("ab", -1) both give '\0'.
	/// </summary>
	public static char CharAt(string text, int index) => index > -1 && index < text.Length ? text[index] : '\0';

	public static string ReplaceCharAtIndex(string text, int index, char replaceWith) => StringExtensions.ReplaceCharAt(text, index, replaceWith);

	public static string ReplaceSubstringAtIndex(string text, int index, int length, string replaceWith) => StringExtensions.ReplaceRange(text, index, length, replaceWith);

	public static System.Collections.Generic.List<string> Split(string text, char delimiter, bool ignoreParenAndChevron) => StringHelper.SplitOutsideBrackets(text, delimiter, ignoreParenAndChevron);

	public static bool EndsWithOrdinal(string text, string value) => StringExtensions.EndsWithOrdinal(text, value);
}

/*
 * Adds further names for the ordinal and ignore-case string helpers of StringExtensions, covering
 * start, end, index and replace. All of them forward without change except three that do their own
 * work: a case-switched first-or-all replace, a bounds-checked character read and a case-switched
 * IndexOf. Every name reaches one of a few StringExtensions methods, so a change to those methods
 * reaches all synonyms.
 */
using System.Diagnostics;

// The obfuscated member names (_g1491 = StringExtensions, members numbered in declaration order)
// and the synonyms under which the callers use the members of StringExtensions.
public static partial class StringExtensions
{
	public static string _g1495(string str) => RemoveAllSpaces(str);
	public static string Copyright_LorriVik_g1496(string str, int index, int length, string replaceWith) => ReplaceRange(str, index, length, replaceWith);
	public static string ElvaLin_g1496(string str, int index, int length, string replaceWith) => ReplaceRange(str, index, length, replaceWith);
	public static string _g1497(string str, int index, char replaceWith) => ReplaceCharAt(str, index, replaceWith);
	public static bool _g1498(string str, string value) => StartsWithOrdinal(str, value);
	public static bool _g1500(string str, string value) => EndsWithOrdinal(str, value);
	public static int _g1502(string str, string value) => IndexOfOrdinal(str, value);
	/// <summary>
	/// Two overloads share this name; the second takes a start index.
	/// </summary>
	public static int _g1502(string str, string value, int startIndex) => IndexOfOrdinal(str, value, startIndex);
	public static int _g1503(string str, string value) => IndexOfIgnoreCase(str, value);
	public static int _g1507(string str, string value, int startIndex) => LastIndexOfOrdinal(str, value, startIndex);

	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these one-line forwards instead of stopping
	/// inside them.
	/// </summary>
	[DebuggerStepThrough]
	public static bool StartsWith(string str, string value) => StartsWithOrdinal(str, value);
	[DebuggerStepThrough]
	public static bool StartsWithText(string str, string value) => StartsWithOrdinal(str, value);
	/// <summary>
	/// StartsWithFast, IStartsWith and IIndexOf are extension methods, callable as str.Name(value);
	/// the other names are plain static calls.
	/// </summary>
	[DebuggerStepThrough]
	public static bool StartsWithFast(this string str, string value) => StartsWithOrdinal(str, value);
	/// <summary>
	/// Ignores case, unlike StartsWith and StartsWithText above.
	/// </summary>
	[DebuggerStepThrough]
	public static bool IStartsWith(this string str, string value) => StartsWithIgnoreCase(str, value);
	[DebuggerStepThrough]
	public static bool EndsWith(string str, string value) => EndsWithOrdinal(str, value);
	[DebuggerStepThrough]
	public static bool EndsWithText(string str, string value) => EndsWithOrdinal(str, value);
	/// <summary>
	/// True when IndexOfOrdinal finds value at any non-negative index.
	/// </summary>
	[DebuggerStepThrough]
	public static bool Contains(string str, string value) => IndexOfOrdinal(str, value) > -1;

	[DebuggerStepThrough]
	public static int IndexOf(string str, string value, int startIndex = 0) => IndexOfOrdinal(str, value, startIndex);
	[DebuggerStepThrough]
	public static int IndexOfText(string str, string value, int startIndex = 0) => IndexOfOrdinal(str, value, startIndex);
	[DebuggerStepThrough]
	public static int IIndexOf(this string str, string value) => IndexOfIgnoreCase(str, value);
	/// <summary>
	/// Despite the name, this searches ordinally when caseSensitive is true; only false ignores
	/// case.
	/// </summary>
	[DebuggerStepThrough]
	public static int IndexOfIgnoreCase(string str, string value, int startIndex, bool caseSensitive) =>
		caseSensitive ? IndexOfOrdinal(str, value, startIndex) : IndexOfIgnoreCase(str, value, startIndex);
	[DebuggerStepThrough]
	public static int LastIndexOfText(string str, string value) => LastIndexOfOrdinal(str, value);
	[DebuggerStepThrough]
	public static int LastIndexOfText(string str, string value, int startIndex) => LastIndexOfOrdinal(str, value, startIndex);
	[DebuggerStepThrough]
	public static int LastIndexOfBefore(string str, string value, int startIndex) => LastIndexOfOrdinal(str, value, startIndex);
	[DebuggerStepThrough]
	public static int LastIndexOfSeparator(string str, int startIndex) => LastIndexOfPathSeparator(str, startIndex);

	[DebuggerStepThrough]
	public static string ReplaceAt(string str, int index, char replaceWith) => ReplaceCharAt(str, index, replaceWith);
	[DebuggerStepThrough]
	public static string ReplaceAt(string str, int index, string replaceWith) => ReplaceCharAt(str, index, replaceWith);
	/// <summary>
	/// The four-argument ReplaceAt replaces a range, unlike the three-argument forms, which replace
	/// at a single index.
	/// </summary>
	[DebuggerStepThrough]
	public static string ReplaceAt(string str, int index, int length, string replaceWith) => ReplaceRange(str, index, length, replaceWith);
	[DebuggerStepThrough]
	public static string ReplaceSubstring(string str, int index, int length, string replaceWith) => ReplaceRange(str, index, length, replaceWith);
	/// <summary>
	/// RemoveSpaces and Normalized both only call RemoveAllSpaces.
	/// </summary>
	[DebuggerStepThrough]
	public static string RemoveSpaces(string str) => RemoveAllSpaces(str);
	[DebuggerStepThrough]
	public static string Normalized(string str) => RemoveAllSpaces(str);

	[DebuggerStepThrough]
	public static string ReplaceString(string str, string oldValue, string newValue, bool replaceAll, bool caseSensitive)
	{
		// The chosen comparison applies to both the replace-all and the first-match branches.
		System.StringComparison comparison = caseSensitive ? System.StringComparison.Ordinal : System.StringComparison.OrdinalIgnoreCase;
		// With replaceAll, string.Replace changes every occurrence; otherwise only the first match
		// is replaced.
		if (replaceAll)
			return str.Replace(oldValue, newValue, comparison);
		int index = str.IndexOf(oldValue, comparison);
		// Passes the first match's index and length to ReplaceRange. For "aXbX" with "x" ignoring
		// case, these are 1 and 1; with no match, str is returned unchanged.
		return index > -1 ? ReplaceRange(str, index, oldValue.Length, newValue) : str;
	}

	[DebuggerStepThrough]
	public static char CharAt(string str, int index) => index > -1 && index < str.Length ? str[index] : '\0';
	[DebuggerStepThrough]
	public static char SourceCharAt(string str, int index) => CharAt(str, index);
}

/*
 * Extension methods on string and ReadOnlySpan<char> for finding path separators, comparing and
 * searching with ordinal or ordinal-ignore-case rules, replacing by position, and finding the
 * earliest of several words. Each comparison helper fixes its StringComparison, so the call is
 * ordinal rather than culture-sensitive. The replace-by-position helpers build a new string and
 * return the input unchanged when the range runs past the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

public static partial class StringExtensions
{
	/// <summary>
	/// Picks the separator by whether '/' occurs anywhere in the string, not only after startIndex.
	/// For "a\b/c" with startIndex 0 it returns 3, the '/' position, and ignores the earlier
	/// backslash. It returns -1 when the chosen separator is absent from startIndex onward.
	/// </summary>
	[DebuggerStepThrough]
	public static int IndexOfPathSeparator(this string str, int startIndex = 0)
	{
		if (str.IndexOf('/') > -1)
			return str.IndexOf('/', startIndex);
		return str.IndexOf('\\', startIndex);
	}

	/// <summary>
	/// A startIndex of -1 means search backward from the last character. As in
	/// IndexOfPathSeparator, '/' wins whenever it occurs anywhere, so for "a/b\c" the result is 1.
	/// </summary>
	[DebuggerStepThrough]
	public static int LastIndexOfPathSeparator(this string str, int startIndex = -1)
	{
		if (startIndex == -1)
		{
			if (str.IndexOf('/') > -1)
				return str.LastIndexOf('/', str.Length - 1);
			return str.LastIndexOf('\\', str.Length - 1);
		}
		else
		{
			if (str.IndexOf('/') > -1)
				return str.LastIndexOf('/', startIndex);
			return str.LastIndexOf('\\', startIndex);
		}
	}

	/// <summary>
	/// The static string.Equals lets a null str be compared without throwing, and two nulls count
	/// as equal.
	/// </summary>
	[DebuggerStepThrough]
	public static bool EqualsIgnoreCase(this string str, string value) => string.Equals(str, value, StringComparison.OrdinalIgnoreCase);
	[DebuggerStepThrough]
	public static bool EqualsIgnoreCase(this ReadOnlySpan<char> str, string value) => str.Equals(value, StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// Only the space character is removed from the middle of the string, while Trim also strips
	/// tabs and line breaks, but only at the ends.
	/// </summary>
	[DebuggerStepThrough]
	public static string RemoveAllSpaces(this string str) => str.Trim().Replace(" ", "");

	/// <summary>
	/// Removes length characters at index and inserts replaceWith there. If the range would run
	/// past the end, the string comes back unchanged: "abc" with index 2 and length 2 gives "abc".
	/// </summary>
	[DebuggerStepThrough]
	public static string ReplaceRange(this string str, int index, int length, string replaceWith)
	{
		if (index + length > str.Length)
			return str;
		return str.Remove(index, length).Insert(index, replaceWith);
	}

	[DebuggerStepThrough]
	public static string ReplaceRange(this string str, int index, int length, char replaceWith)
	{
		if (index + length > str.Length)
			return str;
		return str.Remove(index, length).Insert(index, replaceWith.ToString());
	}

	/// <summary>
	/// An index at or past the end returns the string unchanged, as in the overload below.
	/// </summary>
	[DebuggerStepThrough]
	public static string ReplaceCharAt(this string str, int index, char replaceWith)
	{
		if (index >= str.Length)
			return str;
		return str.Remove(index, 1).Insert(index, replaceWith.ToString());
	}

	/// <summary>
	/// The inserted string may be longer or shorter than the single character it replaces, so later
	/// positions in the result can shift.
	/// </summary>
	[DebuggerStepThrough]
	public static string ReplaceCharAt(this string str, int index, string replaceWith)
	{
		if (index >= str.Length)
			return str;
		return str.Remove(index, 1).Insert(index, replaceWith);
	}

	[DebuggerStepThrough]
	public static bool StartsWithOrdinal(this string str, string value) => str.StartsWith(value, StringComparison.Ordinal);
	[DebuggerStepThrough]
	public static bool StartsWithOrdinal(this ReadOnlySpan<char> str, string value) => str.StartsWith(value, StringComparison.Ordinal);

	[DebuggerStepThrough]
	public static bool StartsWithIgnoreCase(this string str, string value) => str.StartsWith(value, StringComparison.OrdinalIgnoreCase);
	[DebuggerStepThrough]
	public static bool StartsWithIgnoreCase(this ReadOnlySpan<char> str, string value) => str.StartsWith(value, StringComparison.OrdinalIgnoreCase);

	[DebuggerStepThrough]
	public static bool EndsWithOrdinal(this string str, string value) => str.EndsWith(value, StringComparison.Ordinal);
	[DebuggerStepThrough]
	public static bool EndsWithOrdinal(this ReadOnlySpan<char> str, string value) => str.EndsWith(value, StringComparison.Ordinal);

	[DebuggerStepThrough]
	public static bool EndsWithIgnoreCase(this string str, string value) => str.EndsWith(value, StringComparison.OrdinalIgnoreCase);
	[DebuggerStepThrough]
	public static bool EndsWithIgnoreCase(this ReadOnlySpan<char> str, string value) => str.EndsWith(value, StringComparison.OrdinalIgnoreCase);

	[DebuggerStepThrough]
	public static int IndexOfOrdinal(this string str, string value) => str.IndexOf(value, StringComparison.Ordinal);

	[DebuggerStepThrough]
	public static int IndexOfOrdinal(this string str, string value, int startIndex) => str.IndexOf(value, startIndex, StringComparison.Ordinal);

	[DebuggerStepThrough]
	public static int IndexOfOrdinal(this string str, string value, int startIndex, int count) => str.IndexOf(value, startIndex, count, StringComparison.Ordinal);

	[DebuggerStepThrough]
	public static int IndexOfIgnoreCase(this string str, string value) => str.IndexOf(value, StringComparison.OrdinalIgnoreCase);

	[DebuggerStepThrough]
	public static int IndexOfIgnoreCase(this string str, string value, int startIndex) => str.IndexOf(value, startIndex, StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// Stops at the first list entry found anywhere in str, and an empty list gives false. An empty
	/// entry always matches, because IndexOf of an empty string returns 0.
	/// </summary>
	[DebuggerStepThrough]
	public static bool ContainsAny(this string str, IReadOnlyList<string> stringsToLookFor)
	{
		foreach (string value in stringsToLookFor)
		{
			if (str.IndexOf(value, StringComparison.Ordinal) > -1)
				return true;
		}
		return false;
	}

	[DebuggerStepThrough]
	public static bool ContainsAnyIgnoreCase(this string str, IReadOnlyList<string> stringsToLookFor)
	{
		foreach (string value in stringsToLookFor)
		{
			if (str.IndexOf(value, StringComparison.OrdinalIgnoreCase) > -1)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the smallest position at or after startIndex where any of the words occurs, or -1
	/// when none does or the list is empty. Only a strictly smaller index replaces the current
	/// best, so on equal positions the earlier word in the list is kept. For example, "int x = y;"
	/// searched from 0 for ["=", "x"] gives 4.
	/// </summary>
	[DebuggerStepThrough]
	public static int IndexOfFirst(this string str, int startIndex, IReadOnlyList<string> stringsToLookFor)
	{
		int lowestIndex = -1;
		foreach (string wordToLookFor in stringsToLookFor)
		{
			int indexFound = str.IndexOf(wordToLookFor, startIndex, StringComparison.Ordinal);
			// A hit exactly at startIndex cannot be beaten, so it returns at once. The test "> 0"
			// excludes -1, and a hit at 0 can only occur when startIndex is 0, which this branch
			// already takes.
			if (indexFound == startIndex)
				return indexFound;
			else if (indexFound > 0)
			{
				if (lowestIndex == -1 || indexFound < lowestIndex)
					lowestIndex = indexFound;
			}
		}
		return lowestIndex;
	}

	/// <summary>
	/// Runs the same search and also reports which word produced the result. word stays empty when
	/// the result is -1.
	/// </summary>
	[DebuggerStepThrough]
	public static int IndexOfFirst(this string str, int startIndex, IReadOnlyList<string> stringsToLookFor, out string word)
	{
		word = "";
		int lowestIndex = -1;
		foreach (string wordToLookFor in stringsToLookFor)
		{
			int indexFound = str.IndexOf(wordToLookFor, startIndex, StringComparison.Ordinal);
			if (indexFound == startIndex)
			{
				word = wordToLookFor;
				return indexFound;
			}
			else if (indexFound > 0)
			{
				if (lowestIndex == -1 || indexFound < lowestIndex)
				{
					lowestIndex = indexFound;
					word = wordToLookFor;
				}
			}
		}
		return lowestIndex;
	}

	[DebuggerStepThrough]
	public static int LastIndexOfOrdinal(this string str, string value) => str.LastIndexOf(value, StringComparison.Ordinal);

	[DebuggerStepThrough]
	public static int LastIndexOfOrdinal(this string str, string value, int startIndex) => str.LastIndexOf(value, startIndex, StringComparison.Ordinal);

	/// <summary>
	/// A null str matches only when the list itself contains null. Otherwise membership is tested
	/// with ordinal comparison.
	/// </summary>
	[DebuggerStepThrough]
	public static bool IsOneOf(this string str, params string[] strings)
	{
		if (str is null)
			return strings.Contains(null);
		return strings.Contains(str, StringComparer.Ordinal);
	}

	[DebuggerStepThrough]
	public static bool IsOneOfIgnoreCase(this string str, params string[] strings)
	{
		if (str is null)
			return strings.Contains(null);
		return strings.Contains(str, StringComparer.OrdinalIgnoreCase);
	}
}

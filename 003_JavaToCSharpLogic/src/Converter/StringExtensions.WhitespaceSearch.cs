/*
 * Adds more aliases over the ordinal and code-aware searches, plus two whitespace tools: one
 * strips every whitespace character, and the other finds a phrase in which each whitespace run may
 * match any whitespace run in the text. The phrase search splits the value into words. At each
 * occurrence of the first word, it checks the remaining words in order, each preceded by at least
 * one whitespace character.
 */
using System;
using System.Text;

// Members the callers use on StringExtensions under its readable aliases.
public static partial class StringExtensions
{
	public static string ReplaceCode(string str, int index, int length, string replaceWith) => ReplaceRange(str, index, length, replaceWith);

	public static int Find(string str, string value, int startIndex = 0) => IndexOfOrdinal(str, value, startIndex);

	public static int IndexOf(string str, char value, int startIndex) => str.IndexOf(value, startIndex);

	public static int IndexOf(string str, string value, int startIndex, bool caseSensitive) =>
		str.IndexOf(value, startIndex, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);

	public static int IndexOfOutsideStringAndChar(string str, string value, int startIndex = 0) => StringHelper.IndexOfTextOutsideLiterals(str, value, startIndex);

	public static char GetChar(string str, int index) => CharAt(str, index);

	public static char GetNonWhiteSpaceChar(string str, int index) => StringHelper.NextNonWhitespaceChar(str, index);

	public static string GetLeadingWhiteSpace(string str) => StringHelper.GetLeadingWhitespace(str);

	// removes every whitespace character (spaces, tabs, line breaks)
	public static string RemoveWhitespace(string str)
	{
		// Starts with capacity str.Length, since the result is never longer.
		StringBuilder sb = new StringBuilder(str.Length);
		foreach (char c in str)
		{
			if (!char.IsWhiteSpace(c))
				sb.Append(c);
		}
		return sb.ToString();
	}

	// like IndexOf, but each whitespace run in value matches any run of whitespace in str ("void  get" finds "void get")
	public static int IndexOfAnyVariation(string str, string value, int startIndex, bool caseSensitive)
	{
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops empty
		// pieces, so leading, trailing or repeated spaces add no parts.
		string[] parts = value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// An empty or all-whitespace value finds nothing.
		if (parts.Length == 0)
			return -1;
		StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
		// Tries each occurrence of the first word in turn, searching again from one past it when
		// the later words fail to match.
		for (int start = str.IndexOf(parts[0], startIndex, comparison); start > -1; start = str.IndexOf(parts[0], start + 1, comparison))
		{
			int pos = start + parts[0].Length;
			int i = 1;
			for (; i < parts.Length; i++)
			{
				int next = pos;
				while (next < str.Length && char.IsWhiteSpace(str[next]))
					next++;
				// At least one whitespace character must separate the words (next == pos fails
				// otherwise), so "voidget" does not match "void get".
				if (next == pos || next + parts[i].Length > str.Length || string.Compare(str, next, parts[i], 0, parts[i].Length, comparison) != 0)
					break;
				pos = next + parts[i].Length;
			}
			// All parts matched; for example, "void get" is found in "a void   get" at 2.
			if (i == parts.Length)
				return start;
		}
		return -1;
	}
}

/*
 * Lets EndsWith accept a ReadOnlySpan<char> by forwarding to EndsWithOrdinal.
 */
using System;

public static partial class StringExtensions
{
	public static bool EndsWith(ReadOnlySpan<char> str, string value) => EndsWithOrdinal(str, value);
}

/*
 * Tests whether a segment starts with a member call: a dot, an identifier, then an opening
 * parenthesis.
 */
namespace JavaToCSharpLogic;

internal static partial class JavaFileProcessing
{
	// ".name(" (whitespace allowed around the name)
	private static bool StartsWithMemberCall(string segment)
	{
		if (segment.Length == 0 || segment[0] != '.')
			return false;
		string name = IdentifierHelper.GetIdentifierAt(segment, 1);
		if (name.Length == 0)
			return false;
		// For ".size()": name "size" is found at 1, 1 + 4 = 5, and the next non-space character
		// there is '(', so the result is true.
		int open = StringHelper.NextNonWhitespaceIndex(segment, segment.IndexOf(name, 1, System.StringComparison.Ordinal) + name.Length);
		return open > -1 && segment[open] == '(';
	}
}

// line.IsComment(index, commentStart, ...) as the message lines call it (h10).
public static partial class StringExtensions
{
	// the text at index (after whitespace, when asked) starts the comment
	public static bool IsComment(this string text, int index, string commentStart, bool skipWhitespace, bool caseSensitive) =>
		StringHelper.IsNext(text, index, commentStart, skipWhitespace, caseSensitive);
}

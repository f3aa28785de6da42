/*
 * Wraps StringExtensions under console names and adds two scans of its own. The first is a
 * backward suffix match that ends at a given index and can first step back over trailing
 * whitespace. The second is a line split that drops carriage returns.
 */
using System.Collections.Generic;

// Text operations under the names the console files use; ordinal unless the arguments say otherwise.
internal static class TextHelper
{
    public static bool EndsWith(string text, string value) => StringExtensions.EndsWith(text, value);
}

internal static class StringLogic
{
    public static string GetAdjustedText(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringExtensions.ReplaceString(text, oldValue, newValue, replaceAll, caseSensitive);

    // True if value ends at position index of text.
    public static bool EndsWith(string text, int index, string value, bool skipWhitespace, bool caseSensitive)
    {
        // Trailing whitespace is stepped over first: for text "end  " with index 4, the index
        // moves to 2 before "end" is matched.
        if (skipWhitespace)
            while (index > -1 && char.IsWhiteSpace(text[index]))
                index--;
        // This is where value would begin, so index 2 with "end" gives 0. A negative start returns
        // false, either because value is longer than the text up to index or because only
        // whitespace was found.
        var start = index - value.Length + 1;
        return start > -1 && string.Compare(text, start, value, 0, value.Length, caseSensitive ? System.StringComparison.Ordinal : System.StringComparison.OrdinalIgnoreCase) == 0;
    }

    public static List<string> SplitLines(string text, char separator, bool removeEmptyLines)
    {
        var lines = new List<string>();
        foreach (var line in text.Split(separator))
        {
            // Splitting on '\n' leaves the '\r' of CRLF endings; trimming it makes those lines
            // equal to LF lines and lets a lone "\r" count as empty.
            var trimmed = line.TrimEnd('\r');
            if (!removeEmptyLines || trimmed.Length > 0)
                lines.Add(trimmed);
        }
        return lines;
    }
}

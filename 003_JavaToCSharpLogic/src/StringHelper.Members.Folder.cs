using System.Collections.Generic;
using System.IO;

// StringHelper under the names the desktop's remaining-messages list calls it by.
public static partial class StringHelper
{
    /// <summary>
    /// Copies the lines into a new list. Exceptions from File.ReadAllLines pass through.
    /// </summary>
    public static List<string> ReadAllLines(string path) => [.. File.ReadAllLines(path)];
    /// <summary>
    /// Whole-word match at index, under the same rules as IsNext.
    /// </summary>
    public static bool StartsWith(string text, int index, string value, bool skipWhitespace, bool caseSensitive) => IsNext(text, index, value, skipWhitespace, caseSensitive);
}

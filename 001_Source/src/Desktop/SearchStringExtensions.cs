// The string searches of Globals (Globals.cs): the library's.
internal static class SearchStringExtensions
{
    /// <summary>
    /// Passes every argument, in the same order, to StringHelper.IndexOfWord.
    /// </summary>
    public static int IndexOfWholeWord(this string text, string word, int startIndex, bool allowPartial, bool caseSensitive) => StringHelper.IndexOfWord(text, word, startIndex, allowPartial, caseSensitive);
    /// <summary>
    /// Searches from startIndex using the library's IndexOfIgnoreCase.
    /// </summary>
    public static int IndexOfCaseInsensitive(this string text, string value, int startIndex) => text.IndexOfIgnoreCase(value, startIndex);
}

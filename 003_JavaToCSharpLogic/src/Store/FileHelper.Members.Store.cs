using System.Collections.Generic;

public static partial class FileHelper
{
    // The text operations FileHelper's lines call, as the console gave them (ordinal, everywhere in the text): the library's
    // TextHelper is StringHelper, whose Replace and Split skip string literals and brackets.
    private static class TextHelper
    {
        public static string ReplaceFirst(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringExtensions.ReplaceString(text, oldValue, newValue, replaceAll, caseSensitive);
        public static string Replace(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringExtensions.ReplaceString(text, oldValue, newValue, replaceAll, caseSensitive);
        public static List<string> Split(string text, char separator) => [.. text.Split(separator, System.StringSplitOptions.RemoveEmptyEntries)];
    }
}

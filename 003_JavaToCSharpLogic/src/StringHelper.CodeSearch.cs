using System.Collections.Generic;

// StringHelper's members under the names that the JavaStringExplicitScopeMemberProvider, gUtil and Extensions callers use.
public static partial class StringHelper
{
    // member access text such as ".get(" starting at index (whitespace skipped when asked)
    public static bool JavaStringExplicitScopeBeginsAtMemberAccess(string text, int index, string word, bool skipWhitespace, bool caseSensitive) => IsNext(text, index, word, skipWhitespace, caseSensitive);
    /// <summary>
    /// Parts are not trimmed, and a trailing delimiter yields a trailing "".
    /// </summary>
    public static List<string> SplitOutsideNesting(string input, char delimiter, bool ignoreParenAndChevron) => SplitOutsideBrackets(input, delimiter, ignoreParenAndChevron);

    // whole word outside string and char literals
    public static int Find(string text, string word, int startIndex, bool caseSensitive) => IndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    // any text outside string and char literals
    public static int FindText(string text, string value, int startIndex, bool caseSensitive) => IndexOfTextOutsideLiterals(text, value, startIndex, caseSensitive);
    /// <summary>
    /// Any text outside literals counts, not only whole words. With replaceAll false only the first
    /// match changes.
    /// </summary>
    public static string Replace(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => ReplaceText(text, oldValue, newValue, replaceAll, caseSensitive);
    /// <summary>
    /// Ordinal, with literals included and no whole-word test.
    /// </summary>
    public static int LastIndexOf(string text, string value) => text.LastIndexOf(value, System.StringComparison.Ordinal);
}

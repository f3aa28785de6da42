/*
 * Passes JavaParser's split, search and replace straight to StringHelper, under the names that
 * JavaParser callers use.
 */
using System.Collections.Generic;

/// <summary>Code-aware (outside literals, whole word) search, replace and argument split on Java code.</summary>
public static partial class JavaParser
{
    /// <summary>
    /// The delimiter and ignoreParenAndChevron go to SplitOutsideBrackets unchanged; the bracket
    /// handling is its rule.
    /// </summary>
    public static List<string> ParameterListBreaker(string parameterList, char delimiter, bool ignoreParenAndChevron) =>
        StringHelper.SplitOutsideBrackets(parameterList, delimiter, ignoreParenAndChevron);

    public static int IndexOfCodeReference(string code, string name, int startIndex, bool caseSensitive) =>
        StringHelper.IndexOfOutsideLiterals(code, name, startIndex, caseSensitive);

    /// <summary>
    /// replaceAll and caseSensitive pass through unchanged to StringHelper.ReplaceWord.
    /// </summary>
    public static string ReplaceCodeReferences(string code, string oldValue, string newValue, bool replaceAll, bool caseSensitive) =>
        StringHelper.ReplaceWord(code, oldValue, newValue, replaceAll, caseSensitive);
}

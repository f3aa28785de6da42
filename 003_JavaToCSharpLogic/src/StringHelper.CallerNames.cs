/*
 * Gives StringHelper's literal-aware search, replace and split routines many more entry points,
 * most of them one-line forwards to IsNext, IsPrevious, IndexOfOutsideLiterals,
 * IndexOfTextOutsideLiterals, LastIndexOfOutsideLiterals, ReplaceWord, ReplaceText and
 * SplitOutsideBrackets, or to StringExtensions' ordinal helpers. A few routines do more, built on
 * those same primitives: comment detection, operand extraction, nearest-match search, and
 * rewriting Java get, put and setter calls into C# indexers and property assignments. The
 * rewriters share FindCallArguments and CountArguments, which find a call's closing bracket with
 * PatternMatchingHelperMethods.FindClosingBracket and split what lies between at top-level commas.
 * Each rewriter takes the code by ref and returns whether it changed it, so a caller can try one
 * rule after another.
 */
using System;
using System.Collections.Generic;

// The names the files call StringHelper's members by: the obfuscated numbers (_g1537 ... _g1568, in declaration
// order) and the readable synonyms of the alias classes (TextHelper, StringUtility, CodeText, Common ...).
// Parameter names follow the named arguments of the callers.
public static partial class StringHelper
{
    public static string _g1537 => SharedText;
    public static List<string> _g1538(string text) => SplitLines(text);
    public static bool _g1539(string text, int index, char value, bool includeSubstrings) => IsNext(text, index, value, includeSubstrings);
    /// <summary>
    /// The string overload hands its fifth flag to IsNext as the case switch; the char overload has
    /// none, so char matches carry no case option.
    /// </summary>
    public static bool _g1539(string text, int index, string word, bool includeSubstrings, bool treatLettersAsCaseSensitive = true) => IsNext(text, index, word, includeSubstrings, treatLettersAsCaseSensitive);
    public static bool _g1540(string text, int index, char value, bool ignoreCase) => IsPrevious(text, index, value, ignoreCase);
    public static bool _g1540(string text, int index, string word, bool ignoreCase, bool treatLettersAsCaseSensitive = true) => IsPrevious(text, index, word, ignoreCase, treatLettersAsCaseSensitive);
    public static string Copyright_LorriVik_g1556(string text, string oldValue, string newValue, bool ignoreCase, bool treatLettersAsCaseSensitive = true) => ReplaceWord(text, oldValue, newValue, ignoreCase, treatLettersAsCaseSensitive);
    /// <summary>
    /// This and the previous method reach ReplaceWord with the same argument order, so their
    /// differently named fourth parameters fill the same slot.
    /// </summary>
    public static string ElvaLin_g1556(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true) => ReplaceWord(text, oldValue, newValue, replaceAll, caseSensitive);
    /// <summary>
    /// The ignoreCase default here is true, unlike the word-replace forms above, where the fourth
    /// argument has no default.
    /// </summary>
    public static string _g1558(string text, string oldValue, string newValue, bool ignoreCase = true, bool treatLettersAsCaseSensitive = true) => ReplaceNonMemberWord(text, oldValue, newValue, ignoreCase, treatLettersAsCaseSensitive);
    public static List<string> _g1559(string input, char delimiter, bool ignoreParenAndChevron = false) => SplitOutsideBrackets(input, delimiter, ignoreParenAndChevron);
    public static int _g1562(string text, char value, int startIndex = 0) => IndexOfOutsideLiterals(text, value, startIndex);
    /// <summary>
    /// The string form passes its fourth flag straight on as IndexOfOutsideLiterals' fourth
    /// argument.
    /// </summary>
    public static int _g1562(string text, string word, int startIndex = 0, bool ignoreCase = true) => IndexOfOutsideLiterals(text, word, startIndex, ignoreCase);
    public static int _g1564(string text, string value, int startIndex = 0, bool caseSensitive = true) => IndexOfTextOutsideLiterals(text, value, startIndex, caseSensitive);
    public static int _g1565(string text, string word, int startIndex = 0, bool treatLettersAsCaseSensitive = true) => IndexOfNonMemberWord(text, word, startIndex, treatLettersAsCaseSensitive);
    /// <summary>
    /// Both last-index forms default startIndex to -1 and pass it on unchanged; only LastIndexOf
    /// further down rejects negative starts itself.
    /// </summary>
    public static int _g1567(string text, char value, int startIndex = -1) => LastIndexOfOutsideLiterals(text, value, startIndex);
    public static int _g1567(string text, string word, int startIndex = -1, bool caseSensitive = true) => LastIndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    public static int _g1568(string text, string word, int startIndex = -1, bool caseSensitive = true) => LastIndexOfNonMemberWord(text, word, startIndex, caseSensitive);

    // a word, char or text at a position (skipping whitespace when asked): forwards to IsNext / IsPrevious
    public static bool StartsWithAt(string text, int index, char value, bool skipWhitespace) => IsNext(text, index, value, skipWhitespace);
    /// <summary>
    /// Every method from here to IsTextBefore forwards its arguments unchanged to IsNext or
    /// IsPrevious; skipWhitespace fills the slot the numbered forms above call includeSubstrings or
    /// ignoreCase.
    /// </summary>
    public static bool StartsWithAt(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsNext(text, index, word, skipWhitespace, caseSensitive);
    public static bool IsWordStartingAt(string text, int index, char value, bool skipWhitespace) => IsNext(text, index, value, skipWhitespace);
    public static bool IsWordStartingAt(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsNext(text, index, word, skipWhitespace, caseSensitive);
    public static bool IsWordStartingAt(ReadOnlySpan<char> text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsNext(text, index, word, skipWhitespace, caseSensitive);
    public static bool IsNextToken(string text, int index, char value, bool skipWhitespace) => IsNext(text, index, value, skipWhitespace);
    public static bool IsNextToken(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsNext(text, index, word, skipWhitespace, caseSensitive);
    public static bool NextNonSpaceCharIs(string text, int index, char value, bool skipWhitespace) => IsNext(text, index, value, skipWhitespace);
    public static bool MatchesAt(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsNext(text, index, word, skipWhitespace, caseSensitive);
    public static bool IsMatchAt(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsNext(text, index, word, skipWhitespace, caseSensitive);
    public static bool StartsWithWordAt(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsNext(text, index, word, skipWhitespace, caseSensitive);
    public static bool EndsWithAt(string text, int index, char value, bool skipWhitespace) => IsPrevious(text, index, value, skipWhitespace);
    public static bool EndsWithAt(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsPrevious(text, index, word, skipWhitespace, caseSensitive);
    public static bool IsWordEndingAt(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsPrevious(text, index, word, skipWhitespace, caseSensitive);
    public static bool MatchesEndingAt(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsPrevious(text, index, word, skipWhitespace, caseSensitive);
    public static bool IsTextBefore(string text, int index, string word, bool skipWhitespace, bool caseSensitive = true) => IsPrevious(text, index, word, skipWhitespace, caseSensitive);

    // whole-word search and replace outside string and char literals
    public static int IndexOfWord(string text, string word, int startIndex, bool caseSensitive) => IndexOfWord(text, word, startIndex, false, caseSensitive);
    /// <summary>
    /// These word searches pass caseSensitive in the fourth position of IndexOfOutsideLiterals, the
    /// same slot that _g1562 fills with ignoreCase.
    /// </summary>
    public static int FindWord(string text, string word, int startIndex = 0, bool caseSensitive = true) => IndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    public static int FindIdentifier(string text, string word, int startIndex = 0, bool caseSensitive = true) => IndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    public static int IndexOfKeyword(string text, string word, int startIndex = 0, bool caseSensitive = true) => IndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    public static int IndexOfTokenOutsideStringsAndChars(string text, string word, int startIndex = 0, bool caseSensitive = true) => IndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    public static int IndexOfOutsideStrings(string text, string word, int startIndex = 0, bool caseSensitive = true) => IndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    public static int IndexOfCode(string text, char value, int startIndex = 0) => IndexOfOutsideLiterals(text, value, startIndex);
    public static int IndexOfCode(string text, string word, int startIndex = 0, bool caseSensitive = true) => IndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    public static int FindChar(string text, char value, int startIndex = 0) => IndexOfOutsideLiterals(text, value, startIndex);
    /// <summary>
    /// wholeWord chooses between the whole-word search and the plain text search; either way the
    /// case flag keeps the callee's default.
    /// </summary>
    public static int IndexOfWholeWord(string text, string word, int startIndex, bool wholeWord) => wholeWord ? IndexOfOutsideLiterals(text, word, startIndex) : IndexOfTextOutsideLiterals(text, word, startIndex);
    public static int FindLastWord(string text, string word, int startIndex = -1, bool caseSensitive = true) => LastIndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    public static int LastIndexOfWord(string text, string word, int startIndex = -1, bool caseSensitive = true) => LastIndexOfOutsideLiterals(text, word, startIndex, caseSensitive);
    public static int IndexOfPrecedingOccurrence(string text, string word, int startIndex) => LastIndexOfOutsideLiterals(text, word, startIndex);
    /// <summary>
    /// A negative start returns -1 here before the callee is reached, so a failed earlier search
    /// (-1) passed as the start gives no match.
    /// </summary>
    public static int LastIndexOf(string text, char value, int startIndex) => startIndex < 0 ? -1 : LastIndexOfOutsideLiterals(text, value, startIndex);
    public static int LastIndexOf(string text, string word, int startIndex) => startIndex < 0 ? -1 : LastIndexOfOutsideLiterals(text, word, startIndex);
    public static string ReplaceTokenOutsideStringsAndChars(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true) => ReplaceWord(text, oldValue, newValue, replaceAll, caseSensitive);
    public static string ReplaceToken(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true) => ReplaceWord(text, oldValue, newValue, replaceAll, caseSensitive);
    public static string ReplaceWholeWord(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true) => ReplaceWord(text, oldValue, newValue, replaceAll, caseSensitive);
    public static string ReplaceWholeWords(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true) => ReplaceWord(text, oldValue, newValue, replaceAll, caseSensitive);

    // text (not only whole words) outside literals
    public static int IndexOfText(string text, string value, int startIndex = 0, bool caseSensitive = true) => IndexOfTextOutsideLiterals(text, value, startIndex, caseSensitive);
    public static int IndexOfOutsideStringsAndChars(string text, string value, int startIndex = 0, bool caseSensitive = true) => IndexOfTextOutsideLiterals(text, value, startIndex, caseSensitive);
    public static int IndexOfExpression(string text, string value) => IndexOfTextOutsideLiterals(text, value);
    public static int IndexOfString(string text, string value) => IndexOfTextOutsideLiterals(text, value);
    public static int IndexOfSubstring(string text, string value, int startIndex = 0) => IndexOfTextOutsideLiterals(text, value, startIndex);
    /// <summary>
    /// True when IndexOfTextOutsideLiterals finds the value at any position, so an empty result of
    /// -1 is the only false case.
    /// </summary>
    public static bool ContainsCode(string text, string value) => IndexOfTextOutsideLiterals(text, value) > -1;
    /// <summary>
    /// Unlike ReplaceInCode and ReplaceCode below, which go to ReplaceText, this one goes to
    /// ReplaceWord.
    /// </summary>
    public static string ReplaceOutsideLiterals(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true) => ReplaceWord(text, oldValue, newValue, replaceAll, caseSensitive);
    public static string ReplaceInCode(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true) => ReplaceText(text, oldValue, newValue, replaceAll, caseSensitive);
    public static string ReplaceCode(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true) => ReplaceText(text, oldValue, newValue, replaceAll, caseSensitive);

    // the string as it is, literals included
    public static int IndexOfString(string text, string value, int startIndex, bool allowPartial, bool caseSensitive) => IndexOfWord(text, value, startIndex, allowPartial, caseSensitive);
    /// <summary>
    /// These call string.IndexOf directly, so text inside literals is matched too, and a startIndex
    /// beyond the text's length throws ArgumentOutOfRangeException.
    /// </summary>
    public static int IndexOf(string text, char value, int startIndex = 0) => text.IndexOf(value, startIndex);
    public static int IndexOf(string text, string value, int startIndex = 0, bool caseSensitive = true) => text.IndexOf(value, startIndex, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
    public static int IndexOfChar(string text, char value, int startIndex) => text.IndexOf(value, startIndex);
    /// <summary>
    /// The negative guard lets a -1 from an earlier search be passed as the start;
    /// string.LastIndexOf would throw on it.
    /// </summary>
    public static int LastIndexOfChar(string text, char value, int startIndex) => startIndex < 0 ? -1 : text.LastIndexOf(value, startIndex);
    public static int IndexOfOrdinal(string text, string value, int startIndex = 0) => StringExtensions.IndexOfOrdinal(text, value, startIndex);
    public static int LastIndexOfOrdinal(string text, string value, int startIndex) => StringExtensions.LastIndexOfOrdinal(text, value, startIndex);
    public static bool StartsWith(string text, string value) => StringExtensions.StartsWithOrdinal(text, value);
    public static bool StartsWithOrdinal(string text, string value) => StringExtensions.StartsWithOrdinal(text, value);
    public static bool CharactersAreEqual(string text, string value) => StringExtensions.StartsWithOrdinal(text, value);
    public static bool EndsWith(string text, string value) => StringExtensions.EndsWithOrdinal(text, value);
    public static bool EndsWithOrdinal(string text, string value) => StringExtensions.EndsWithOrdinal(text, value);
    public static bool ContainsOrdinal(string text, string value) => text.Contains(value, StringComparison.Ordinal);
    /// <summary>
    /// A plain ordinal replace with no literal or word handling: with replaceAll, "a.b.c" with "."
    /// to "::" becomes "a::b::c"; without it, only the first match is handed to ReplaceRange.
    /// </summary>
    public static string ReplaceAllStrings(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true)
    {
        // Case-insensitive matching is ordinal, not culture-based, so only simple case folding
        // applies.
        StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        if (replaceAll)
            return text.Replace(oldValue, newValue, comparison);
        // When the value is absent the text comes back as it is, so callers can compare the result
        // by reference or value to see whether anything changed.
        int index = text.IndexOf(oldValue, comparison);
        return index == -1 ? text : StringExtensions.ReplaceRange(text, index, oldValue.Length, newValue);
    }
    public static string ReplaceAll(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive = true) => ReplaceAllStrings(text, oldValue, newValue, replaceAll, caseSensitive);
    public static string ReplaceAt(string text, int index, int length, string value) => StringExtensions.ReplaceRange(text, index, length, value);
    public static string ReplaceRange(string text, int index, int length, string value) => StringExtensions.ReplaceRange(text, index, length, value);
    public static string ReplaceSubstring(string text, int index, int length, string value) => StringExtensions.ReplaceRange(text, index, length, value);
    public static string ReplaceAtArea(string text, int index, int length, string value) => StringExtensions.ReplaceRange(text, index, length, value);
    public static string ReplaceAtArea(string text, int index, char value) => StringExtensions.ReplaceCharAt(text, index, value);
    /// <summary>
    /// An out-of-range index, including the -1 of a failed search, yields '\0' instead of throwing,
    /// so CharAt(text, IndexOf(...)) needs no check.
    /// </summary>
    public static char CharAt(string text, int index) => index > -1 && index < text.Length ? text[index] : '\0';

    // splitting, whitespace and characters around a position
    public static List<string> SplitTopLevel(string input, char delimiter, bool ignoreParenAndChevron = false) => SplitOutsideBrackets(input, delimiter, ignoreParenAndChevron);
    public static List<string> SplitOutsideGroups(string input, char delimiter, bool ignoreParenAndChevron = false) => SplitOutsideBrackets(input, delimiter, ignoreParenAndChevron);
    public static List<string> Split(string input, char delimiter, bool ignoreParenAndChevron = false) => SplitOutsideBrackets(input, delimiter, ignoreParenAndChevron);
    public static string GetLeftWhitespace(string text) => GetLeadingWhitespace(text);
    public static string LeadingWhitespace(string text) => GetLeadingWhitespace(text);
    public static string GetIndentation(string text) => GetLeadingWhitespace(text);
    /// <summary>
    /// A line that starts with the exact indent loses just that prefix; otherwise all its leading
    /// whitespace goes, so with indent "    " the line "  x" becomes "x".
    /// </summary>
    public static string Unindent(string line, string indent) => line.StartsWith(indent, StringComparison.Ordinal) ? line.Substring(indent.Length) : line.TrimStart();
    public static string RemoveSpaces(string text) => StringExtensions.RemoveAllSpaces(text);
    /// <summary>
    /// char.IsWhiteSpace also matches tabs and line breaks, which a removal of spaces alone would
    /// keep.
    /// </summary>
    public static string RemoveWhitespace(string text) => string.Concat(text.Where(c => !char.IsWhiteSpace(c)));
    public static void Tidy(ref string text) => CollapseSpaces(ref text);
    public static string KeepOnly(string text, string allowedChars) => KeepOnlyChars(text, allowedChars);
    public static string Replicate(int count, string value) => Repeat(count, value);
    public static string Capitalize(string input) => CapitalizeFirst(input);
    public static char NextCharFrom(string text, int startIndex) => NextNonWhitespaceChar(text, startIndex);
    public static char NextNonSpaceChar(string text, int startIndex) => NextNonWhitespaceChar(text, startIndex);
    public static char GetNextNonSpaceChar(string text, int startIndex) => NextNonWhitespaceChar(text, startIndex);
    public static char GetNextNonSpaceCharacter(string text, int startIndex) => NextNonWhitespaceChar(text, startIndex);
    public static int GetNextNonSpaceIndex(string text, int startIndex) => NextNonWhitespaceIndex(text, startIndex);
    public static char PreviousCharFrom(string text, int startIndex) => PreviousNonWhitespaceChar(text, startIndex);
    public static char PreviousNonSpaceChar(string text, int startIndex) => PreviousNonWhitespaceChar(text, startIndex);
    public static char GetPreviousNonSpaceCharacter(string text, int startIndex) => PreviousNonWhitespaceChar(text, startIndex);

    // literals and comments
    public static int FindStringLiteralEnd(string text, int start) => FindStringEnd(text, start);
    public static int FindCharEnd(string text, int index) => FindCharLiteralEnd(text, index);
    public static bool IsInsideLiteral(string text, int position) => IsInLiteral(text, position);
    public static bool IsStringLiteral(string text) => IsStringLiteralExpression(text);
    public static bool IsComment(string text, int index, CommentStyle style, bool skipWhitespace, bool caseSensitive = true) => IsNext(text, index, "//", skipWhitespace, caseSensitive) || IsNext(text, index, "/*", skipWhitespace, caseSensitive);

    /// <summary>
    /// Decides whether the index lies inside a block comment that opens before it, or after a line
    /// comment on its own line, walking the block comments from the start of the text.
    /// </summary>
    public static bool IsInJavaComment(string text, int index)
    {
        // The start of the index's line: the character after the last '\n' before the index, or 0
        // on the first line.
        int lineStart = index > 0 ? text.LastIndexOf('\n', index - 1) + 1 : 0;
        // The first "//" outside literals from that line start; one found at or after the index
        // can never satisfy the final test.
        int lineComment = IndexOfTextOutsideLiterals(text, "//", lineStart);
        int open = -1;
        while ((open = IndexOfTextOutsideLiterals(text, "/*", open + 1)) > -1 && open < index)
        {
            if (lineComment > -1 && lineComment < open)
                break;
            int close = text.IndexOf("*/", open + "/*".Length, StringComparison.Ordinal);
            if (close == -1 || close + 1 >= index)
                return true;
            if (lineComment > -1 && lineComment < close)
                lineComment = IndexOfTextOutsideLiterals(text, "//", close + "*/".Length);
            // The next opener is searched from the end of this comment, so openers inside it are
            // skipped.
            open = close;
        }
        // With no enclosing block comment, only a "//" earlier on the same line puts the index in
        // a comment, as for "note" in "x = 1; // note".
        return lineComment > -1 && lineComment < index;
    }

    // a comparison operator outside literals (generic brackets are not taken for '<' and '>')
    public static bool IsInequality(string text)
    {
        // The '<' and '>' operators need spaces on both sides, so "List<String>" does not match,
        // and neither does an unspaced "a<b".
        foreach (string op in new[] { "==", "!=", "<=", ">=", " < ", " > " })
        {
            if (IndexOfTextOutsideLiterals(text, op) > -1)
                return true;
        }
        return false;
    }

    // the whole word nearest to the index (the text before it may have changed length)
    public static int IndexOfNear(string text, string word, int index, bool caseSensitive = true)
    {
        // Whole-word matches come in rising order, so distances to the index fall until a match
        // passes it and then grow: matches at 3, 20 and 40 with index 18 go 15, 2, then 22, and
        // the result is 20.
        int nearest = -1;
        int next = -1;
        while ((next = IndexOfOutsideLiterals(text, word, next + 1, caseSensitive)) > -1)
        {
            // The >= keeps the earlier match on a tie and stops the scan as soon as a match is no
            // nearer.
            if (nearest != -1 && Math.Abs(next - index) >= Math.Abs(nearest - index))
                break;
            nearest = next;
        }
        return nearest;
    }

    // the identifier starting at the index, or ending the text when the index is negative
    public static string GetWord(string text, int index)
    {
        // A negative index starts at the end of the text without its trailing whitespace;
        // "foo(bar) baz  " gives start 12, and the walk back stops at the space at 8, returning
        // "baz".
        int start = index < 0 ? text.TrimEnd().Length : index;
        int end = start;
        if (index < 0)
        {
            while (start > 0 && (char.IsLetterOrDigit(text[start - 1]) || text[start - 1] == '_'))
                start--;
        }
        else
        {
            // A non-negative index reads forwards from it, so an index on a non-identifier
            // character returns "".
            while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
                end++;
        }
        return text.Substring(start, end - start);
    }

    // "Map<K, V>" -> "Map", "K", "V"
    public static void GetGenericTypeParameters(string typeName, out string type, out string key, out string value)
    {
        // The first '<' and the last '>' bound the arguments; "List<String>" gives type "List",
        // key "String" and value "", and a name without brackets is returned trimmed with both out
        // values "".
        int open = typeName.IndexOf('<');
        int close = typeName.LastIndexOf('>');
        if (open == -1 || close < open)
        {
            type = typeName.Trim();
            key = "";
            value = "";
            return;
        }
        type = typeName.Substring(0, open).Trim();
        // Splitting with SplitOutsideBrackets keeps a comma inside a nested argument from
        // splitting it.
        List<string> arguments = SplitOutsideBrackets(typeName.Substring(open + 1, close - open - 1), ',');
        key = arguments[0].Trim();
        value = arguments.Count > 1 ? arguments[1].Trim() : "";
    }

    // the operand after an operator: up to the first top-level ')', ']', '}', ';', ',', '?', ':' or logical/comparison operator
    public static string GetSimpleExpressionAfterOperator(string text, int index, OperatorParseOptions options)
    {
        // depth counts open brackets of any kind, so a closing bracket only ends the operand when
        // it closes something opened before the index.
        int depth = 0;
        int i = index;
        for (; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '"')
            {
                int end = FindStringEnd(text, i);
                // An unterminated string literal makes the rest of the text the operand.
                if (end == -1)
                    return text.Substring(index);
                i = end;
            }
            else if (c == '\'' && FindCharLiteralEnd(text, i) > -1)
                i = FindCharLiteralEnd(text, i);
            else if (c == '(' || c == '[' || c == '{')
                depth++;
            else if (depth > 0 && (c == ')' || c == ']' || c == '}'))
                depth--;
            else if (depth == 0 && ")]};,?:".IndexOf(c) > -1)
                break;
            else if (depth == 0 && i + 1 < text.Length && (text[i + 1] == '=' && "=!<>".IndexOf(c) > -1 || c == text[i + 1] && (c == '&' || c == '|')))
                break;
        }
        return text.Substring(index, i - index);
    }

    // ".javaName" at the index -> ".csName"; with an argument count, only a call with that many arguments
    public static bool ReplaceMemberAccessSymbol(ref string code, int index, string javaName, string csName, int argumentCount = -1)
    {
        // The index must be on the dot itself, and the match does not skip whitespace before
        // ".javaName".
        if (!IsNext(code, index, "." + javaName, false))
            return false;
        if (argumentCount > -1)
        {
            // The first non-whitespace character after the name must be '(', and CountArguments
            // (-1 when unclosed) must equal the wanted count.
            int open = NextNonWhitespaceIndex(code, index + 1 + javaName.Length);
            if (open == -1 || code[open] != '(' || CountArguments(code, open) != argumentCount)
                return false;
        }
        // Only the name after the dot is replaced, so "s.length()" with index 1 and "Length" keeps
        // its dot and brackets: "s.Length()".
        code = StringExtensions.ReplaceRange(code, index + 1, javaName.Length, csName);
        return true;
    }

    // "list.get(i)" at the index -> "list[i]"
    public static bool ConvertGetMethodToIndexer(ref string code, string objectName, int index, string methodName)
    {
        string call = objectName + "." + methodName;
        if (!IsNext(code, index, call, false))
            return false;
        int open = NextNonWhitespaceIndex(code, index + call.Length);
        // Exactly one argument is required, so "list.get()" or a two-argument get is left as it
        // is.
        if (open == -1 || code[open] != '(' || CountArguments(code, open) != 1)
            return false;
        int close = PatternMatchingHelperMethods.FindClosingBracket(code, open);
        // The replaced range runs from the object name through the closing ')', so "list.get(i +
        // 1)" at 0 becomes "list[i + 1]" with its argument trimmed.
        code = StringExtensions.ReplaceRange(code, index, 1 + close - index, objectName + "[" + code.Substring(open + 1, close - open - 1).Trim() + "]");
        return true;
    }

    // "map.put(k, v)" -> "map[k] = v"
    public static bool ConvertSetMethodToIndexer(ref string code, string objectName, string methodName)
    {
        // Unlike the get form, no index is given: the first occurrence of the call outside
        // literals is taken, so "map.put(k, v);" becomes "map[k] = v;".
        List<string> arguments = FindCallArguments(code, objectName + "." + methodName + "(", out int index, out int close);
        if (arguments == null || arguments.Count != 2)
            return false;
        code = StringExtensions.ReplaceRange(code, index, 1 + close - index, objectName + "[" + arguments[0].Trim() + "] = " + arguments[1].Trim());
        return true;
    }

    // "list.ensureCapacity(n)" -> "list.Capacity = n"
    public static bool ConvertSetMethodToProperty(ref string code, string objectName, string methodName, string propertyName)
    {
        List<string> arguments = FindCallArguments(code, objectName + "." + methodName + "(", out int index, out int close);
        // A blank argument is rejected so that an empty call is not turned into an assignment with
        // nothing on its right.
        if (arguments == null || arguments.Count != 1 || arguments[0].Trim().Length == 0)
            return false;
        code = StringExtensions.ReplaceRange(code, index, 1 + close - index, objectName + "." + propertyName + " = " + arguments[0].Trim());
        return true;
    }

    /// <summary>
    /// Finds the first occurrence of call (which ends with its '(') outside literals and returns
    /// its top-level arguments, or null when the call is absent or its bracket never closes.
    /// </summary>
    static List<string> FindCallArguments(string code, string call, out int index, out int close)
    {
        close = -1;
        index = IndexOfOutsideLiterals(code, call);
        if (index == -1)
            return null;
        // call.Length - 1 is the position of the call's own '(', where the bracket match starts.
        close = PatternMatchingHelperMethods.FindClosingBracket(code, index + call.Length - 1);
        if (close == -1)
            return null;
        return SplitOutsideBrackets(code.Substring(index + call.Length, close - index - call.Length), ',');
    }

    static int CountArguments(string code, int open)
    {
        int close = PatternMatchingHelperMethods.FindClosingBracket(code, open);
        if (close == -1)
            return -1;
        string arguments = code.Substring(open + 1, close - open - 1);
        // -1 for an unclosed bracket, 0 for blank brackets, otherwise the top-level comma count
        // plus one, so "(a, f(b, c))" counts 2.
        return arguments.Trim().Length == 0 ? 0 : SplitOutsideBrackets(arguments, ',').Count;
    }
}

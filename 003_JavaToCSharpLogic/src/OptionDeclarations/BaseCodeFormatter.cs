/*
 * Static helpers for formatting converted code. They provide the language picked from the
 * ProductInfo flags, the indent width, and thin wrappers over StringHelper, IdentifierHelper and
 * PatternMatchingHelperMethods for bracket matching, splitting and identifier lookups. The tab
 * size is shared static state: a positive value from SetTabSize replaces BaseOptions.TabSize in
 * FormatTabSize and so in CalculateTabs, until SetTabSize is called with zero or less. The name
 * helpers change only the case of the first letter.
 */
using System.Collections.Generic;

namespace OptionDeclarations
{
    // Formatter state and text helpers the statement-breaking options (BaseOptions) use: the language of the code
    // being formatted, the indent size, and bracket/word/literal-aware text operations.
    public static class BaseCodeFormatter
    {
        public enum Language
        {
            CSHARP,
            VBNET,
            CPLUSPLUS,
            PYTHON
        }

        /// <summary>
        /// Python is checked first, then VB, then C++, with C# as the fallback, so when several
        /// flags are set the earlier one wins.
        /// </summary>
        public static Language CodeLanguage => ProductInfo.TargetIsPython ? Language.PYTHON : ProductInfo.TargetIsVB ? Language.VBNET : ProductInfo.TargetIsCPlus ? Language.CPLUSPLUS : Language.CSHARP;

        /// <summary>
        /// -1 means the size is unset; any value of zero or less falls back to BaseOptions.TabSize.
        /// </summary>
        private static int tabSize = -1;

        public static void SetTabSize(int size) => tabSize = size;

        // one indent level in spaces (leading spaces become tabs in CalculateTabs)
        public static string FormatTabSize => new string(' ', tabSize > 0 ? tabSize : BaseOptions.TabSize);

        public static string CalculateTabPrefix(string text) => StringHelper.GetLeadingWhitespace(text);

        // the leading indent of text with each indent level as a tab when the option asks for tabs
        public static string CalculateTabs(string text)
        {
            // When the option is off, the text is returned unchanged, leading spaces included.
            if (!BaseOptions.LeadingWhiteSpaceTabs)
                return text;

            string indent = FormatTabSize;
            int start = 0;
            string tabs = "";
            // Each pass consumes either a tab or one full indent of spaces: with a size of 4, a
            // tab followed by six spaces and "x" becomes two tabs, two spaces and "x".
            while (true)
            {
                if (start < text.Length && text[start] == '\t')
                {
                    tabs += "\t";
                    start++;
                }
                else if (string.CompareOrdinal(text, start, indent, 0, indent.Length) == 0)
                {
                    tabs += "\t";
                    start += indent.Length;
                }
                else
                    break;
            }
            return tabs + text.Substring(start);
        }

        public static string GetText(int count, string value) => StringHelper.Repeat(count, value);

        public static string GetLowerCaseTextWithNoSpaces(string text) => text.Replace(" ", "").Replace("\t", "").ToLowerInvariant();

        public static bool IsValidNameFormat(string name) => IdentifierHelper.IsValidIdentifier(name);

        /// <summary>
        /// Types and methods share TryFormatName, which qualifies nothing and only changes the case
        /// of the first letter.
        /// </summary>
        public static bool TryGetFullyQualifiedType(string name, bool pascalCase, out string fullyQualifiedName) => TryFormatName(name, pascalCase, out fullyQualifiedName);

        public static bool TryGetFullyQualifiedMethod(string name, bool pascalCase, out string fullyQualifiedName) => TryFormatName(name, pascalCase, out fullyQualifiedName);

        // locals are camel case
        public static bool TryGetFullyQualifiedLocal(string name, out string fullyQualifiedName) => TryFormatName(name, false, out fullyQualifiedName);

        private static bool TryFormatName(string name, bool pascalCase, out string formattedName)
        {
            // Set before the checks, so a rejected name is passed back unchanged.
            formattedName = name;
            if (name.Length == 0 || !char.IsLetter(name[0]))
                return false;
            // With pascalCase, "myType" gives "MyType" and true, while "MyType" gives itself and
            // false, so the result means the name changed, not that it is valid.
            formattedName = (pascalCase ? char.ToUpperInvariant(name[0]) : char.ToLowerInvariant(name[0])) + name.Substring(1);
            return formattedName != name;
        }

        public static int IndexOf(string text, char value, int startIndex) => StringHelper.IndexOfOutsideLiterals(text, value, startIndex);

        public static List<string> SplitText(string text, char delimiter, bool ignoreParenAndChevron) => StringHelper.SplitOutsideBrackets(text, delimiter, ignoreParenAndChevron);

        public static int GetClosingDelimiterPosition(string text, int openingPosition) => PatternMatchingHelperMethods.FindClosingBracket(text, openingPosition);

        public static int GetOpeningDelimiterPosition(string text, int closingPosition) => PatternMatchingHelperMethods.FindOpeningBracket(text, closingPosition);

        // the '<' of the '>' at closingPosition
        public static int GetOppositeOpeningDelimiterPosition(string text, int closingPosition) => PatternMatchingHelperMethods.FindOpeningGenericBracket(text, closingPosition);

        public static int GetParenthesesDepth(string text, int position) => PatternMatchingHelperMethods.GetNestingLevel(text, position);

        public static string GetTextBetweenStrings(string text, int openingPosition, int closingPosition) => PatternMatchingHelperMethods.GetBracketContents(text, openingPosition, closingPosition);

        // the word ending at position (-1: the end of the text) and the qualified identifier ending there
        public static string FormatFirstWordFromText(string text, int position) => IdentifierHelper.GetIdentifierBefore(text, position);

        public static string GetLastIdentifierFromText(string text, int position) => IdentifierHelper.GetQualifiedIdentifierBefore(text, position);

        // the first non-space character from position on, and the last one up to position
        public static char GetPreviousCommentEndPosition(string text, int position) => StringHelper.NextNonWhitespaceChar(text, position);

        public static char GetPreviousCommentBeginPosition(string text, int position) => StringHelper.PreviousNonWhitespaceChar(text, position);
    }
}

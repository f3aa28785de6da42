using System.Collections.Generic;

namespace JavaToCSharp
{
    /// <summary>Conditional expressions whose branches C# types differently from Java.</summary>
    internal static class Ternaries
    {
        // Java boxes "c ? null : 5" to Integer; C# finds no type for it, so the null gets the wrapper type
        public static void Fix(ref string line)
        {
            int questionIndex = -1;
            // The search resumes after each '?', so every conditional on the line is examined
            // once, even after text is inserted.
            while ((questionIndex = StringHelper.IndexOfCode(line, "?", questionIndex + 1, true)) > -1)
            {
                int colonIndex = global::JavaToCSharpLogic.ExpressionHelperClass.FindTernaryColon(line, questionIndex);
                // A '?' with no matching colon, such as a generic wildcard, is skipped.
                if (colonIndex == -1)
                    continue;

                global::JavaToCSharpLogic.ExpressionHelperClass.FindTernaryElseEnd(line, colonIndex, out int elseEnd);
                string truePart = line.Substring(questionIndex + 1, colonIndex - questionIndex - 1).Trim();
                // The else part runs from after the colon through elseEnd inclusive; it is empty
                // when no end is found.
                string falsePart = elseEnd > colonIndex ? line.Substring(colonIndex + 1, elseEnd - colonIndex).Trim() : "";

                string wrapper;
                if (truePart == "null" && (wrapper = WrapperOfLiteral(falsePart)).Length > 0)
                    line = StringExtensions.ReplaceAt(line, line.IndexOf("null", questionIndex + 1), "null".Length, "(" + wrapper + ")null");
                else if (falsePart == "null" && (wrapper = WrapperOfLiteral(truePart)).Length > 0)
                    line = StringExtensions.ReplaceAt(line, line.IndexOf("null", colonIndex + 1), "null".Length, "(" + wrapper + ")null");
            }
        }

        private static string WrapperOfLiteral(string literal)
        {
            if (literal == "true" || literal == "false")
                return "Boolean";
            // Length > 2 accepts "'a'" but not "''".
            if (literal.Length > 2 && literal[0] == '\'' && literal[^1] == '\'')
                return "Character";

            string number = literal.StartsWith('-') ? literal[1..] : literal;
            if (number.Length == 0 || !char.IsDigit(number[0]))
                return "";
            // Prefixes are tested before suffixes because 'd', 'e' and 'f' are hex digits; "0xFF"
            // would otherwise read as Float.
            if (number.StartsWith("0x") || number.StartsWith("0X") || number.StartsWith("0b") || number.StartsWith("0B"))
                return number.EndsWith('L') || number.EndsWith('l') ? "Long" : "Integer";
            if (number.EndsWith('L') || number.EndsWith('l'))
                return "Long";
            if (number.EndsWith('f') || number.EndsWith('F'))
                return "Float";
            if (number.EndsWith('d') || number.EndsWith('D') || number.Contains('.') || number.Contains('e') || number.Contains('E'))
                return "Double";
            // Only digits and underscores remain valid here, e.g. "1_000" gives Integer; anything
            // else gives "".
            foreach (char c in number)
            {
                if (!char.IsDigit(c) && c != '_')
                    return "";
            }
            return "Integer";
        }
    }

    /// <summary>Prepares the line list before the cleanup pass.</summary>
    internal static class TextPreprocessor
    {
        // block and Javadoc comments become line and XML doc comments first (code after a comment end goes on a line of its own)
        public static void Process(List<string> lines) => JavadocCommentConverter.ConvertComments(lines);
    }
}

namespace LorriVik.JavaToCSharpLogic
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    // The LineSearch, LineTools and JScope names callers use.
    public static partial class BlockHelper
    {
        // index of the first non-blank line at or after startLine (skipping comment-only lines if asked), or -1
        internal static int NextCodeLine(IReadOnlyList<string> lines, int startLine, bool skipComments)
        {
            // A negative start is read as 0.
            for (int i = System.Math.Max(startLine, 0); i < lines.Count; i++)
            {
                string trimmed = lines[i].Trim();
                if (trimmed.Length == 0)
                    continue;
                // Lines starting with '*' are taken as the inside of a block comment.
                if (skipComments && (trimmed.StartsWith("//") || trimmed.StartsWith("/*") || trimmed.StartsWith('*')))
                    continue;
                return i;
            }
            return -1;
        }

        internal static int NextCodeLineIndex(IReadOnlyList<string> lines, int startLine) => NextCodeLine(lines, startLine, true);
        public static bool IsFollowedByBlock(string line, IReadOnlyList<string> lines, int lineNumber) => HasBracketBody(line, lines, lineNumber);
        public static int FindEndBrace(IReadOnlyList<string> lines, int startLine) => FindBlockEnd(lines, startLine);
        internal static void SkipBody(ref string line, List<string> lines, int lineNumber) => IgnoreStatement(ref line, lines, lineNumber);
        internal static void Remove(List<string> lines, int lineNumber) => IgnoreBody(lines, lineNumber);

        // the operands on either side of the operator that starts (left) or ends (right) at the index
        internal static string GetLeftOperand(string line, int operatorStart, global::JavaToCSharpLogic.OperatorLevel level) => global::JavaToCSharpLogic.ExpressionBoundaries.GetValueBefore(line, operatorStart, level);
        /// <summary>
        /// operatorEnd is the operator's last character, so the value starts one after it.
        /// </summary>
        internal static string GetRightOperand(string line, int operatorEnd, global::JavaToCSharpLogic.OperatorLevel level) => global::JavaToCSharpLogic.ExpressionBoundaries.GetValueAfter(line, operatorEnd + 1, level);

        // trailing whitespace and stray carriage returns
        internal static void Normalize(ref string line) => line = line.Replace("\r", "").TrimEnd();

        // a '\0' marks the end of the input: the line is cut there
        internal static bool ReachedEnd(ref string line)
        {
            // Nothing after the '\0' is kept.
            int end = line.IndexOf('\0');
            if (end < 0)
                return false;
            line = line.Substring(0, end);
            return true;
        }

        // Java try-with-resources "try (Resource r = ...)" -> C# "using (Resource r = ...)"; followed by catch or finally, the using
        // statement (which has no such clauses) goes into a try block: "try { using (...) { ... } } catch ..."
        internal static void PrepareUsing(ref string line, List<string> lines, int lineIndex)
        {
            int start = line.Length - line.TrimStart().Length;
            // Only "try" followed by '(' directly or after spaces is taken; "try {" is left alone.
            if (!(string.CompareOrdinal(line, start, "try", 0, 3) == 0 && line.Length > start + 3 && (line[start + 3] == '(' || (line[start + 3] == ' ' && line.Substring(start + 3).TrimStart().StartsWith('(')))))
                return;
            string indent = line.Substring(0, start);
            // The '(' is dropped because "using (" supplies it: "try (R r = f()) {" -> "using (R r
            // = f()) {".
            line = indent + "using (" + line.Substring(start + 3).TrimStart().Substring(1);
            int end = FindBlockEnd(lines, lineIndex);
            if (end < 0)
                return;
            string clause = lines[end].Trim().Substring(1).TrimStart(); // after the block's '}', else the next code line
            int nextLine = NextCodeLine(lines, end + 1, true);
            // Without catch or finally, the using statement stands alone and the block stays as it
            // is.
            if (!Regex.IsMatch(clause.Length > 0 ? clause : nextLine < 0 ? "" : lines[nextLine].Trim(), @"^(catch|finally)\b"))
                return;
            // The body moves one tab deeper, as it now sits inside the try block.
            for (int i = lineIndex + 1; i <= end; i++)
                lines[i] = "\t" + lines[i];
            // The using block's '}' keeps its own line; the clause moves after the try block's "}
            // ".
            lines[end] = indent + "\t}";
            lines.Insert(end + 1, (indent + "} " + clause).TrimEnd());
            // The lines after the header are inserted last, so end + 1 above was still the right
            // index.
            lines.Insert(lineIndex + 1, indent + "{");
            lines.Insert(lineIndex + 2, "\t" + line);
            // The result is "try", "{", the using header, the body, "}", then "} catch ...".
            line = indent + "try";
        }

        // empty statements and spaces before the statement terminator
        internal static void CleanStatement(ref string line)
        {
            string trimmed = line.TrimEnd();
            // Lines starting with "for" are left alone, since their ';' separate header parts
            // ("for (;;)").
            if (!trimmed.EndsWith(';') || trimmed.TrimStart().StartsWith("for"))
                return;
            // "x();;" -> "x();".
            while (trimmed.EndsWith(";;"))
                trimmed = trimmed.Substring(0, trimmed.Length - 1);
            int terminator = trimmed.Length - 1;
            string statement = trimmed.Substring(0, terminator).TrimEnd();
            // A line of only ";" stays as it is. Indentation is kept because only the end was
            // trimmed, and "x() ;" -> "x();".
            if (statement.Length > 0)
                line = statement + ";";
        }

        // "new Type(...) {" : an instance of an anonymous class
        internal static bool IsAnonymousInstantiation(string line)
        {
            // "new" must stand as a whole word: "new Foo(x) {" is true, "new Foo(x);" is false.
            int newIndex = StringHelper.IndexOfWord(line, "new", 0, true);
            if (newIndex < 0)
                return false;
            int open = line.IndexOf('(', newIndex);
            if (open < 0)
                return false;
            int close = PatternMatchingHelperMethods.FindClosingBracket(line, open);
            return close > -1 && line.Substring(close + 1).TrimStart().StartsWith('{');
        }

        // the line of the '}' that closes the block opened at or after startLine
        public static int GetCloseCurlyBraceSkipStringsCommentsMetaStatements(IReadOnlyList<string> lines, int startLine) => FindBlockEnd(lines, startLine);

        // marks the lines of the block opened at or after startLine, through its closing brace, as removed
        internal static void RemoveScopeStartingAt(List<string> lines, int startLine)
        {
            int end = FindBlockEnd(lines, startLine);
            if (end < 0)
                return;
            // Lines become "ignore" rather than being removed, so the indexes of later lines stay
            // valid.
            for (int i = startLine; i <= end; i++)
                lines[i] = "ignore";
        }

        internal static bool TryFindLine(IReadOnlyList<string> lines, List<string> delimiters, int startLine, bool startsWith, bool contains, out int foundLine, bool ignoreForLoop) => FindLine(lines, delimiters, startLine, startsWith, contains, out foundLine, ignoreForLoop);
    }
}

/*
 * Rewrites Java source one line at a time toward the selected target language, and Process drives
 * the whole pass. It splits the text into a line list. For each line it normalises tabs and
 * comments, then joins statements that span lines or marks lines for splitting through
 * FindLineSplit and SwitchConverter. It then applies text rewrites such as comparison spacing,
 * keyword escaping, type, method and wrapper-type mapping, and java.lang cleanup. Helpers edit the
 * shared list: consumed lines are set to "ignore" and skipped later, and inserted lines are
 * visited by the same loop. Text blocks wait in a static dictionary under generated keys until
 * RestoreTextBlocks expands them and Reset clears them.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JavaToCSharp
{
    public static partial class CleanupPass
    {
        /// <summary>
        /// Maps each Java wrapper class name to the fully spelled System.Nullable form that
        /// ConvertWrapperTypes writes when the name is used as a type. Byte maps to sbyte because
        /// Java bytes are signed. The keys also drive the scan loop in ConvertWrapperTypes, so a
        /// name added here becomes convertible there.
        /// </summary>
        private static readonly Dictionary<string, string> nullableWrapperTypes;
        /// <summary>
        /// Holds every target keyword that EscapeKeywords prefixes with '@' wherever it appears
        /// outside literals. The static constructor fills it once, so its contents are fixed for
        /// the life of the process.
        /// </summary>
        private static readonly HashSet<string> keywordsToEscape = [];
        /// <summary>
        /// Single-argument parse calls and their C# replacements. ConvertWrapperTypes walks these
        /// keys, and its radix switch lists the same four names, so a two-argument call with a
        /// literal radix is rewritten only for a key that the switch also names.
        /// </summary>
        private static readonly Dictionary<string, string> parseMethodReplacements;
        /// <summary>
        /// Shared across all Process calls: each generated key maps to the output lines of one
        /// converted text block. Entries pile up until Reset. New keys are numbered from the
        /// current Count, so after a clear the numbering restarts at zero and text still holding an
        /// old key no longer finds a block.
        /// </summary>
        private static readonly Dictionary<string, List<string>> textBlocks = [];
        /// <summary>
        /// Paired with otherModifiers in FixModifierOrder: whenever one of these access modifiers
        /// comes right after static, final or abstract, it is moved in front of that modifier.
        /// </summary>
        private static readonly List<string> accessModifiers = [JavaKeywords.Public, JavaKeywords.Protected, JavaKeywords.Private];
        private static readonly List<string> otherModifiers = [JavaKeywords.Static, JavaKeywords.Final, JavaKeywords.Abstract];
        /// <summary>
        /// The characters at which the final scan of FindLineSplit stops. Quotes start literals it
        /// skips over, ';' and braces are split candidates, and '[' and '(' start groups it jumps
        /// over as a whole.
        /// </summary>
        private static readonly char[] scanCharacters = ['"', '\'', ';', '}', '{', '[', '('];

        /// <summary>
        /// Runs once before the class is first used. keywordsToEscape becomes a set difference,
        /// target keywords minus source keywords, so words reserved in both sets are never given an
        /// '@'.
        /// </summary>
        static CleanupPass()
        {
            foreach (string keyword in ReservedWords.TargetKeywords)
            {
                if (!ReservedWords.SourceKeywords.Contains(keyword))
                    keywordsToEscape.Add(keyword);
            }

            // Only these four parse methods go through the argument-aware parse loop.
            // Boolean.parseBoolean, Double.parseDouble and Float.parseFloat are handled by plain
            // word replacement in ConvertWrapperTypes instead.
            parseMethodReplacements = new Dictionary<string, string>
            {
                { "Byte.parseByte", "sbyte.Parse" },
                { "Integer.parseInt", "int.Parse" },
                { "Long.parseLong", "long.Parse" },
                { "Short.parseShort", "short.Parse" }
            };

            nullableWrapperTypes = new Dictionary<string, string>
            {
                { "Character", "System.Nullable<char>" },
                { "Float", "System.Nullable<float>" },
                { "Boolean", "System.Nullable<bool>" },
                { "Double", "System.Nullable<double>" },
                { "Integer", "System.Nullable<int>" },
                { "Long", "System.Nullable<long>" },
                { "Short", "System.Nullable<short>" },
                { "Byte", "System.Nullable<sbyte>" }
            };
        }

        /// <summary>
        /// Clears all stored text blocks. Call it only once their keys have been expanded by
        /// RestoreTextBlocks: afterwards those keys resolve to nothing, and the next block reuses
        /// the name ConvTextBlockTemp0.
        /// </summary>
        internal static void Reset() => textBlocks.Clear();

        /// <summary>
        /// Every Insert targets the same index, so each new import pushes the earlier ones down.
        /// The ten lines end up in reverse call order, java.util.stream.* first and java.io.* last,
        /// starting at insertIndex. Process uses this after a module import line and at the top of
        /// an implicit class.
        /// </summary>
        private static void InsertImplicitImports(List<string> lines, int insertIndex)
        {
            lines.Insert(insertIndex, "import java.io.*;");
            lines.Insert(insertIndex, "import java.math.*;");
            lines.Insert(insertIndex, "import java.net.*;");
            lines.Insert(insertIndex, "import java.nio.file.*;");
            lines.Insert(insertIndex, "import java.util.*;");
            lines.Insert(insertIndex, "import java.util.concurrent.*;");
            lines.Insert(insertIndex, "import java.util.function.*;");
            lines.Insert(insertIndex, "import java.util.prefs.*;");
            lines.Insert(insertIndex, "import java.util.regex.*;");
            lines.Insert(insertIndex, "import java.util.stream.*;");
        }

        /// <summary>
        /// Converts the source line by line and returns the lines joined with CRLF, or an empty
        /// string as soon as AppCore.cancelAllConversion is seen. convertedLineCount receives the
        /// final number of lines minus blank lines and whole-line comment lines. With stopAtEnd,
        /// LineTools.ReachedEnd can stop further rewriting of a line. fileName only labels log
        /// entries, and skipKeywordEscaping turns off the '@' prefixing of target keywords.
        /// </summary>
        public static string Process(string source, out int convertedLineCount, bool stopAtEnd, bool isSnippet, string fileName, bool skipKeywordEscaping = false)
        {
            // The tick count taken here is compared at the end for the "CP" duration log entry.
            // That entry is written only on the path that does not wrap the output in an implicit
            // class.
            int startTime = Environment.TickCount;
            convertedLineCount = 0;

            // Source-wide preparation runs before the text is split, so it can act across line
            // breaks. The per-line user replacements below then see the split lines.
            CustomReplacer.PrepareSource(ref source);

            List<string> lines = StringHelper.SplitLines(source);

            // User-defined replacements run line by line and skip empty lines. A line is written
            // back only when ApplyToLine reports that it changed something.
            if (UserSettings.CustomReplacements.Count > 0)
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    if (lines[i].Length > 0)
                    {
                        string line = lines[i];
                        if (CustomReplacer.ApplyToLine(ref line))
                        {
                            lines[i] = line;
                        }
                    }
                }
            }

            // Preprocesses the whole list in place before the main loop, so every later step sees
            // the preprocessed text.
            TextPreprocessor.Process(lines);

            StringBuilder sb = new(source.Length);
            int removedLines = 0;
            int commentsLines = 0;
            bool insertedCaseOrLabel = false;
            bool needsImplicitClass = false;
            // Holds the leading whitespace of each brace FindLineSplit has seen opened: it is
            // pushed on '{' and popped on '}'. SwitchConverter.SplitLine receives the same stack.
            Stack<string> indentStack = [];
            // While true, the previous code line was judged incomplete and sits in
            // combinedLineParts. The next non-blank code line is appended to it after one space,
            // and whole-line comments in between are dropped.
            bool _fixingMultipleLines = false;
            string combinedLineParts = "";
            bool withinSwitchExpression = false;
            // Counts the following lines that SwitchConverter.SplitLine has already produced in
            // finished form. While it is above zero, each line skips the first group of rewrites
            // and the count drops by one.
            int javaSwitchPatternCount = 0;
            // Comment markers are rewritten only when the source and target line-comment strings
            // differ.
            bool insertCSharpInterface = Comments.SourceLineComment != Comments.TargetLineComment;
            bool insertLogProcess = ProcessLog.Enabled;
            // Starts at -1 because the increment is the first statement inside the try block, so
            // every continue and every caught exception still moves on to the next line. The loop
            // condition re-reads lines.Count on each pass, so lines that helpers insert or append
            // during the loop are processed too.
            int lineIndex = -1;

            while (lineIndex < lines.Count - 1)
            {
                if (AppCore.cancelAllConversion)
                    return "";

                MessageCalculator.Tick();

                string concatedCsComment = "";
                try
                {
                    lineIndex++;
                    int lineIndexBeforeMove = lineIndex;
                    // Trailing zero-width spaces (U+200B) are removed before any comparison, so
                    // "ignore" followed by such characters is still recognised.
                    string line = lines[lineIndex].TrimEnd('\u200B');
                    // Lines set to "ignore" by the helpers produce no output at all. They are
                    // counted neither as removed lines nor as comment lines, so they stay in the
                    // lines.Count used for convertedLineCount.
                    if (line == "ignore")
                        continue;

                    // A doubled semicolon at the end of the line loses one ';', so "x = 1;;"
                    // becomes "x = 1;". This is skipped when the last character lies inside a Java
                    // comment.
                    if (StringExtensions.EndsWithText(line, ";;"))
                    {
                        if (!StringHelper.IsInJavaComment(line, line.Length - 1))
                            line = line[..^1];
                    }

                    if (insertLogProcess)
                        ProcessLog.LogLine(line, "CleanupPass", fileName, false);

                    Formatting.CleanLine(ref line);

                    bool previousLinesFixed;
                    // A line that SplitLine already produced skips the text-block, ternary,
                    // joining, tidying and end-detection steps, but still goes through the later
                    // rewrites.
                    if (javaSwitchPatternCount > 0)
                    {
                        previousLinesFixed = true;
                        javaSwitchPatternCount--;
                    }
                    else
                        previousLinesFixed = false;

                    // For a whole-line comment, only the tabs in the leading whitespace become
                    // Formatting.Indent, so tabs inside the comment text stay. For code, tabs are
                    // replaced everywhere outside string and char literals.
                    if (StringHelper.StartsWithAt(line, 0, Comments.SourceLineComment, true, true))
                    {
                        if (StringExtensions.IndexOfText(line, "\t") > -1)
                        {
                            // The leading whitespace length is the full length minus the length
                            // after TrimStart. For "\t// a\tb" it is 1, giving Indent + "// a\tb".
                            int startWs = line.Length - line.AsSpan().TrimStart().Length;
                            line = line[..startWs].Replace("\t", Formatting.Indent) + line[startWs..];
                        }
                    }
                    else
                        line = StringHelper.ReplaceOutsideLiterals(line, "\t", Formatting.Indent, true, true);

                    // A whole-line comment is written as it is after the marker swap and counted
                    // in commentsLines. While a statement is being joined it is skipped entirely,
                    // so it cannot end up between the joined parts.
                    if (StringHelper.StartsWithAt(line, 0, Comments.SourceLineComment, true, true))
                    {
                        if (insertCSharpInterface)
                            line = StringHelper.ReplaceOutsideLiterals(line, Comments.SourceLineComment, Comments.TargetLineComment, false, true);

                        if (_fixingMultipleLines)
                            continue;

                        commentsLines++;
                    }
                    else
                    {
                        // The trailing comment is cut off into concatedCsComment, so the checks
                        // below see only code. It is appended again, with the target marker, after
                        // the line is written.
                        Comments.SplitComment(ref line, out concatedCsComment);
                        // CurrentLine.Converted is what the catch block writes if a later step
                        // throws. It is updated at several points below to the latest completed
                        // state of the line.
                        CurrentLine.Converted = line;
                        CurrentLine.Original = line;

                        bool reachedEnd = false;
                        if (!previousLinesFixed)
                        {
                            // May consume the following lines of a text block, marking them
                            // "ignore" and replacing the opening quotes on this line with a
                            // generated key.
                            ConvertTextBlock(ref line, lines, lineIndex);

                            if (!Target.IsCpp)
                                Ternaries.Fix(ref line);

                            // Joins a held incomplete line. Blank lines are skipped without
                            // output. Otherwise the held part, one space and the trimmed current
                            // line form the new line, and all the following checks run on the
                            // joined text.
                            if (_fixingMultipleLines)
                            {
                                if (string.IsNullOrWhiteSpace(line))
                                    continue;

                                line = combinedLineParts + " " + line.Trim();
                                _fixingMultipleLines = false;
                                combinedLineParts = "";
                            }

                            // "{;" collapses to "{" with its indentation kept, and "} ;" becomes
                            // "};", so the later comparisons against "};" match.
                            if (line.Trim() == "{;")
                                line = StringHelper.GetLeftWhitespace(line) + "{";

                            line = StringHelper.ReplaceInCode(line, "} ;", "};", true, true);
                            FixModifierOrder(ref line);
                            StringHelper.Tidy(ref line);
                            LineTools.Normalize(ref line);
                            // LineTools.ReachedEnd may edit the line. Once it reports the end, the
                            // line is still written to the output but skips every remaining
                            // rewrite.
                            if (stopAtEnd)
                            {
                                if (LineTools.ReachedEnd(ref line))
                                    reachedEnd = true;
                            }

                            if (!reachedEnd)
                                CurrentLine.Converted = line;
                        }

                        if (!reachedEnd)
                        {
                            // Whitespace-only lines are counted as removed but are still written
                            // as they are. Lines made only of whitespace and NUL characters are
                            // emptied first.
                            if (string.IsNullOrWhiteSpace(line))
                                removedLines++;
                            else if (line.Trim().Trim('\0').Length == 0)
                            {
                                line = "";
                                removedLines++;
                            }
                            else
                            {
                                // Looks ahead to the next code line, trimmed and with its trailing
                                // comment removed, so FindLineSplit can judge this line by how
                                // that one starts. nextLineIndex stays -1 when there is no further
                                // code line.
                                string nextLine = "";
                                int nextLineIndex = LineTools.NextCodeLineIndex(lines, lineIndex + 1);
                                if (nextLineIndex > -1)
                                {
                                    nextLine = lines[nextLineIndex].Trim();
                                    Comments.SplitComment(ref nextLine, out _);
                                }

                                // FindLineSplit either sets splitIndex to break this line into
                                // parts, or sets isLastLine when the statement continues on the
                                // next line. It can also rewrite the line, mark later lines
                                // "ignore" or move text into the next code line.
                                FindLineSplit(ref line, nextLine, lines, lineIndex, ref nextLineIndex, indentStack, withinSwitchExpression, out bool isLastLine, out int splitIndex, out _);

                                // An incomplete statement on the final line has nothing to be
                                // joined with. An invalid-syntax error is reported,
                                // Comments.FixIncompleteLine patches the line, and it is written
                                // on its own. A line holding only "," is exempt.
                                if (isLastLine && lineIndex == lines.Count - 1 && line.Trim() != ",")
                                {
                                    MessageCalculator.OutputProcessErrorMessage(ConversionError.InvalidSyntax);
                                    line = Comments.FixIncompleteLine(line);
                                    isLastLine = false;
                                }

                                // A split goes to SwitchConverter.SplitLine. It may change the
                                // line list, the pending comment, the indent stack and
                                // javaSwitchPatternCount, so the lines it produces are not
                                // processed twice.
                                if (splitIndex > -1)
                                    SwitchConverter.SplitLine(ref line, splitIndex, lines, lineIndex, ref javaSwitchPatternCount, ref concatedCsComment, indentStack);
                                else if (lines.Count > lineIndex + 1 && nextLine.Length > 0)
                                {
                                    // An incomplete statement is held instead of written, and its
                                    // trailing comment is discarded. Progress is reported here
                                    // because the report at the loop end is skipped by the
                                    // continue. Joining happens only when a following line exists
                                    // and the look-ahead line is not empty.
                                    if (isLastLine)
                                    {
                                        _fixingMultipleLines = true;
                                        combinedLineParts = line;

                                        if (concatedCsComment.Length > 0)
                                            concatedCsComment = "";

                                        MessageCalculator.ReportProgress(sb);
                                        continue;
                                    }

                                    _fixingMultipleLines = false;
                                    combinedLineParts = "";
                                }

                                LineTools.PrepareUsing(ref line, lines, lineIndex);
                                LineTools.CleanStatement(ref line);

                                // Tracks whether the loop is inside a switch expression. A lone
                                // "}" ends it, and so does a line ending in ';' whose last
                                // character is not inside curly braces, unless that line is a do
                                // statement or an anonymous instantiation. A value or pattern
                                // switch header whose block opens on this line or later starts it,
                                // and its header is rewritten.
                                if (withinSwitchExpression)
                                {
                                    if (line.Trim() == "}")
                                        withinSwitchExpression = false;
                                    else if (line.TrimEnd().EndsWith(';') && !Statements.IsDoStatement(line) && !LineTools.IsAnonymousInstantiation(line))
                                    {
                                        if (!Brackets.IsWithin(line, line.AsSpan().TrimEnd().Length - 1, BracketKind.Curly))
                                            withinSwitchExpression = false;
                                    }
                                }
                                else if (Statements.IsValueOrPatternSwitch(line) && BracketNavigator.HasOpenBracketAhead(line, lines, lineIndex))
                                {
                                    withinSwitchExpression = true;
                                    SwitchConverter.FixExpressionHeader(ref line, lines, lineIndex);
                                }

                                // Lone braces skip all the rewrites below and are written
                                // unchanged.
                                CurrentLine.Converted = line;
                                if (!(line.Trim() == "{" || line.Trim() == "}"))
                                {
                                    // ".super." becomes ".this." outside literals, so
                                    // "Outer.super.run()" is written as "Outer.this.run()".
                                    line = StringHelper.ReplaceOutsideLiterals(line, ".super.", ".this.", true, true);
                                    MoveGenericMethodArguments(ref line);
                                    // A compound unsigned right shift is spelled out. For "x >>>=
                                    // 3;" the operands "x" and "3" are read on either side of the
                                    // operator, and the span from "x" to "3" becomes "x = x >>>
                                    // 3", keeping the trailing ';'. Only the first ">>>=" on the
                                    // line is handled.
                                    int unsignedShiftIndex = StringHelper.IndexOfCode(line, ">>>=", 0, true);
                                    if (unsignedShiftIndex > -1)
                                    {
                                        string leftString = LineTools.GetLeftOperand(line, unsignedShiftIndex, OperandScan.None).Trim();
                                        string rightString = LineTools.GetRightOperand(line, unsignedShiftIndex + ">>>=".Length - 1, OperandScan.None).Trim();

                                        // Both operand searches are anchored at the operator
                                        // position, backwards for the left operand and forwards
                                        // for the right one, so the replaced span surrounds this
                                        // operator.
                                        int leftStart = StringExtensions.LastIndexOfText(line, leftString, unsignedShiftIndex);
                                        int rightEnd = StringExtensions.IndexOfText(line, rightString, unsignedShiftIndex) + rightString.Length;

                                        line = StringExtensions.ReplaceAt(line, leftStart, rightEnd - leftStart, leftString + " = " + leftString + " >>> " + rightString);
                                    }

                                    // lineIndexBeforeMove is a copy passed by reference, so
                                    // SwitchConverter.FixLine can move it without changing the
                                    // loop's lineIndex.
                                    SwitchConverter.FixLine(ref line, lines, ref lineIndexBeforeMove);

                                    // Comparison spacing is normalised in three groups, each
                                    // behind a quick IndexOf check. The order matters: "a ==true"
                                    // first becomes "a  == true", and the next replacement
                                    // collapses the double space into "a == true". The same
                                    // pattern applies to !=, false, null, size() and length.
                                    if (line.IndexOf('=') > -1)
                                    {
                                        line = StringHelper.ReplaceOutsideLiterals(line, "==true", " == true", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "  == true", " == true", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, " ==true", " == true", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "!=true", " != true", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "  != true", " != true", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, " !=true", " != true", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "==false", " == false", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "  == false", " == false", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, " ==false", " == false", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "!=false", " != false", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "  != false", " != false", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, " !=false", " != false", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "==null", " == null", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "  == null", " == null", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, " ==null", " == null", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "!=null", " != null", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "  != null", " != null", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, " !=null", " != null", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "size()==0", "size() == 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "size() ==0", "size() == 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "size()== 0", "size() == 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "size()!=0", "size() != 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "size() !=0", "size() != 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "size()!= 0", "size() != 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "length==0", "length == 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "length ==0", "length == 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "length== 0", "length == 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "length!=0", "length != 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "length !=0", "length != 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "length!= 0", "length != 0", true, true);
                                    }

                                    if (line.IndexOf('>') > -1)
                                    {
                                        line = StringHelper.ReplaceOutsideLiterals(line, "size()>0", "size() > 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "size() >0", "size() > 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "size()> 0", "size() > 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "length>0", "length > 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "length >0", "length > 0", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, "length> 0", "length > 0", true, true);
                                    }

                                    if (line.IndexOf('-') > -1)
                                    {
                                        line = StringHelper.ReplaceOutsideLiterals(line, ".size()-1", ".size() - 1", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, ".size()- 1", ".size() - 1", true, true);
                                        line = StringHelper.ReplaceOutsideLiterals(line, ".size() -1", ".size() - 1", true, true);
                                    }

                                    // Every '@' already in the code is doubled before
                                    // EscapeKeywords runs, so the prefixes that escaping adds are
                                    // the only single '@' characters it introduces.
                                    line = StringHelper.ReplaceInCode(line, "@", "@@", true, true);

                                    // From here on, target keywords carry a leading '@'. Checks
                                    // further down, such as the module import line "import module
                                    // java.@base;", are written against that escaped spelling.
                                    if (!skipKeywordEscaping)
                                        EscapeKeywords(ref line);

                                    TypeMapper.MapTypes(ref line);

                                    // java.util.Enumeration and bare Enumeration, with or without
                                    // a space before '<', all become java.util.Iterator<.
                                    if (StringExtensions.IndexOfText(line, "Enumeration") > -1)
                                    {
                                        line = StringHelper.ReplaceWord(line, "java.util.Enumeration<", "java.util.Iterator<", true, true);
                                        line = StringHelper.ReplaceWord(line, "java.util.Enumeration <", "java.util.Iterator<", true, true);
                                        line = StringHelper.ReplaceWord(line, "Enumeration<", "java.util.Iterator<", true, true);
                                        line = StringHelper.ReplaceWord(line, "Enumeration <", "java.util.Iterator<", true, true);
                                    }

                                    MethodMapper.MapMethods(ref line);

                                    // Once java.nio.ByteBuffer is shortened, its import line reads
                                    // "import ByteBuffer;" and is dropped. The continue below also
                                    // drops any line that a mapper above turned into "ignore".
                                    line = StringHelper.ReplaceWord(line, "java.nio.ByteBuffer", "ByteBuffer", true, true);
                                    if (line.TrimStart() == "import ByteBuffer;")
                                        line = "ignore";

                                    if (line == "ignore")
                                        continue;

                                    // Removes wildcard type arguments from Class when Class is
                                    // unqualified or qualified with java.lang. In "Class<?> c" the
                                    // opening angle is at 5, '?' at 6 and the closing angle at 7,
                                    // so three characters go and "Class c" remains. "Class<?
                                    // extends T>" loses its whole argument list through
                                    // FindClosingAngle, and other argument lists are kept. Each
                                    // search starts one past the previous hit, which still works
                                    // after a removal because Class stays at the same index.
                                    int classIndex = -1;
                                    while ((classIndex = StringHelper.IndexOfCode(line, "Class", classIndex + 1, true)) > -1)
                                    {
                                        if (AppCore.cancelAllConversion)
                                            return "";

                                        if (!Words.IsQualified(line, classIndex) || Qualifiers.GetQualifier(line, classIndex) == "java.lang")
                                        {
                                            int afterClass = classIndex + "Class".Length;
                                            if (StringHelper.NextCharFrom(line, afterClass) == '<')
                                            {
                                                int openAngle = line.IndexOf('<', afterClass);

                                                if (StringHelper.NextCharFrom(line, openAngle + 1) == '?')
                                                {
                                                    int questionMark = line.IndexOf('?', openAngle + 1);

                                                    int closeAngle;
                                                    if (StringHelper.NextCharFrom(line, questionMark + 1) == '>')
                                                        closeAngle = line.IndexOf('>', questionMark + 1);
                                                    else if (StringHelper.StartsWithAt(line, questionMark + 1, JavaKeywords.Extends, true, true))
                                                        closeAngle = Brackets.FindClosingAngle(line, openAngle);
                                                    else
                                                        closeAngle = -1;

                                                    if (closeAngle > -1)
                                                    {
                                                        line = line.Remove(openAngle, 1 + closeAngle - openAngle);
                                                        StringHelper.Tidy(ref line);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Wrapper class rewriting runs after TypeMapper and
                                    // MethodMapper, so it sees their output.
                                    ConvertWrapperTypes(ref line);

                                    // Imports the target covers by default are dropped: "import
                                    // java.lang.*" and the Math, StrictMath, System, Thread and
                                    // Class imports produce no output line. Qualified uses are
                                    // shortened, and StrictMath is also mapped to Math.
                                    // java.lang.Class is shortened only for a C# target.
                                    if (line.IndexOf('.') > -1)
                                    {
                                        if (StringExtensions.IndexOfText(line, "java.lang.") > -1)
                                        {
                                            if (StringExtensions.StartsWithText(line.TrimStart(), "import java.lang.*"))
                                                continue;

                                            const string mathImport = "import java.lang.Math;";
                                            if (line.Trim() == mathImport)
                                                continue;

                                            line = StringHelper.ReplaceWord(line, "java.lang.Math", "Math", true, true);

                                            const string strictMathImport = "import java.lang.StrictMath;";
                                            if (line.Trim() == strictMathImport)
                                                continue;

                                            line = StringHelper.ReplaceWord(line, "java.lang.StrictMath", "Math", true, true);
                                            line = StringHelper.ReplaceWord(line, "StrictMath.", "Math.", true, true);

                                            const string systemImport = "import java.lang.System;";
                                            if (line.Trim() == systemImport)
                                                continue;

                                            line = StringHelper.ReplaceWord(line, "java.lang.System", "System", true, true);

                                            const string threadImport = "import java.lang.Thread;";
                                            if (line.Trim() == threadImport)
                                                continue;

                                            line = StringHelper.ReplaceWord(line, "java.lang.Thread", "Thread", true, true);

                                            const string classImport = "import java.lang.Class;";
                                            if (line.Trim() == classImport)
                                                continue;

                                            if (Target.IsCSharp)
                                                line = StringHelper.ReplaceWord(line, "java.lang.Class", "Class", true, true);
                                        }
                                        else if (line.Trim() == "import module java.@base;")
                                        {
                                            // The module import line is dropped, and the ten
                                            // java.* wildcard imports are inserted right after it,
                                            // where this loop processes them like source lines.
                                            InsertImplicitImports(lines, lineIndex + 1);
                                            continue;
                                        }
                                    }

                                    // A space before a final ';' is removed, so "foo() ;" becomes
                                    // "foo();". A line holding only ";" is left alone.
                                    if (StringExtensions.EndsWithText(line, " ;") && line.Trim() != ";")
                                        line = line[..(line.Length - " ;".Length)] + ";";

                                    // These flags decide whether the output is wrapped in an
                                    // implicit class at the end. A block-opening line that is a
                                    // switch label, starts in lowercase, starts with an access
                                    // modifier or is a value or pattern switch sets
                                    // insertedCaseOrLabel, which blocks wrapping. Only a
                                    // block-opening line that reaches the last test and is exactly
                                    // "void main()" asks for wrapping.
                                    bool methodStartsOnNextLine = line.EndsWith('{') || BracketNavigator.HasOpenBracketAhead(line, lines, lineIndex);

                                    if (Statements.IsDefaultCaseOrSwitchLabel(line, methodStartsOnNextLine))
                                        insertedCaseOrLabel = true;
                                    else if (methodStartsOnNextLine)
                                    {
                                        if (Statements.StartsWithLowercase(line))
                                            insertedCaseOrLabel = true;
                                        else if (Statements.StartsWithAccessModifier(line))
                                            insertedCaseOrLabel = true;
                                        else if (Statements.IsValueOrPatternSwitch(line))
                                            insertedCaseOrLabel = true;
                                        else if (line.Trim() == "void main()")
                                            needsImplicitClass = true;
                                    }
                                }
                            }
                        }
                    }

                    MessageCalculator.ReportProgress(sb);

                    // Lines are joined with CRLF. The first line has no leading break and the last
                    // has no trailing one.
                    if (sb.Length == 0)
                        sb.Append(line);
                    else
                        sb.Append("\r\n" + line);

                    // The comment split off earlier goes back at the end of the same output line,
                    // after the target marker.
                    if (concatedCsComment.Length > 0)
                    {
                        sb.Append(" " + Comments.TargetLineComment + concatedCsComment);
                        concatedCsComment = "";
                    }
                }
                catch
                {
                    // On any exception, the output gets an error message and then the last
                    // recorded CurrentLine.Converted. Because lineIndex was already advanced, the
                    // loop carries on with the next line.
                    MessageCalculator.OutputLineErrorMessage(sb, ConversionError.LineCouldNotBeConverted);
                    sb.Append("\r\n" + CurrentLine.Converted);
                }
            }

            // lines.Count includes lines inserted during the loop. For example, 100 final lines
            // with 10 blank and 5 comment lines give 85.
            convertedLineCount = lines.Count - (removedLines + commentsLines);

            // Wraps the output in "class Implicit { ... }" when a bare "void main()" was seen and
            // nothing marked the code as ordinary class code. Import lines are lifted out in front
            // of the class, and the ten default imports are added at the top first so they are
            // lifted too. On success this returns directly, skipping the reset and duration log
            // below; on an exception the unwrapped text is returned.
            if (needsImplicitClass && !insertedCaseOrLabel)
            {
                try
                {
                    StringBuilder precedingMembers = new();
                    precedingMembers.Append("\r\nclass Implicit");
                    precedingMembers.Append("\r\n{");

                    List<string> implicitClassLines = StringHelper.SplitLines(sb.ToString());
                    InsertImplicitImports(implicitClassLines, 0);

                    for (int i = 0; i < implicitClassLines.Count; i++)
                    {
                        string implicitLine = implicitClassLines[i];
                        // Each import is inserted at position 0 together with a break, so lifted
                        // imports come out in reverse order ahead of the class header. Imports A
                        // then B give "import B;\r\nimport A;\r\n\r\nclass Implicit".
                        if (StringHelper.StartsWithAt(implicitLine, 0, "import ", true, true) && implicitLine.EndsWith(';'))
                        {
                            precedingMembers.Insert(0, "\r\n");
                            precedingMembers.Insert(0, implicitLine.TrimStart());
                        }
                        else
                        {
                            string leftWS = StringHelper.GetLeftWhitespace(implicitLine);
                            // "void main()" becomes the static entry point with a String[]
                            // parameter. If it had no indentation, every body line up to
                            // FindBlockEnd gets one level. The loop reaches those body lines later
                            // with the indentation already present, so the last branch does not
                            // indent them again.
                            if (implicitLine.Trim() == "void main()")
                            {
                                bool noWS = leftWS.Length == 0;
                                implicitLine = (noWS ? Formatting.Indent : leftWS) + "public static void main(String[] args)";
                                int methodBodyEnd = BracketNavigator.FindBlockEnd(implicitClassLines, i);
                                if (noWS)
                                {
                                    // Add indentation.
                                    for (int bodyIndex = i + 1; bodyIndex <= methodBodyEnd; bodyIndex++)
                                        implicitClassLines[bodyIndex] = Formatting.Indent + implicitClassLines[bodyIndex];
                                }
                            }
                            else if (Statements.IsConstructorOrMethod(implicitLine, "", out _))
                            {
                                bool noWS = leftWS.Length == 0;
                                implicitLine = (noWS ? Formatting.Indent : leftWS) + implicitLine;
                                int methodBodyEnd = BracketNavigator.FindBlockEnd(implicitClassLines, i);
                                if (noWS)
                                {
                                    // Add indentation.
                                    for (int bodyIndex = i + 1; bodyIndex <= methodBodyEnd; bodyIndex++)
                                        implicitClassLines[bodyIndex] = Formatting.Indent + implicitClassLines[bodyIndex];
                                }
                            }
                            else
                            {
                                if (leftWS.Length == 0)
                                    implicitLine = Formatting.Indent + implicitLine;

                                // Any other line is indented one level if it is flush left, and
                                // IO.println, IO.print and IO.readln get the System.out prefix.
                                implicitLine = StringHelper.ReplaceWord(implicitLine, "IO.println", "System.out.println", false, true);
                                implicitLine = StringHelper.ReplaceWord(implicitLine, "IO.print", "System.out.print", false, true);
                                implicitLine = StringHelper.ReplaceWord(implicitLine, "IO.readln", "System.out.readln", false, true);
                            }
                            precedingMembers.Append("\r\n" + implicitLine);
                        }
                    }

                    precedingMembers.Append("\r\n}");
                    return precedingMembers.ToString();
                }
                catch (Exception)
                {
                }
            }

            // Clears the shared original-line text so the last line of this file does not linger
            // for later callers.
            CurrentLine.Original = "";
            if (insertLogProcess)
                ProcessLog.LogDuration(fileName, Environment.TickCount - startTime, "CP");

            return sb.ToString();
        }

        /// <summary>
        /// Rewrites an arrow-form switch that starts on this line into colon-form labels, directly
        /// in the lines list. A "case X -&gt;" arm with a one-line body becomes that body plus
        /// "break;". A braced arm is copied with "break;" added before its closing line, and
        /// "default -&gt;" is collected separately and written last. A label without "-&gt;", or a
        /// braced arm whose end cannot be found, cancels the whole rewrite. The rewrite also needs
        /// at least one one-line arm.
        /// </summary>
        internal static void ConvertSwitchPatterns(string line, List<string> lines, int lineIndex)
        {
            if (StringHelper.StartsWithAt(line, 0, JavaKeywords.Switch, true, true))
            {
                // The block is taken to start at the first code line after the header and to end
                // where FindBlockEnd finds its close. If either is missing, the lines are left as
                // they are.
                int switchBlockStart = LineTools.NextCodeLineIndex(lines, lineIndex + 1);
                if (switchBlockStart > -1)
                {
                    int switchBlockEnd = BracketNavigator.FindBlockEnd(lines, switchBlockStart);
                    if (switchBlockEnd > -1)
                    {
                        List<string> expressions = [];
                        List<List<string>> statements = [];
                        List<string> defaultStatement = [];
                        bool containsPattern = false;
                        bool convertPattern = true;

                        // New labels reuse the indentation of the switch line, and bodies get one
                        // Formatting.Indent more.
                        string caseLeadingWhiteSpace = StringHelper.GetLeftWhitespace(line);
                        for (int i = lineIndex + 1; i < switchBlockEnd; i++)
                        {
                            string trimCaseLine = lines[i].Trim();
                            // Lines that start a block comment are skipped. Other lines have their
                            // trailing comments split off so they can be reattached to one-line
                            // bodies.
                            if (!StringHelper.StartsWithAt(trimCaseLine, 0, Comments.BlockCommentStart, true, true))
                            {
                                // Strip comment for later.
                                Comments.SplitComment(ref trimCaseLine, out string caseComment);

                                bool isCaseLabel = false;
                                bool isDefaultLabel = false;
                                int labelEnd = -1;
                                if (StringHelper.StartsWithAt(trimCaseLine, 0, JavaKeywords.Case, true, true))
                                {
                                    isCaseLabel = true;
                                    // labelEnd is the index just past "case" or "default". For a
                                    // case line, the text between it and "->" is the label
                                    // expression, so "case 1, 2 -> x();" gives "1, 2".
                                    labelEnd = StringExtensions.IndexOfText(trimCaseLine, JavaKeywords.Case) + JavaKeywords.Case.Length;
                                }
                                else if (StringHelper.StartsWithAt(trimCaseLine, 0, JavaKeywords.Default, true, true))
                                {
                                    isDefaultLabel = true;
                                    labelEnd = StringExtensions.IndexOfText(trimCaseLine, JavaKeywords.Default) + JavaKeywords.Default.Length;
                                }

                                if (isCaseLabel || isDefaultLabel)
                                {
                                    int arrowIndex = StringHelper.IndexOfCode(trimCaseLine, "->", 0, true);
                                    if (arrowIndex > -1)
                                    {
                                        if (isCaseLabel)
                                        {
                                            string expression = trimCaseLine.Substring(labelEnd, arrowIndex - labelEnd).Trim();
                                            expressions.Add(expression);
                                            statements.Add([]);
                                        }

                                        // A one-line arm: the text after "->", with its comment
                                        // appended behind the target marker, becomes the body,
                                        // followed by "break;". "case 1 -> x();" stores "x();" and
                                        // "break;" under the expression "1".
                                        if (trimCaseLine.EndsWith(';'))
                                        {
                                            containsPattern = true;
                                            string lastBodyPart = trimCaseLine[(arrowIndex + "->".Length)..].TrimStart();

                                            if (caseComment.Length > 0)
                                                lastBodyPart = $"{lastBodyPart} {Comments.TargetLineComment}{caseComment}";

                                            if (isCaseLabel)
                                            {
                                                statements[^1].Add(caseLeadingWhiteSpace + Formatting.Indent + lastBodyPart);
                                                statements[^1].Add(caseLeadingWhiteSpace + Formatting.Indent + JavaKeywords.Break + ";");
                                                continue;
                                            }

                                            defaultStatement.Add(caseLeadingWhiteSpace + Formatting.Indent + lastBodyPart);
                                            defaultStatement.Add(caseLeadingWhiteSpace + Formatting.Indent + JavaKeywords.Break + ";");
                                            continue;
                                        }

                                        // If no brace opens on this line or later, the arm keeps
                                        // its label with an empty body and the scan moves on.
                                        if (!BracketNavigator.HasOpenBracketAhead(trimCaseLine, lines, i, out int statementBlockStart))
                                            continue;

                                        int statementBlockEnd = BracketNavigator.FindBlockEnd(lines, statementBlockStart);
                                        if (statementBlockEnd > -1)
                                        {
                                            // Copies the block lines from opening brace to closing
                                            // brace, re-indenting only those two. When k reaches
                                            // the line before the close, an empty line and a
                                            // "break;" indented two levels are added, so they land
                                            // inside the block. The scan then resumes after the
                                            // block.
                                            for (int k = statementBlockStart; k <= statementBlockEnd; k++)
                                            {
                                                string statementLine = lines[k];
                                                if (k == statementBlockStart || k == statementBlockEnd)
                                                    statementLine = caseLeadingWhiteSpace + Formatting.Indent + statementLine.TrimStart();

                                                if (isCaseLabel)
                                                    statements[^1].Add(statementLine);
                                                else
                                                    defaultStatement.Add(statementLine);

                                                if (k == statementBlockEnd - 1)
                                                {
                                                    if (isCaseLabel)
                                                    {
                                                        statements[^1].Add("");
                                                        statements[^1].Add(caseLeadingWhiteSpace + Formatting.Indent + Formatting.Indent + JavaKeywords.Break + ";");
                                                    }
                                                    else
                                                    {
                                                        defaultStatement.Add("");
                                                        defaultStatement.Add(caseLeadingWhiteSpace + Formatting.Indent + Formatting.Indent + JavaKeywords.Break + ";");
                                                    }
                                                }
                                            }
                                            i = statementBlockEnd;
                                            continue;
                                        }

                                        convertPattern = false;
                                        break;
                                    }

                                    convertPattern = false;
                                    break;
                                }
                            }
                        }

                        // Every line strictly between block start and end is marked "ignore" so
                        // the main loop drops it. The new lines are inserted after the block
                        // start, pushing the marked lines and the closing brace down. A
                        // comma-separated label list, split outside brackets, becomes one "case
                        // X:" line per entry, all sharing the body that follows.
                        if (containsPattern && convertPattern && expressions.Count == statements.Count)
                        {
                            int insertionIndex;
                            for (int k = switchBlockStart + 1; k < switchBlockEnd; k++)
                                lines[k] = "ignore"; // To be removed later.

                            insertionIndex = switchBlockStart;
                            for (int j = 0; j < expressions.Count; j++)
                            {
                                foreach (string splitExpression in StringHelper.SplitOutsideBrackets(expressions[j], ',', false))
                                {
                                    insertionIndex++;
                                    lines.Insert(insertionIndex, caseLeadingWhiteSpace + JavaKeywords.Case + " " + splitExpression.Trim() + ":");
                                }

                                foreach (string statement in statements[j])
                                {
                                    insertionIndex++;
                                    lines.Insert(insertionIndex, statement);
                                }

                            }

                            // default is written after every case, wherever it stood in the
                            // original switch.
                            if (defaultStatement.Count > 0)
                            {
                                insertionIndex++;
                                lines.Insert(insertionIndex, caseLeadingWhiteSpace + JavaKeywords.Default + ":");

                                foreach (string statement in defaultStatement)
                                {
                                    insertionIndex++;
                                    lines.Insert(insertionIndex, statement);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void EscapeKeywords(ref string line)
        {
            foreach (string keyword in keywordsToEscape)
                line = StringHelper.ReplaceOutsideLiterals(line, keyword, $"@{keyword}", true, true);

            if (line.IndexOf('@') > -1)
            {
                line = StringHelper.ReplaceOutsideLiterals(line, "System.@in", "System.in", true, true);

                if (Target.IsCSharp)
                    line = StringHelper.ReplaceOutsideLiterals(line, "System.@out", "System.out", true, true);
                else if (Target.IsCpp)
                    line = StringHelper.ReplaceOutsideLiterals(line, "@delete", "delete", true, true);
                if (line.TrimStart().StartsWith("@using (")) // the using statement of a try-with-resources (LineTools.PrepareUsing)
                    line = line.Remove(line.IndexOf('@'), 1);
            }
        }

        /// <summary>
        /// Swaps adjacent modifier pairs until a full pass changes nothing. For "final static
        /// public int x", the first pass turns "static public" into "public static" and then "final
        /// public" into "public final", giving "public final static int x". The second pass finds
        /// no access modifier in second place and stops. The order among static, final and abstract
        /// is never changed.
        /// </summary>
        private static void FixModifierOrder(ref string line)
        {
            bool fixedModifiers = true;
            string originalLine = line;
            while (fixedModifiers)
            {
                if (AppCore.cancelAllConversion)
                    return;

                // Fixes modifier order.
                foreach (string firstModifier in accessModifiers)
                {
                    foreach (string secondModifier in otherModifiers)
                        line = StringHelper.ReplaceWord(line, $"{secondModifier} {firstModifier}", $"{firstModifier} {secondModifier}", false, true);
                }

                if (line != originalLine)
                {
                    fixedModifiers = true;
                    originalLine = line;
                }
                else
                    fixedModifiers = false;
            }
        }

        /// <summary>
        /// Decides how one code line relates to its neighbours. It sets splitIndex where the line
        /// should break, or isLastLine when the statement continues on the next line; returning
        /// with neither keeps the line as one complete unit. Wherever it is set here, splitIndex
        /// points at the last character of the first part, such as a ';' or the character before a
        /// '{'. It also maintains indentStack and, inside switch expressions, may merge following
        /// lines into this one.
        /// </summary>
        private static void FindLineSplit(ref string line, string nextLine, List<string> lines, int lineIndex, ref int nextLineIndex, Stack<string> indentStack, bool withinSwitchExpression, out bool isLastLine, out int splitIndex, out int openBraceIndex)
        {
            isLastLine = false;
            splitIndex = -1;
            openBraceIndex = -1;
            string currentTrimmed = line.TrimStart();
            // A line holding only "{" records its indentation, and a line holding only "}" or "};"
            // drops the innermost entry. Neither is split.
            if (currentTrimmed == "{")
            {
                indentStack.Push(StringHelper.GetLeftWhitespace(line));
                return;
            }

            if (currentTrimmed == "}" || currentTrimmed == "};")
            {
                if (indentStack.Count > 0)
                    indentStack.Pop();

                return;
            }

            // A line starting with "{" and followed by more text is split right after the brace,
            // so the brace stays on a line of its own.
            if (currentTrimmed.StartsWith('{'))
            {
                indentStack.Push(StringHelper.GetLeftWhitespace(line));
                splitIndex = line.IndexOf('{');
                return;
            }

            // Inside a switch expression, a trailing comma before a line holding only ";" is
            // removed. "1 -> a," followed by ";" becomes "1 -> a".
            if (withinSwitchExpression && line.EndsWith(',') && nextLine.Trim() == ";")
            {
                line = line.TrimEnd(',', ' ');
                currentTrimmed = line.TrimStart();
            }

            // A line followed by another annotation line is joined with it, unless this line ends
            // in ';' or, inside a switch expression, in ','. For annotations with arguments, each
            // parenthesised group is checked. An unclosed group, or one that closes at the end of
            // the line, joins the next line. A group followed by anything other than another '@'
            // ends this check.
            if (currentTrimmed.StartsWith('@'))
            {
                if (nextLine.StartsWith('@') && !currentTrimmed.EndsWith(';') && (!withinSwitchExpression || !currentTrimmed.EndsWith(',')))
                {
                    isLastLine = true;
                    return;
                }

                int annotationStart = line.IndexOf('@');
                string annotationName = Words.GetWordAt(line, annotationStart + 1);
                if (StringHelper.NextCharFrom(line, annotationStart + annotationName.Length + 1) == '(')
                {
                    int openParen = -1;
                    int searchFrom = -1;
                    while ((openParen = StringHelper.IndexOfCode(line, '(', searchFrom + 1)) > -1)
                    {
                        if (AppCore.cancelAllConversion)
                            return;

                        int closeParen = Brackets.FindClosing(line, openParen);
                        if (closeParen == -1)
                        {
                            isLastLine = true;
                            return;
                        }

                        if (closeParen == line.Length - 1)
                        {
                            isLastLine = true;
                            return;
                        }

                        if (StringHelper.NextCharFrom(line, closeParen + 1) != '@')
                            break;

                        searchFrom = closeParen;
                    }
                }
            }

            // A line starting with '}' and carrying more text is split after "};" or right after
            // the '}'. "} else {" therefore leaves "}" on its own, while "} while (...)" of a do
            // loop stays in one piece.
            if (currentTrimmed.StartsWith('}'))
            {
                if (indentStack.Count > 0)
                    indentStack.Pop();

                int closeCurly = line.IndexOf('}');
                if (closeCurly < line.Length - 1)
                {
                    if (StringHelper.NextCharFrom(currentTrimmed, 1) == ';')
                    {
                        splitIndex = closeCurly + 1;
                        return;
                    }

                    if (!StringHelper.StartsWithAt(line[(closeCurly + 1)..].TrimStart(), 0, "while", false, true))
                    {
                        splitIndex = closeCurly;
                        return;
                    }
                }
            }

            // Switch-expression arms that end with "->" absorb the following trimmed lines, each
            // marked "ignore". This stops when the text ends in ',' or ';' outside round and curly
            // brackets. The parts are joined without spaces, so "1 ->" + "f(a," + "b);" gives "1
            // ->f(a,b);".
            if (withinSwitchExpression)
            {
                if (StringExtensions.EndsWithText(line, "->"))
                {
                    string bookmark = line;
                    for (int i = lineIndex + 1; i < lines.Count; i++)
                    {
                        bookmark += lines[i].Trim();
                        lines[i] = "ignore";

                        if (bookmark.EndsWith(',') || bookmark.EndsWith(';'))
                        {
                            if (!Brackets.IsWithin(bookmark, bookmark.Length - 1, BracketKind.Round) && !Brackets.IsWithin(bookmark, bookmark.Length - 1, BracketKind.Curly))
                            {
                                line = bookmark;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise, an unbalanced '{' on the line pulls in the following lines,
                    // joined with single spaces and marked "ignore", until that brace closes.
                    int openCurly = line.IndexOf('{');
                    if (openCurly > -1 && Brackets.FindClosing(line, openCurly) == -1)
                    {
                        string bookmark = line;
                        for (int i = lineIndex + 1; i < lines.Count; i++)
                        {
                            bookmark = $"{bookmark} {lines[i].Trim()}";
                            lines[i] = "ignore";
                            if (Brackets.FindClosing(bookmark, openCurly) > -1)
                            {
                                line = bookmark;
                                return;
                            }
                        }
                    }
                }

                // A next line that opens with '{' means this arm continues there.
                if (StringHelper.StartsWithAt(nextLine, 0, '{', true))
                {
                    isLastLine = true;
                    return;
                }

                // A '}' with no opening brace on this line is moved, with everything after it, to
                // the front of the next code line, keeping that line's indentation. If there is no
                // next code line it becomes a new final line. This line keeps only the text before
                // it.
                int closingCurly = StringHelper.IndexOfCode(line, '}', 0);
                if (closingCurly > -1 && Brackets.FindOpening(line, closingCurly) == -1)
                {
                    string keepTogether = line[closingCurly..];
                    line = line[..closingCurly].TrimEnd();
                    if (nextLineIndex > -1)
                        lines[nextLineIndex] = StringHelper.GetLeftWhitespace(lines[nextLineIndex]) + keepTogether + lines[nextLineIndex].TrimStart();
                    else
                        lines.Add(keepTogether);
                }

                // Several comma-separated parts outside brackets, on a line not starting with
                // "case ", are split at the first top-level comma. For "1 -> a, 2 -> b", the first
                // part "1 -> a" has length 6, so the comma at index 6 stays with the first part.
                List<string> caseEvaluations = StringHelper.SplitOutsideBrackets(line, ',', false);
                if (caseEvaluations.Count > 1 && !currentTrimmed.StartsWith("case ")) // a Java arm's labels are joined by SwitchConverter.FixLine
                {
                    splitIndex = line.IndexOf(',', caseEvaluations[0].Length);
                    return;
                }

                // A trailing comma outside parentheses, or a next line that is exactly "}", means
                // the arm is complete and stays whole.
                if ((currentTrimmed.EndsWith(',') && !Brackets.IsWithin(currentTrimmed, currentTrimmed.Length - 1, BracketKind.Round)) || nextLine == "}")
                    return;
            }

            // A "throws" clause on the next line: if that line ends with ';', this line continues
            // only when it is a method or constructor declaration; if it does not end with ';',
            // this line always continues.
            if (StringExtensions.StartsWithText(nextLine, JavaKeywords.Throws + " "))
            {
                if (nextLine.EndsWith(';'))
                {
                    if (Statements.IsConstructorOrMethod(line, "", out _))
                    {
                        isLastLine = true;
                        return;
                    }
                }
                else
                {
                    isLastLine = true;
                    return;
                }
            }

            // Block keywords without parentheses (do, try, finally, else) set lengthChange to the
            // keyword length, so any text after them can be split off. try with a resource list,
            // else if, if, for, while, switch, catch and synchronized(...) are treated as
            // parenthesised statements.
            int lengthChange = 0;
            bool isParenStatement = false;
            string lineStarter = Words.GetFirstWord(currentTrimmed, 0);

            if (lineStarter == JavaKeywords.Do)
                lengthChange = JavaKeywords.Do.Length;
            else if (lineStarter == JavaKeywords.Try)
            {
                if (StringExtensions.StartsWithText(StringExtensions.RemoveSpaces(line), JavaKeywords.Try + "("))
                    isParenStatement = true;
                else
                    lengthChange = JavaKeywords.Try.Length;
            }
            else if (lineStarter == JavaKeywords.Finally)
                lengthChange = JavaKeywords.Finally.Length;
            else if (lineStarter == JavaKeywords.Else)
            {
                if (StringHelper.StartsWithAt(currentTrimmed, JavaKeywords.Else.Length, JavaKeywords.If, true, true))
                    isParenStatement = true;
                else
                    lengthChange = JavaKeywords.Else.Length;
            }
            else if (lineStarter == JavaKeywords.If || lineStarter == JavaKeywords.For || lineStarter == JavaKeywords.While)
                isParenStatement = true;
            else if (lineStarter == JavaKeywords.Switch || lineStarter == JavaKeywords.Catch)
                isParenStatement = true;
            else if (lineStarter == "synchronized")
            {
                int afterKeyword = StringExtensions.IndexOfText(line, "synchronized") + "synchronized".Length;
                if (afterKeyword < line.Length && StringHelper.NextCharFrom(line, afterKeyword) == '(')
                    isParenStatement = true;
            }
            else if (StringHelper.StartsWithAt(currentTrimmed, 0, JavaKeywords.Case, false, true))
            {
                // A case label splits after its colon. For "    case 1: x();", lengthChange is the
                // length of "case 1:" (7), so splitIndex becomes 4 + 7 - 1 = 10, the colon.
                int colonIndex = StringHelper.IndexOfCode(line, ':', 0);
                if (colonIndex > -1)
                    lengthChange = line[..(colonIndex + 1)].AsSpan().Trim().Length;
            }
            else if (line.IndexOf(':') > -1)
            {
                // A statement label "name:" splits after its colon. A '?' before the colon marks a
                // ternary and "::" marks a method reference, and neither counts as a label. Text
                // before the colon that is not an identifier does not count either.
                int colonIndex = StringHelper.IndexOfCode(currentTrimmed, ':', 0);
                if (colonIndex > -1)
                {
                    int questionIndex = currentTrimmed.IndexOf('?');
                    if (questionIndex == -1 || questionIndex > colonIndex)
                    {
                        if (colonIndex == currentTrimmed.Length - 1 || currentTrimmed[colonIndex + 1] != ':')
                        {
                            if (Words.IsIdentifier(currentTrimmed[..colonIndex].TrimEnd()))
                                lengthChange = colonIndex + 1;
                        }
                    }
                }
            }

            // For a parenthesised statement, the first '(' and its match are found, and if they
            // match the line splits after the ')'. If they do not match, the line usually
            // continues on the next line. The exception is a line ending in ')' plus '{', or
            // followed by a '{' line, whose last group's word is preceded by JavaKeywords.Prefix:
            // it is kept whole, or split before a trailing '{' on this line.
            if (isParenStatement)
            {
                int openParenIndex = line.IndexOf('(');
                if (openParenIndex > -1)
                {
                    int closeParenIndex = Brackets.FindClosing(line, openParenIndex);
                    if (closeParenIndex > -1 && closeParenIndex < line.Length)
                    {
                        splitIndex = closeParenIndex;
                        return;
                    }

                    bool nextLineOpensBlock = false;
                    int lastCharacterIndex = -1;
                    if (line.EndsWith('{'))
                        lastCharacterIndex = line.Length - 2;
                    else if (nextLine.StartsWith('{'))
                    {
                        lastCharacterIndex = line.Length - 1;
                        nextLineOpensBlock = true;
                    }

                    if (lastCharacterIndex > -1 && StringHelper.PreviousCharFrom(line, lastCharacterIndex) == ')')
                    {
                        int closingParen = line.LastIndexOf(')');
                        int openParen = Brackets.FindOpening(line, closingParen);
                        if (openParen > -1)
                        {
                            string leftPart = Words.GetWordBefore(line, openParen - 1);
                            if (leftPart.Length > 0)
                            {
                                int leftPartStart = StringExtensions.LastIndexOfText(line, leftPart, openParen);
                                if (StringHelper.EndsWithAt(line, leftPartStart - 1, JavaKeywords.Prefix, true, true))
                                {
                                    if (!nextLineOpensBlock)
                                        splitIndex = line.Length - 2;

                                    return;
                                }
                            }
                        }
                    }

                    isLastLine = true;
                    return;
                }

                // A parenthesised keyword line with no '(' at all continues unless it already ends
                // with ';'.
                if (!line.EndsWith(';'))
                {
                    isLastLine = true;
                    return;
                }
            }
            else if (lengthChange > 0)
            {
                // For block keywords and labels, the split falls on the last character of the
                // keyword or colon, counted from the line's indentation. "    else x = 1;" gives 4
                // + 4 - 1 = 7, the final 'e' of "else". A line holding only the keyword is left
                // whole.
                if (currentTrimmed.Length > lengthChange)
                    splitIndex = StringHelper.GetLeftWhitespace(line).Length + lengthChange - 1;

                return;
            }

            // Scans for the next character of interest and jumps over string, char, square-bracket
            // and round-bracket contents, so only top-level ';' and braces decide a split. An
            // unterminated literal or bracket means the statement continues. If the scan ends
            // without deciding, the next-line checks after the loop apply.
            int index = -1;
            while (index < line.Length - 1 && (index = line.IndexOfAny(scanCharacters, index + 1)) > -1)
            {
                if (AppCore.cancelAllConversion)
                    return;

                if (line[index] == '"')
                {
                    // Get rid of string literals to avoid trouble.
                    index = StringHelper.FindStringEnd(line, index);
                    if (index == -1)
                    {
                        isLastLine = true;
                        return;
                    }
                }

                else if (line[index] == '\'')
                {
                    // Get rid of char literals to avoid trouble.
                    index = StringHelper.FindCharEnd(line, index);
                    if (index == -1)
                    {
                        isLastLine = true;
                        return;
                    }
                }

                else if (line[index] == ';')
                {
                    // A ';' before the end of the line splits right after it, so "a(); b();"
                    // splits at index 3. A ';' at the very end means the line is complete.
                    if (index < line.Length - 1)
                        splitIndex = index;

                    return;
                }

                else if (line[index] == '}')
                {
                    // A '}' with text before or after it is split off just before the brace,
                    // unless it is followed by "while".
                    if ((index < line.Length - 1 || line[..index].Trim().Length > 0) && !StringHelper.StartsWithAt(line, index + 1, JavaKeywords.While, true, true))
                    {
                        splitIndex = index - 1;
                        return;
                    }
                }

                else if (line[index] == '{')
                {
                    // Outside switch expressions, a '{' is split off unless it follows '=' or ']'.
                    // Those mark an array initializer, so "int[] a = {1, 2};" stays whole.
                    // Initializers, and every brace inside a switch expression, are skipped to
                    // their closing brace.
                    if (!withinSwitchExpression)
                    {
                        char lastChar = StringHelper.PreviousCharFrom(line, index - 1);
                        if (lastChar != '=' && lastChar != ']')
                        {
                            splitIndex = index - 1;
                            return;
                        }
                    }

                    int openCurly = index;
                    index = Brackets.FindClosing(line, index);
                    // For an unclosed brace, "new Type(...) {" is an anonymous class, so the line
                    // splits before a trailing '{' and is otherwise kept whole. Generic arguments
                    // before the '(' are stepped over to find the word in front of the type. Any
                    // other unclosed brace records its index in openBraceIndex and the statement
                    // continues.
                    if (index == -1)
                    {
                        if (line.EndsWith(')') || StringExtensions.EndsWithText(line, "){") || StringExtensions.EndsWithText(line, ") {"))
                        {
                            int lastCloseParen = line.LastIndexOf(')');
                            int openParen = Brackets.FindOpening(line, lastCloseParen);
                            if (openParen > -1)
                            {
                                string variablePart;
                                if (StringHelper.EndsWithAt(line, openParen - 1, '>', true))
                                {
                                    int closeAngle = line.LastIndexOf('>', openParen - 1);
                                    int openAngle = Brackets.FindOpening(line, closeAngle);
                                    if (openAngle > -1)
                                        variablePart = line[..openAngle].TrimEnd();
                                    else
                                        variablePart = "";
                                }
                                else
                                    variablePart = line[..openParen].TrimEnd();

                                if (variablePart.Length > 0 && !nextLine.StartsWith('}'))
                                {
                                    string lastWord = Words.GetWordBefore(variablePart, -1);
                                    if (lastWord.Length > 0)
                                    {
                                        int lastWordStartIndex = variablePart.Length - lastWord.Length;
                                        if (StringExtensions.EndsWithText(variablePart[..lastWordStartIndex].TrimEnd(), "new"))
                                        {
                                            // Anonymous method instantiation.
                                            if (line.EndsWith('{'))
                                                splitIndex = line.Length - 2;

                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        openBraceIndex = openCurly;
                        isLastLine = true;
                        return;
                    }
                }

                else if (line[index] == '[')
                {
                    index = Brackets.FindClosingSquare(line, index);
                    if (index == -1)
                    {
                        isLastLine = true;
                        return;
                    }
                }

                else if (line[index] == '(')
                {
                    // Ignore content within parentheses.
                    int openParen = index;
                    // For a '(' without its ')' on this line: a lambda ending in "->" with a '{'
                    // on the next line stays whole, and a next line starting with "switch" means
                    // the statement continues. A line ending in "-> {" is split before the '{'
                    // when the first arrow after the '(' is also the last arrow on the line.
                    int closeParen = Brackets.FindClosing(line, index);
                    index = closeParen;
                    if (index == -1)
                    {
                        if (nextLine.StartsWith('{'))
                        {
                            if (StringExtensions.EndsWithText(line, "->") && StringExtensions.IndexOfText(line, "->", openParen) == line.Length - "->".Length)
                                return;
                        }
                        else
                        {
                            if (StringHelper.StartsWithAt(nextLine, 0, "switch", false, true))
                            {
                                isLastLine = true;
                                return;
                            }

                            if (line.EndsWith('{'))
                            {
                                if (StringExtensions.EndsWithText(line, "-> {") || StringExtensions.EndsWithText(line, "->{"))
                                {
                                    if (StringExtensions.IndexOfText(line, "->", openParen) == StringExtensions.LastIndexOfText(line, "->"))
                                    {
                                        splitIndex = line.Length - 2;
                                        return;
                                    }
                                }
                            }
                        }

                        // For a line ending in ')' or "){", a switch header keeps its '{' split
                        // off, and an anonymous class header is handled as above. Anything else
                        // continues on the next line.
                        if (line.EndsWith(')') || StringExtensions.EndsWithText(line, "){") || StringExtensions.EndsWithText(line, ") {"))
                        {
                            if (line.EndsWith('{') || nextLine.StartsWith('{'))
                            {
                                int lastClosingParen = line.LastIndexOf(')');
                                int openParen2 = Brackets.FindOpening(line, lastClosingParen);
                                if (openParen2 > -1)
                                {
                                    string leftPart = line[..openParen2].TrimEnd();
                                    if (StringHelper.EndsWithAt(leftPart, leftPart.Length - 1, "switch", true, true))
                                    {
                                        if (line.EndsWith('{'))
                                            splitIndex = line.Length - 2;

                                        return;
                                    }

                                    string variablePart;
                                    if (StringHelper.EndsWithAt(line, openParen2 - 1, '>', true))
                                    {
                                        int closeAngle = line.LastIndexOf('>', openParen2 - 1);
                                        int openAngle = Brackets.FindOpening(line, closeAngle);
                                        if (openAngle > -1)
                                            variablePart = line[..openAngle].TrimEnd();
                                        else
                                            variablePart = "";
                                    }
                                    else
                                        variablePart = line[..openParen2].TrimEnd();

                                    if (variablePart.Length > 0 && !nextLine.StartsWith('}'))
                                    {
                                        string lastWord = Words.GetWordBefore(variablePart, -1);
                                        if (lastWord.Length > 0)
                                        {
                                            int lastWordStartIndex = variablePart.Length - lastWord.Length;

                                            if (StringExtensions.EndsWithText(variablePart[..lastWordStartIndex].TrimEnd(), "new"))
                                            {
                                                // Anonymous method instantiation.
                                                if (Brackets.IsWithin(variablePart, lastWordStartIndex, BracketKind.Curly))
                                                {
                                                    // An anonymous class nested inside curly braces is
                                                    // treated as a header only when the enclosing open
                                                    // brace does not follow "->", that is, when it is
                                                    // not a lambda body.
                                                    int enclosingCurlyBracket = Brackets.FindEnclosingOpen(line, line.Length - 1, BracketKind.Curly);
                                                    if (enclosingCurlyBracket > -1 && !StringHelper.EndsWithAt(line, enclosingCurlyBracket - 1, "->", true, true))
                                                    {
                                                        if (line.EndsWith('{'))
                                                            splitIndex = line.Length - 2;

                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    if (line.EndsWith('{'))
                                                        splitIndex = line.Length - 2;

                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        isLastLine = true;
                        return;
                    }

                    // For a matched group, lambdas inside it are inspected. "->(...) {" splits
                    // after the ')', and "->{" splits before the '{'.
                    int arrowIndex = openParen;
                    while ((arrowIndex = StringHelper.IndexOfCode(line, "->", arrowIndex + 1, true)) > -1 && arrowIndex < closeParen)
                    {
                        if (AppCore.cancelAllConversion)
                            return;

                        char nextChar = StringHelper.NextCharFrom(line, arrowIndex + "->".Length);
                        switch (nextChar)
                        {
                            case '(':
                            {
                                int statementOpenParen = line.IndexOf('(', arrowIndex);
                                int statementCloseParen = Brackets.FindClosing(line, statementOpenParen);
                                if (statementCloseParen > -1 && StringHelper.NextCharFrom(line, statementCloseParen + 1) == '{')
                                {
                                    splitIndex = statementCloseParen;
                                    return;
                                }

                                break;
                            }
                            case '{':
                            {
                                int statementOpenCurlyBracket = line.IndexOf('{', arrowIndex + "->".Length);
                                splitIndex = statementOpenCurlyBracket - 1;
                                return;
                            }
                        }
                    }

                    // Any '{' inside the group that comes directly after a ')' is split off before
                    // the brace.
                    int curlyIndex = openParen;
                    while ((curlyIndex = StringHelper.IndexOfCode(line, "{", curlyIndex + 1, true)) > -1 && curlyIndex < index)
                    {
                        if (AppCore.cancelAllConversion)
                            return;

                        if (curlyIndex > 0 && StringHelper.PreviousCharFrom(line, curlyIndex - 1) == ')')
                        {
                            splitIndex = curlyIndex - 1;
                            return;
                        }
                    }
                }
            }

            // Reached when the scan found no top-level ';' and made no other decision. The
            // statement continues when the next line starts with '{' and this one ends in ']' or
            // '=', as in an array initializer. It also continues when the next line starts with
            // '}' and this line holds a '{', or when the next line starts with neither brace.
            if (nextLine.StartsWith('{'))
            {
                if (currentTrimmed.EndsWith(']'))
                {
                    isLastLine = true;
                    return;
                }

                if (currentTrimmed.EndsWith('='))
                {
                    isLastLine = true;
                    return;
                }
            }
            else if (nextLine.StartsWith('}'))
            {
                if (line.IndexOf('{') > -1)
                {
                    isLastLine = true;
                    return;
                }
            }
            else
            {
                isLastLine = true;
                return;
            }
        }

        /// <summary>
        /// Rewrites uses of Java wrapper classes in three stages. java.lang-qualified names are
        /// shortened. Constants and, for C# only, static helpers become C# forms. Remaining bare
        /// wrapper type names become nullable value types, while names followed by '.' or '(' keep
        /// the Java spelling.
        /// </summary>
        private static void ConvertWrapperTypes(ref string line)
        {
            if (line.IndexOf('.') > -1 && StringExtensions.IndexOfText(line, "java.lang.") > -1)
            {
                line = StringHelper.ReplaceWord(line, "java.lang.Boolean", "Boolean", true, true);
                line = StringHelper.ReplaceWord(line, "java.lang.Double", "Double", true, true);
                line = StringHelper.ReplaceWord(line, "java.lang.Integer", "Integer", true, true);
                line = StringHelper.ReplaceWord(line, "java.lang.Long", "Long", true, true);
                line = StringHelper.ReplaceWord(line, "java.lang.Short", "Short", true, true);
                line = StringHelper.ReplaceWord(line, "java.lang.Character", "Character", true, true);
                line = StringHelper.ReplaceWord(line, "java.lang.Float", "Float", true, true);
                line = StringHelper.ReplaceWord(line, "java.lang.Byte", "Byte", true, true);
            }

            // Boolean.TRUE and Boolean.FALSE become the plain literals for every target.
            if (line.IndexOf('.') > -1)
            {
                line = StringHelper.ReplaceWord(line, "Boolean.TRUE", "true", true, true);
                line = StringHelper.ReplaceWord(line, "Boolean.FALSE", "false", true, true);
            }

            if (Target.IsCSharp)
            {
                if (line.IndexOf('.') > -1)
                {
                    line = StringHelper.ReplaceWord(line, "Boolean.parseBoolean", "bool.Parse", true, true);
                    line = StringHelper.ReplaceWord(line, "Double.parseDouble", "double.Parse", true, true);
                    line = StringHelper.ReplaceWord(line, "Float.parseFloat", "float.Parse", true, true);
                    line = StringHelper.ReplaceWord(line, "Boolean.toString", "System.Convert.ToString", true, true);
                    line = StringHelper.ReplaceWord(line, "Boolean.valueOf", "System.Convert.ToBoolean", true, true);
                    line = StringHelper.ReplaceWord(line, "Byte.toString", "System.Convert.ToString", true, true);
                    line = StringHelper.ReplaceWord(line, "Byte.valueOf", "System.Convert.ToSByte", true, true);
                    line = StringHelper.ReplaceWord(line, "Character.toString", "System.Convert.ToString", true, true);
                    line = StringHelper.ReplaceWord(line, "Character.valueOf", "System.Convert.ToChar", true, true);
                    line = StringHelper.ReplaceWord(line, "Double.toString", "System.Convert.ToString", true, true);
                    line = StringHelper.ReplaceWord(line, "Double.valueOf", "System.Convert.ToDouble", true, true);
                    line = StringHelper.ReplaceWord(line, "Float.toString", "System.Convert.ToString", true, true);
                    line = StringHelper.ReplaceWord(line, "Float.valueOf", "System.Convert.ToSingle", true, true);
                    line = StringHelper.ReplaceWord(line, "Integer.toString", "System.Convert.ToString", true, true);
                    line = StringHelper.ReplaceWord(line, "Integer.valueOf", "System.Convert.ToInt32", true, true);
                    line = StringHelper.ReplaceWord(line, "Long.toString", "System.Convert.ToString", true, true);
                    line = StringHelper.ReplaceWord(line, "Long.valueOf", "System.Convert.ToInt64", true, true);
                    line = StringHelper.ReplaceWord(line, "Short.toString", "System.Convert.ToString", true, true);
                    line = StringHelper.ReplaceWord(line, "Short.valueOf", "System.Convert.ToInt16", true, true);
                }

                // Parse calls with one argument use the map, so "Integer.parseInt(s)" becomes
                // "int.Parse(s)". With two arguments and a literal radix of 2, 8, 10 or 16 they
                // become System.Convert calls, so "Long.parseLong(s, 16)" becomes
                // "System.Convert.ToInt64(s, 16)"; Convert accepts exactly these bases. Any other
                // radix or argument count is left unchanged. The rewritten text no longer holds
                // the Java name, so resuming one past the match finds the next call.
                foreach (string parseMethod in parseMethodReplacements.Keys)
                {
                    int index = -1;
                    while ((index = StringHelper.IndexOfWord(line, $"{parseMethod}(", index + 1, true)) > -1)
                    {
                        if (AppCore.cancelAllConversion)
                            return;

                        int startIndex = line.IndexOf('(', index);
                        int endIndex = Brackets.FindClosing(line, startIndex);

                        if (endIndex > -1)
                        {
                            List<string> parameters = StringHelper.SplitOutsideBrackets(Brackets.GetBetween(line, startIndex, endIndex), ',', false);
                            if (parameters.Count == 1)
                                line = StringExtensions.ReplaceAt(line, index, parseMethod.Length, parseMethodReplacements[parseMethod]);
                            else if (parameters.Count == 2)
                            {
                                // Fix explicit radix cases.

                                string base_ = parameters[1].Trim();
                                if (base_ == "2" || base_ == "8" || base_ == "10" || base_ == "16")
                                {
                                    string csMethod;
                                    switch (parseMethod)
                                    {
                                        case "Byte.parseByte":
                                            csMethod = "ToSByte";
                                            break;
                                        case "Integer.parseInt":
                                            csMethod = "ToInt32";
                                            break;
                                        case "Long.parseLong":
                                            csMethod = "ToInt64";
                                            break;
                                        case "Short.parseShort":
                                            csMethod = "ToInt16";
                                            break;
                                        default:
                                            csMethod = "";
                                            break;
                                    }

                                    if (csMethod.Length > 0)
                                        line = StringExtensions.ReplaceAt(line, index, parseMethod.Length, $"System.Convert.{csMethod}");
                                }
                            }
                        }
                    }
                }
            }

            // Bare wrapper names: a name preceded by " class" is left alone, "Integer::" becomes
            // the alias followed by '.', and in C# "Optional<Integer>" uses the alias. Lambda
            // parameters are skipped. Otherwise a name at the end of the line, before "...", or
            // followed by anything but '.' or '(' is replaced. It becomes System.Nullable<...> or,
            // inside angle brackets with aliases enabled, the alias's generic form, so "Integer x
            // = 5;" becomes "System.Nullable<int> x = 5;".
            foreach (string wrapperType in nullableWrapperTypes.Keys)
            {
                int index = -1;
                while ((index = StringHelper.IndexOfWord(line, wrapperType, index + 1, true)) > -1)
                {
                    if (AppCore.cancelAllConversion)
                        return;

                    if (!StringHelper.EndsWithAt(line, index - 1, " class", true, true))
                    {
                        char nextChar = StringHelper.NextCharFrom(line, index + wrapperType.Length);
                        if (nextChar == ':' && StringHelper.StartsWithAt(line, index + wrapperType.Length, "::", false, true))
                        {
                            string APName = WrapperAliases.GetAlias(wrapperType);
                            line = StringExtensions.ReplaceAt(line, index, wrapperType.Length + "::".Length, $"{APName}.");
                        }
                        else
                        {
                            if (nextChar == '>' && Target.IsCSharp)
                            {
                                if (StringHelper.EndsWithAt(line, index - 1, "Optional<", true, true) || StringHelper.EndsWithAt(line, index - 1, "Optional <", true, true))
                                {
                                    string APName = WrapperAliases.GetAlias(wrapperType);
                                    line = StringExtensions.ReplaceAt(line, index, wrapperType.Length, APName);
                                    // index moves by the length difference, so the search
                                    // continues after the inserted text rather than inside it.
                                    index += APName.Length - wrapperType.Length;
                                    continue;
                                }
                            }

                            if (!LambdaChecks.IsLambdaParameter(line, index, wrapperType, false))
                            {
                                int afterCheckedIndex = index + wrapperType.Length;
                                if (afterCheckedIndex == line.Length || StringHelper.StartsWithAt(line, afterCheckedIndex, "...", false, true) || (line[afterCheckedIndex] != '.' && line[afterCheckedIndex] != '('))
                                {
                                    if (Options.Nullables.UseAliases && Brackets.IsWithin(line, index, BracketKind.Angle))
                                    {
                                        string APName = WrapperAliases.GetAlias(wrapperType);
                                        string typeName = GenericAliases.ToGenericForm(APName);
                                        line = StringExtensions.ReplaceAt(line, index, wrapperType.Length, typeName);
                                        index += typeName.Length - wrapperType.Length;
                                    }
                                    else
                                    {
                                        line = StringExtensions.ReplaceAt(line, index, wrapperType.Length, nullableWrapperTypes[wrapperType]);
                                        index += nullableWrapperTypes[wrapperType].Length - wrapperType.Length;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists every key currently stored, including keys from earlier Process calls that Reset
        /// has not yet cleared.
        /// </summary>
        internal static IEnumerable<string> TextBlockKeys => textBlocks.Keys;

        /// <summary>
        /// When the line ends with an opening triple quote, reads the following lines up to the
        /// unescaped closing triple quote in two passes. The first pass finds the smallest
        /// indentation of non-empty lines, backslash-escapes every bare double quote, and tracks
        /// the longest quote run to size a raw-literal delimiter. The second pass strips that
        /// indentation, resolves escapes for the target, and stores the output lines in textBlocks
        /// under a new key that replaces the opening quotes on this line.
        /// </summary>
        private static void ConvertTextBlock(ref string line, List<string> lines, int lineIndex)
        {
            if (StringExtensions.EndsWithText(line.TrimEnd(), "\"\"\""))
            {
                const int textBlockMinimumQuotes = 2;
                // The delimiter starts at three quotes and grows only for a run longer than two: a
                // run of n quotes makes it n + 1, so a run of 3 gives four quotes. A C# raw string
                // literal needs a delimiter longer than any quote run it contains.
                int lastGreatestQuoteCount = textBlockMinimumQuotes;
                string greatestQuotes = "\"\"\"";

                int minimumIndentation = -1;
                int textBlockEndingLineIndex = -1;
                for (int i = lineIndex + 1; i < lines.Count; i++)
                {
                    string blockLine = lines[i].TrimEnd();
                    string leftWhitespace = StringHelper.GetLeftWhitespace(blockLine);

                    // Indentation is measured on every non-empty line, the closing line included.
                    // A closing delimiter placed further left therefore removes less indentation
                    // from the content, as Java does.
                    if (blockLine.Length > 0 && (minimumIndentation == -1 || leftWhitespace.Length < minimumIndentation))
                        minimumIndentation = leftWhitespace.Length;

                    int index = -1;
                    while ((index = StringExtensions.IndexOfText(blockLine, "\"\"\"", index + 1)) > -1)
                    {
                        // EscapeChecker returning false means these quotes have an even number of
                        // backslashes before them, so this is the closing delimiter.
                        if (!EscapeChecker(blockLine, index))
                        {
                            textBlockEndingLineIndex = i;
                            break;
                        }
                    }

                    // Get rid of double quotes that would need to be escaped for C#.
                    int index2 = -1;
                    // Each unescaped '"' gets a backslash, so the second pass sees every content
                    // quote as \" and can render it per target. On the closing line scanning stops
                    // at the delimiter, and index moves with each insertion so it keeps pointing
                    // at the delimiter.
                    while ((index2 = blockLine.IndexOf('"', index2 + 1)) > -1)
                    {
                        if (textBlockEndingLineIndex > -1 && index2 == index)
                            break;

                        if (!EscapeChecker(blockLine, index2))
                        {
                            blockLine = blockLine.Insert(index2, "\\");
                            index2++;
                            if (textBlockEndingLineIndex > -1)
                                index++;
                        }

                        int endIndex;
                        if (textBlockEndingLineIndex > -1)
                            endIndex = index - 1;
                        else
                            endIndex = blockLine.Length - 1;

                        // Counts the quote run starting at index2. Bare quotes are escaped on the
                        // fly, which shifts endIndex and index, and already escaped \" pairs also
                        // count. Counting stops at the first other character or at the closing
                        // delimiter.
                        int quoteCount = 1;
                        for (int k = index2 + 1; k <= endIndex; k++)
                        {
                            if (blockLine[k] == '"')
                            {
                                if (!EscapeChecker(blockLine, k))
                                {
                                    blockLine = blockLine.Insert(k, "\\");
                                    index2++;
                                    k++;
                                    endIndex++;
                                    if (textBlockEndingLineIndex > -1)
                                        index++;
                                }

                                quoteCount++;
                            }
                            else
                            {
                                if (blockLine[k] != '\\' || k + 1 >= blockLine.Length || blockLine[k + 1] != '"' || k + 1 == index)
                                    break;

                                //\"
                                if (EscapeChecker(blockLine, k + 1))
                                {
                                    quoteCount++;
                                    k++;
                                }
                            }
                        }

                        if (quoteCount > lastGreatestQuoteCount)
                        {
                            lastGreatestQuoteCount = quoteCount;
                            greatestQuotes = StringHelper.Repeat(quoteCount + 1, "\"");
                        }
                    }

                    lines[i] = blockLine;
                    if (textBlockEndingLineIndex > -1)
                        break;
                }

                // The last triple quote on the line is replaced by "ConvTextBlockTemp" plus the
                // number of blocks stored so far. TryAdd keeps the existing list if that key is
                // already present.
                int startIdx = StringExtensions.LastIndexOfText(line, "\"\"\"");
                string tempSkipID = "ConvTextBlockTemp" + textBlocks.Count.ToString();
                textBlocks.TryAdd(tempSkipID, []);

                line = StringExtensions.ReplaceAt(line, startIdx, "\"\"\"".Length, tempSkipID);
                // When no closing delimiter was found, textBlockEndingLineIndex is -1. This loop
                // then does not run, and the key maps to an empty list.
                for (int i = lineIndex + 1; i <= textBlockEndingLineIndex; i++)
                {
                    string blockLine = lines[i].TrimEnd();
                    // Common indentation is removed only from lines that have at least that much
                    // leading whitespace. Shorter lines, such as blank ones, are kept as they are.
                    if (StringHelper.GetLeftWhitespace(blockLine).Length >= minimumIndentation)
                        blockLine = blockLine[minimumIndentation..];

                    int backSlashSpace = -1;
                    // A Java "\s" escape becomes one space when its backslash is itself unescaped.
                    // "a\s" becomes "a ", while "a\\s" is left alone.
                    while ((backSlashSpace = StringExtensions.IndexOfText(blockLine, "\\s", backSlashSpace + 1)) > -1)
                    {
                        if (EscapeChecker(blockLine, backSlashSpace + 1))
                            blockLine = StringExtensions.ReplaceAt(blockLine, backSlashSpace, "\\s".Length, " ");
                    }

                    // Escaped quotes: C# raw literals and C++ raw strings drop the backslash
                    // because quotes need no escaping there, and C# verbatim strings double the
                    // quote instead. Other targets keep \". The index steps back after a removal
                    // so the scan position stays correct.
                    int backSlash_Quote = -1;
                    while ((backSlash_Quote = StringExtensions.IndexOfText(blockLine, "\\\"", backSlash_Quote + 1)) > -1)
                    {
                        if (EscapeChecker(blockLine, backSlash_Quote + 1))
                        {
                            if (Target.IsCSharp)
                            {
                                if (Options.TextBlocks.Style == TextBlockStyle.RawStringLiteral)
                                {
                                    blockLine = blockLine.Remove(backSlash_Quote, 1);
                                    backSlash_Quote--;
                                }
                                else
                                    blockLine = StringExtensions.ReplaceAt(blockLine, backSlash_Quote, 2, "\"\"");

                            }
                            else if (!Target.IsPython && Target.IsCpp)
                            {
                                blockLine = blockLine.Remove(backSlash_Quote, 1);
                                backSlash_Quote--;
                            }
                        }
                    }

                    // On the closing line, "\\" becomes "\" except for Python. Text after the
                    // closing delimiter, such as ".strip();", is appended to the code line. The
                    // content before the delimiter becomes the last part, closed with the target's
                    // terminator.
                    if (i == textBlockEndingLineIndex)
                    {
                        if (!Target.IsPython)
                            blockLine = blockLine.Replace("\\\\", "\\");

                        int endingQuotesIndex = StringExtensions.LastIndexOfText(blockLine, "\"\"\"");
                        line += blockLine[(endingQuotesIndex + "\"\"\"".Length)..];
                        string lastLinePart = blockLine[..endingQuotesIndex];

                        if (Target.IsCSharp)
                        {
                            if (Options.TextBlocks.Style == TextBlockStyle.RawStringLiteral)
                            {
                                // A block whose only line is the closing line becomes a
                                // single-line raw literal. If that content starts with a quote,
                                // the delimiters go on their own lines so the quote is not read as
                                // part of the delimiter.
                                if (i == lineIndex + 1)
                                {
                                    if (blockLine.StartsWith('"'))
                                    {
                                        textBlocks[tempSkipID].Add(greatestQuotes);
                                        textBlocks[tempSkipID].Add(lastLinePart);
                                        textBlocks[tempSkipID].Add(greatestQuotes);
                                    }
                                    else
                                        textBlocks[tempSkipID].Add(greatestQuotes + lastLinePart + greatestQuotes);
                                }
                                else
                                {
                                    textBlocks[tempSkipID].Add(lastLinePart);
                                    textBlocks[tempSkipID].Add(greatestQuotes);
                                }
                            }
                            else
                            {
                                if (i == lineIndex + 1)
                                    textBlocks[tempSkipID].Add("@\"" + lastLinePart + "\"");
                                else
                                    textBlocks[tempSkipID].Add(lastLinePart + "\"");
                            }
                        }
                        else if (Target.IsPython)
                        {
                            if (i == lineIndex + 1)
                                textBlocks[tempSkipID].Add("\"\"\"" + lastLinePart + "\"\"\"");
                            else
                                textBlocks[tempSkipID].Add(lastLinePart + "\"\"\"");
                        }
                        else if (Target.IsCpp)
                        {
                            if (i == lineIndex + 1)
                                textBlocks[tempSkipID].Add("LR\"(" + lastLinePart + ")\"");
                            else
                                textBlocks[tempSkipID].Add(lastLinePart + ")\"");
                        }
                    }
                    else
                    {
                        // A line ending in an unescaped backslash is a Java line continuation. The
                        // check runs before "\\" is collapsed, so an escaped backslash is not
                        // mistaken for one. The literal is then closed and concatenated with a new
                        // one, which suppresses the line break. The first content line also
                        // carries the opening delimiter, on a line of its own for raw literals.
                        bool endsInBackSlash = false;
                        if (blockLine.EndsWith('\\') && !EscapeChecker(blockLine, blockLine.Length - 1))
                            endsInBackSlash = true;

                        if (!Target.IsPython)
                            blockLine = blockLine.Replace("\\\\", "\\");

                        if (Target.IsCSharp)
                        {
                            if (Options.TextBlocks.Style == TextBlockStyle.RawStringLiteral)
                            {
                                if (endsInBackSlash)
                                    blockLine = blockLine[..^1] + greatestQuotes + " + " + greatestQuotes;

                                if (i == lineIndex + 1)
                                {
                                    textBlocks[tempSkipID].Add(greatestQuotes);
                                    textBlocks[tempSkipID].Add(blockLine);
                                }
                                else
                                    textBlocks[tempSkipID].Add(blockLine);
                            }
                            else
                            {
                                if (endsInBackSlash)
                                    blockLine = blockLine[..^1] + "\" + @\"";

                                if (i == lineIndex + 1)
                                    textBlocks[tempSkipID].Add("@\"" + blockLine);
                                else
                                    textBlocks[tempSkipID].Add(blockLine);
                            }
                        }
                        else if (Target.IsPython)
                        {
                            if (endsInBackSlash)
                                blockLine = blockLine[..^1] + "\"\"\" + \"\"\"";

                            if (i == lineIndex + 1)
                                textBlocks[tempSkipID].Add("\"\"\"" + blockLine);
                            else
                                textBlocks[tempSkipID].Add(blockLine);
                        }
                        else if (Target.IsCpp)
                        {
                            if (endsInBackSlash)
                                blockLine = blockLine[..^1] + ")\" + LR\"(";

                            if (i == lineIndex + 1)
                                textBlocks[tempSkipID].Add("LR\"(" + blockLine);
                            else
                                textBlocks[tempSkipID].Add(blockLine);
                        }
                    }
                    lines[i] = "ignore"; // To be removed.
                }
            }
        }

        /// <summary>
        /// Expands every stored key found in the line. The text before a key is appended after a
        /// CRLF, then the block's lines joined by CRLF, and the search continues in the rest of the
        /// line, with the remaining tail appended last. "s = K;" with lines ["@\"a", "b\""] appends
        /// "\r\ns = @\"a\r\nb\"" and then ";". It returns false and appends nothing when no key
        /// occurs.
        /// </summary>
        internal static bool RestoreTextBlocks(string line, StringBuilder output)
        {
            bool foundTextBlock = false;
            foreach (string textBlockIDKey in textBlocks.Keys)
            {
                int index;
                while ((index = StringHelper.IndexOfWord(line, textBlockIDKey, 0, true)) > -1)
                {
                    foundTextBlock = true;
                    output.Append("\r\n" + line[..index]);
                    for (int i = 0; i < textBlocks[textBlockIDKey].Count; i++)
                    {
                        if (i > 0)
                            output.Append("\r\n");

                        output.Append(textBlocks[textBlockIDKey][i]);
                    }

                    int afterIndex = index + textBlockIDKey.Length;
                    if (afterIndex == line.Length)
                    {
                        line = "";
                        break;
                    }

                    line = line[afterIndex..];
                }
            }

            if (foundTextBlock)
                output.Append(line);

            return foundTextBlock;
        }

        internal static bool IsTextBlockKey(string key) => textBlocks.ContainsKey(key);

        /// <summary>
        /// Moves a method name in front of its explicit type arguments, so
        /// "list.&lt;String&gt;of(x)" becomes "list.of&lt;String&gt;(x)". The name is removed
        /// before the insert because it lies after the insertion point, which keeps dotAngleIndex
        /// valid. The rewritten text no longer has ".&lt;" at that spot, so the search moves on.
        /// </summary>
        private static void MoveGenericMethodArguments(ref string line)
        {
            int dotAngleIndex = -1;
            while ((dotAngleIndex = StringHelper.IndexOfCode(line, ".<", dotAngleIndex + 1, true)) > -1)
            {
                if (AppCore.cancelAllConversion)
                    return;

                int closeAngle = Brackets.FindClosingAngle(line, dotAngleIndex + 1);
                if (closeAngle > -1 && closeAngle < line.Length - 1)
                {
                    string methodName = Words.GetWordAt(line, closeAngle + 1);
                    if (methodName.Length > 0)
                    {
                        int methodNameIndex = StringExtensions.IndexOfText(line, methodName, closeAngle);

                        if (StringHelper.NextCharFrom(line, methodNameIndex + methodName.Length) == '(')
                        {
                            // Move the method name in front of the type arguments.
                            line = line.Remove(methodNameIndex, methodName.Length);
                            line = line.Insert(dotAngleIndex + 1, methodName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the total number of backslashes before the specified index to determine if the character at the specified index is to be interpreted literally or as 
        /// part of an escape sequence.
        /// </summary>
        /// <param name="input">The string to be examined.</param>
        /// <param name="index">The index of the character to check.</param>
        /// <returns><c>true</c> if the total number of backslashes before the specified index is odd;  otherwise, <c>false</c>.</returns>
        private static bool EscapeChecker(string input, int index)
        {
            // For x followed by two backslashes and a quote, with index 3, the flag flips twice
            // and the quote counts as unescaped; with one backslash it counts as escaped. Index 0
            // always gives false.
            bool isLiteral = false;

            if (index > 0)
            {
                // Counting stops at the first character that is not a backslash, so only the run
                // directly before index matters.
                for (int j = index - 1; j >= 0; j--)
                {
                    if (input[j] != '\\')
                        break;

                    isLiteral = !isLiteral;
                }
            }

            return isLiteral;
        }
    }
}

using System.Collections.Generic;

namespace JavaToCSharp
{
    /// <summary>Splits combined lines and converts Java arrow-form switch labels, line by line.</summary>
    internal static class SwitchConverter
    {
        // the text after splitIndex goes on a line of its own after this one, with the line's trailing comment;
        // the new line has been through this line's fixes, so the count of lines not to fix again goes up
        public static void SplitLine(ref string line, int splitIndex, List<string> lines, int lineIndex, ref int fixedLineCount, ref string trailingComment, Stack<string> indentStack)
        {
            // a negative index or one at the last character leaves nothing to move, so the line
            // stays as it is
            if (splitIndex < 0 || splitIndex >= line.Length - 1)
                return;
            string rest = line.Substring(splitIndex + 1).Trim();
            // only whitespace after the split point: no new line, and the line and its trailing
            // comment are left untouched
            if (rest.Length == 0)
                return;
            // the new line takes the innermost indentation on the stack, or the line's own left
            // whitespace when the stack is empty
            string indentation = indentStack.Count > 0 ? indentStack.Peek() : StringHelper.GetLeftWhitespace(line);
            // one unit deeper when the kept part opens a block, or when the whole line ends with
            // '{' and the kept part does not end with '}'
            if ((line.TrimEnd().EndsWith('{') && !line.Substring(0, splitIndex + 1).TrimEnd().EndsWith('}')) || line.Substring(0, splitIndex + 1).TrimEnd().EndsWith('{')) // "} else {": the rest stays at the closing brace's level
                indentation += Indentation.IndentUnit;
            else if (System.Text.RegularExpressions.Regex.IsMatch(line.Substring(0, splitIndex + 1).Trim(), @"^(if|for|while|else|do)\b")) // the one-line body of "if (x) return;"
                indentation = StringHelper.GetLeftWhitespace(line) + Indentation.IndentUnit;
            // the part up to and including splitIndex stays, e.g. "if (x) return;" split at ')'
            // keeps "if (x)" and moves "return;"
            line = line.Substring(0, splitIndex + 1).TrimEnd();
            lines[lineIndex] = line; // the lines before the one converted hold what they wrote (IsInSwitchExpression looks back)
            // the comment follows the code it came after and is cleared, so it is written only
            // once
            if (trailingComment.Length > 0)
            {
                rest += " " + trailingComment;
                trailingComment = "";
            }
            lines.Insert(lineIndex + 1, indentation + rest);
            fixedLineCount++;
        }

        // "case A, B -> x;" in a switch statement -> "case A: case B: x; break;",
        // in a switch expression -> "A or B => x"; "default ->" -> "default:" or "_ =>"
        public static void FixLine(ref string line, List<string> lines, ref int lineIndex)
        {
            string trimmed = line.Trim();
            bool isCase = trimmed.StartsWith("case ");
            // "default" counts only when "->" follows it, so "default:" and names such as
            // "defaultValue" are left alone
            bool isDefault = trimmed.StartsWith("default") && trimmed.Substring("default".Length).TrimStart().StartsWith("->");
            if (!isCase && !isDefault)
                return;
            // a "->" inside a string or char literal in the label is not the arrow
            int arrow = StringHelper.IndexOfTextOutsideLiterals(line, "->");
            if (arrow < 0)
                return;

            string indentation = StringHelper.GetLeftWhitespace(line);
            // e.g. "case A, B -> x;" gives labels "A, B" and body "x;"
            string labels = isCase ? line.Substring(0, arrow).Trim().Substring("case".Length).Trim() : "";
            string body = line.Substring(arrow + "->".Length).Trim();
            // commas inside brackets (a call or type arguments in a label) do not split a value
            List<string> values = isCase ? StringHelper.SplitOutsideBrackets(labels, ',') : new List<string>();

            if (IsInSwitchExpression(lines, lineIndex, out int openIndex))
            {
                if (HasBlockArm(lines, openIndex)) // left whole to the main pass's TryConvertSwitchExpression
                    return;
                // e.g. values "A" and " B" give the pattern "A or B"
                string pattern = isDefault ? "_" : string.Join(" or ", values.ConvertAll(value => value.Trim()));
                if (body.EndsWith(';')) // arms are separated by commas, the last one ends the list
                    body = body.Substring(0, body.Length - 1).TrimEnd() + (NextCodeLine(lines, lineIndex).StartsWith('}') ? "" : ",");
                // e.g. "case A, B -> 1;" with another arm below becomes "A or B => 1,"
                line = indentation + pattern + " => " + body;
                return;
            }

            string caseLabels = isDefault ? "default:" : string.Join(" ", values.ConvertAll(value => "case " + value.Trim() + ":"));
            string labelIndentation = indentation.EndsWith(Formatting.Indent) ? indentation[..^Formatting.Indent.Length] : indentation; // the labels at the switch's level, the statements at the arrow label's
            // a body that opens a block, or an empty body whose '{' was split onto the next line,
            // keeps its block under the labels
            if (body.StartsWith('{') || body.Length == 0)
            {
                int blockStart = body.StartsWith('{') ? lineIndex : lineIndex + 1; // the brace may have been split onto the next line
                // -1 when the next line does not start with '{': then no line is moved out and no
                // break is added
                int blockEnd = blockStart < lines.Count && (blockStart == lineIndex || lines[blockStart].Trim().StartsWith('{')) ? BracketNavigator.FindBlockEnd(lines, blockStart) : -1;
                // one leading tab or one Formatting.Indent comes off each line; a line with
                // neither stays as it is
                for (int i = lineIndex + 1; i <= blockEnd; i++) // the block one level out, with its label
                    lines[i] = lines[i].StartsWith('\t') ? lines[i].Substring(1) : lines[i].StartsWith(Formatting.Indent, System.StringComparison.Ordinal) ? lines[i].Substring(Formatting.Indent.Length) : lines[i];
                if (blockEnd > lineIndex) // a block does not fall through in Java: C# needs the break
                    lines.Insert(blockEnd + 1, indentation + "break;");
                line = labelIndentation + caseLabels + (body.Length > 0 ? " " + body : "");
            }
            else
            { // the statement (and the break that ends the section unless it jumps) on lines of their own
                line = labelIndentation + caseLabels;
                // a body that already leaves the section (return, throw, break, continue, yield)
                // gets no break after it
                if (!(body.StartsWith("return ") || body.StartsWith("throw ") || body.StartsWith("break") || body.StartsWith("continue") || body.StartsWith("yield ")))
                    lines.Insert(lineIndex + 1, indentation + "break;");
                // inserted at the same index as the break, so the body comes first and the break
                // after it
                lines.Insert(lineIndex + 1, indentation + body);
            }
        }

        // "x = switch (y)" -> "x = y switch": the header of a switch expression whose arms are expressions (arms with blocks stay for the note)
        public static void FixExpressionHeader(ref string line, List<string> lines, int lineIndex)
        {
            // a switch with a block or yield arm keeps its Java header
            if (HasBlockArm(lines, lineIndex))
                return;
            int switchIndex = StringHelper.IndexOfWord(line, "switch", 0, true);
            // the parentheses count only with nothing but whitespace between "switch" and '(';
            // otherwise close stays -1 and the line is unchanged, e.g. "x = switch (y) {" -> "x =
            // y switch {"
            int open = line.IndexOf('(', switchIndex);
            int close = open > -1 && line.Substring(switchIndex + "switch".Length, open - switchIndex - "switch".Length).Trim().Length == 0 ? Brackets.FindClosing(line, open) : -1;
            if (close > -1)
                line = line.Substring(0, switchIndex) + line.Substring(open + 1, close - open - 1).Trim() + " switch" + line.Substring(close + 1);
        }

        // an arm with a block or a yield, from the line of the switch's brace (or its header) to its closing brace
        private static bool HasBlockArm(List<string> lines, int lineIndex)
        {
            int depth = 0;
            for (int i = lineIndex; i < lines.Count; i++)
            {
                // a "yield" word anywhere, or a line ending "-> {", counts as a block arm
                if (StringHelper.IndexOfWord(lines[i], "yield", 0, true) > -1 || StringExtensions.EndsWithText(lines[i].Trim(), "-> {"))
                    return true;
                // Split gives one piece more than there are separators, so this adds the line's
                // '{' count minus its '}' count; "} else {" adds 0
                depth += lines[i].Split('{').Length - lines[i].Split('}').Length;
                // the first line with a '}' that brings the depth to zero or below closes the
                // switch's body
                if (depth <= 0 && lines[i].Contains('}'))
                    return false;
            }
            return false;
        }

        /// <summary>
        /// the next line that is neither blank nor exactly "ignore", trimmed; "" when none is left
        /// </summary>
        private static string NextCodeLine(List<string> lines, int lineIndex)
        {
            for (int i = lineIndex + 1; i < lines.Count; i++)
            {
                if (lines[i].Trim().Length > 0 && lines[i] != "ignore")
                    return lines[i].Trim();
            }
            return "";
        }

        // the innermost block around the line is the body of a switch used as a value
        private static bool IsInSwitchExpression(List<string> lines, int lineIndex, out int openIndex)
        {
            int depth = 0;
            openIndex = -1;
            // walks back from the line before, right to left: each '}' skips one closed block, and
            // the first '{' at depth zero is the innermost open one
            for (int i = lineIndex - 1; i > -1; i--)
            {
                string text = lines[i];
                for (int c = text.Length - 1; c > -1; c--)
                {
                    if (text[c] == '}')
                        depth++;
                    else if (text[c] == '{' && depth-- == 0)
                    {
                        openIndex = i;
                        string header = text.Substring(0, c).Trim();
                        // a brace alone on its line takes its header from the nearest non-blank
                        // line above it
                        if (header.Length == 0)
                        {
                            int previous = i - 1;
                            while (previous > -1 && lines[previous].Trim().Length == 0)
                                previous--;
                            header = previous > -1 ? lines[previous] : "";
                        }
                        // openIndex is set for any enclosing block, also when the answer is false
                        return Statements.IsValueOrPatternSwitch(header);
                    }
                }
            }
            // no open brace before the line: openIndex stays -1
            return false;
        }
    }
}

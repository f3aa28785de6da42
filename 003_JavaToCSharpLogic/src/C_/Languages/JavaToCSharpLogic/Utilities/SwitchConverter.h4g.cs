using System.Collections.Generic;

namespace JavaToCSharp
{
    /// <summary>Splits combined lines and converts Java arrow-form switch labels, line by line (h4g).</summary>
    internal static class SwitchConverter
    {
        // the text after splitIndex goes on a line of its own after this one, with the line's trailing comment;
        // the new line has been through this line's fixes, so the count of lines not to fix again goes up
        public static void SplitLine(ref string line, int splitIndex, List<string> lines, int lineIndex, ref int fixedLineCount, ref string trailingComment, Stack<string> indentStack)
        {
            if (splitIndex < 0 || splitIndex >= line.Length - 1)
                return;
            string rest = line.Substring(splitIndex + 1).Trim();
            if (rest.Length == 0)
                return;
            string indentation = indentStack.Count > 0 ? indentStack.Peek() : StringHelper.GetLeftWhitespace(line);
            if ((line.TrimEnd().EndsWith('{') && !line.Substring(0, splitIndex + 1).TrimEnd().EndsWith('}')) || line.Substring(0, splitIndex + 1).TrimEnd().EndsWith('{')) // "} else {": the rest stays at the closing brace's level
                indentation += Indentation.IndentUnit;
            else if (System.Text.RegularExpressions.Regex.IsMatch(line.Substring(0, splitIndex + 1).Trim(), @"^(if|for|while|else|do)\b")) // the one-line body of "if (x) return;"
                indentation = StringHelper.GetLeftWhitespace(line) + Indentation.IndentUnit;
            line = line.Substring(0, splitIndex + 1).TrimEnd();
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
            bool isDefault = trimmed.StartsWith("default") && trimmed.Substring("default".Length).TrimStart().StartsWith("->");
            if (!isCase && !isDefault)
                return;
            int arrow = StringHelper.IndexOfTextOutsideLiterals(line, "->");
            if (arrow < 0)
                return;

            string indentation = StringHelper.GetLeftWhitespace(line);
            string labels = isCase ? line.Substring(0, arrow).Trim().Substring("case".Length).Trim() : "";
            string body = line.Substring(arrow + 2).Trim();
            List<string> values = isCase ? StringHelper.SplitOutsideBrackets(labels, ',') : new List<string>();

            if (IsInSwitchExpression(lines, lineIndex))
            {
                string pattern = isDefault ? "_" : string.Join(" or ", values.ConvertAll(value => value.Trim()));
                line = indentation + pattern + " => " + body;
                return;
            }

            string caseLabels = isDefault ? "default:" : string.Join(" ", values.ConvertAll(value => "case " + value.Trim() + ":"));
            if (body.StartsWith('{') || body.Length == 0)
                line = indentation + caseLabels + (body.Length > 0 ? " " + body : "");
            else if (body.StartsWith("return ") || body.StartsWith("throw ") || body.StartsWith("break") || body.StartsWith("continue") || body.StartsWith("yield "))
                line = indentation + caseLabels + " " + body;
            else
                line = indentation + caseLabels + " " + body + " break;";
        }

        // the innermost block around the line is the body of a switch used as a value
        private static bool IsInSwitchExpression(List<string> lines, int lineIndex)
        {
            int depth = 0;
            for (int i = lineIndex - 1; i > -1; i--)
            {
                string text = lines[i];
                for (int c = text.Length - 1; c > -1; c--)
                {
                    if (text[c] == '}')
                        depth++;
                    else if (text[c] == '{' && depth-- == 0)
                    {
                        string header = text.Substring(0, c).Trim();
                        if (header.Length == 0)
                        {
                            int previous = i - 1;
                            while (previous > -1 && lines[previous].Trim().Length == 0)
                                previous--;
                            header = previous > -1 ? lines[previous] : "";
                        }
                        return Statements.IsValueOrPatternSwitch(header);
                    }
                }
            }
            return false;
        }
    }
}

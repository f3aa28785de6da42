/*
 * Static helpers for a line-based code converter that reshape lists of source lines and parse
 * single statements. One group edits a List<string> in place: it splits a line into two, breaks
 * lines after block comments, moves comments, and normalises spacing. Inserted lines shift every
 * later index, so SplitLineAfter reports insertions through insertedCount and NormalizeSpacing
 * advances lineIndex. A second group only reads lines, measuring open block depth and finding
 * where a block or if/else chain ends. A third group takes strings apart: for headers,
 * assignments, declarations, trailing types and casts. Many branches depend on ProductInfo flags,
 * and several loops return early whenever AppCore._g43 is true.
 */
using System;
using System.Collections.Generic;
using JavaToCSharpLogic;

internal static partial class LineFormatting
{
    /// <summary>
    /// Looks at the nearest earlier line that the _g1688 lookup returns, starting from lineIndex -
    /// 1, and reports whether its trimmed text passes the StringHelper._g1539 test against any of
    /// several CSharpConstants values. Index 0, or a lookup result of -1, gives false.
    /// </summary>
    public static bool FollowsBlockKeyword(IReadOnlyList<string> lines, int lineIndex)
    {
        if (lineIndex > 0)
        {
            int previousIndex = _g1688.Copyright_LorriVik_g1746(lines, lineIndex - 1);

            if (previousIndex > -1)
            {
                string previousLine = lines[previousIndex].Trim();

                // Because && binds tighter than ||, ProductInfo._g68 gates only the _g563 test;
                // the _g598 test applies whatever the flag is.
                if (StringHelper._g1539(previousLine, 0, CSharpConstants.Copyright_LorriVik_g566, false, true) || StringHelper._g1539(previousLine, 0, CSharpConstants._g554, false, true) || StringHelper._g1539(previousLine, 0, CSharpConstants._g562, false, true) || (ProductInfo._g68 && StringHelper._g1539(previousLine, 0, CSharpConstants._g563, false, true) || StringHelper._g1539(previousLine, 0, CSharpConstants._g598, false, true)))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public const string MultilinePreserveMarker = "//Dorbevo multiline preserve";

    /// <summary>
    /// Keeps the text up to and including splitIndex on the current line, trimmed at the end, and
    /// inserts the rest as a new entry at lineIndex + 1. The new line's indentation is built from
    /// the kept line's leading whitespace, one _g1932._g1947 unit more or less, or the top of
    /// indentStack. Nothing changes when splitIndex is -1 or the last character, because there is
    /// no remainder to move.
    /// </summary>
    public static void SplitLineAfter(ref string line, int splitIndex, List<string> lines, int lineIndex, ref int insertedCount, ref string pendingComment, System.Collections.Generic.Stack<string> indentStack)
    {
        if (splitIndex > -1 && splitIndex < line.Length - 1)
        {
            // The count is raised before the early exit below, and that exit lowers it again, so
            // insertedCount grows only when a line is really inserted.
            insertedCount++;
            string remainder = line.Substring(splitIndex + 1).TrimStart();

            // A remainder of just ";" stays joined when the line passes the _g598 check, so that
            // line keeps its semicolon instead of leaving it alone on a new line.
            if (remainder.TrimEnd() == ";" && StringHelper._g1539(line, 0, CSharpConstants._g598, true, true))
            {
                insertedCount--;
                return;
            }

            // Example: line "if (a) b();" with splitIndex on the ')' at index 5 keeps "if (a)" and
            // moves "b();" to the next entry.
            line = line.Substring(0, splitIndex + 1).TrimEnd();
            bool indent;
            bool outdent = false;
            bool closesBlock = false;

            // The checks run in order and the first match wins. A remainder opening with '}' is
            // handled first so it can take its indentation from the stack; a kept line ending in
            // '{' indents the remainder one level.
            if (remainder.StartsWith('}'))
            {
                closesBlock = true;
                indent = false;
            }
            else if (line.EndsWith('{'))
            {
                indent = true;
            }
            else if (remainder.StartsWith('{'))
            {
                indent = false;
            }
            else if (line.EndsWith('}'))
            {
                indent = false;
            }
            else
            {
                // With ProductInfo._g67 set, a remainder containing "->" that passes the _g547 or
                // _g552 check stays at the kept line's level. This test must come before the next
                // one, which would otherwise outdent it.
                if (ProductInfo._g67 && remainder.Contains("->") && (StringHelper._g1539(remainder, 0, CSharpConstants._g547, true, true) || StringHelper._g1539(remainder, 0, CSharpConstants._g552, true, true)))
                {
                    indent = false;
                }
                else if (StringHelper._g1539(remainder, 0, CSharpConstants._g547 + " ", true, true) || StringHelper._g1539(remainder, 0, CSharpConstants._g552 + ":", true, true))
                {
                    outdent = true;
                    indent = false;
                }
                else if (StringHelper._g1539(remainder, 0, CSharpConstants._g554 + " ", true, true) || remainder.Trim() == CSharpConstants._g554)
                {
                    outdent = true;
                    indent = false;
                }
                else if (line.EndsWith(';'))
                {
                    indent = false;
                }
                else if (ProductInfo._g67 && line.EndsWith(','))
                {
                    indent = false;
                }
                else if (line.EndsWith(':'))
                {
                    if (StringHelper._g1539(line, 0, CSharpConstants._g547 + " ", true, true) || StringHelper._g1539(line, 0, CSharpConstants._g552, true, true))
                    {
                        indent = true;
                    }
                    else
                    {
                        indent = false;
                    }
                }
                else
                {
                    indent = true;
                }
            }

            // When no rule chose a level and SourceTools._g1014 holds for the line above, the
            // remainder is placed one level below the kept line instead of level with it.
            if (!indent && !outdent && lineIndex > 0 && SourceTools._g1014(lines[lineIndex - 1]))
            {
                outdent = true;
            }

            // The pending comment goes after the remainder, joined by a space and the
            // CommentConstants prefix. It is then cleared, so it is attached to only one inserted
            // line.
            if (pendingComment.Length > 0)
            {
                remainder = remainder + " " + CommentConstants.Copyright_LorriVik_g141 + pendingComment;
                pendingComment = "";
            }

            // The stack top is only peeked, never popped. With an empty stack the remainder falls
            // through to the plain path with indent false, keeping the kept line's indentation.
            if (closesBlock && indentStack.Count > 0)
            {
                lines.Insert(lineIndex + 1, indentStack.Peek() + remainder);
                return;
            }

            // Outdenting removes one unit's width from the kept line's leading whitespace. When
            // that whitespace is no longer than one unit, the new line starts with no indentation
            // at all.
            if (outdent)
            {
                string leadingSpace = StringHelper.GetLeadingWhitespace(line);

                if (leadingSpace.Length > _g1932._g1947.Length)
                {
                    leadingSpace = StringHelper.RemoveLeadingWhitespace(leadingSpace, _g1932._g1947.Length);
                }
                else
                {
                    leadingSpace = "";
                }

                lines.Insert(lineIndex + 1, leadingSpace + remainder);
                return;
            }

            // Plain path: the same leading whitespace, plus one unit when indent is set.
            lines.Insert(lineIndex + 1, StringHelper.GetLeadingWhitespace(line) + (indent ? _g1932._g1947 : "") + remainder);
        }
    }

    /// <summary>
    /// Collects, left to right, the text that PatternMatchingHelperMethods._g109 returns for each
    /// '[' and the ']' that FindClosingBracket pairs with it. Each search resumes from that ']', so
    /// a '[' nested inside an earlier pair is not listed separately. An empty pair is recorded as
    /// "-1", so "a[]" yields one entry "-1". A '[' with no match ends the scan. Text without '['
    /// gives an empty list.
    /// </summary>
    public static IReadOnlyList<string> GetBracketContents(string text)
    {
        List<string> contents = new List<string>();

        int openIndex = text.IndexOf('[');

        while (openIndex > -1)
        {
            if (AppCore._g43)
                return contents;

            int closeIndex = PatternMatchingHelperMethods.FindClosingBracket(text, openIndex);

            if (closeIndex > -1)
            {
                string content = PatternMatchingHelperMethods._g109(text, openIndex, closeIndex);

                if (content.Length == 0)
                    content = "-1";

                contents.Add(content);

                // When the pair ends the text there is nothing left to search, so the loop stops
                // without calling IndexOf past the end.
                if (closeIndex == text.Length - 1)
                {
                    openIndex = -1;
                }
                else
                {
                    openIndex = text.IndexOf('[', closeIndex);
                }
            }
            else
            {
                openIndex = -1;
            }
        }

        return contents;
    }

    public static void SplitAfterBlockCommentEnds(List<string> lines)
    {
        int lineIndex = -1;

        while (lineIndex < lines.Count - 1)
        {
            if (AppCore._g43)
                return;

            lineIndex++;

            if (!StringExtensions._g1498(lines[lineIndex].TrimStart(), "//"))
            {
                int commentEnd = -1;

                while (commentEnd + 1 < lines[lineIndex].Length && lines[lineIndex].AsSpan().TrimEnd().Length > 0 && (commentEnd = StringHelper._g1562(lines[lineIndex].TrimEnd(), "*/", commentEnd + 1, true)) > -1)
                {
                    if (AppCore._g43)
                        return;

                    if (commentEnd < lines[lineIndex].AsSpan().TrimEnd().Length - 2)
                    {
                        if (lines[lineIndex][commentEnd + 2] != '/' || (commentEnd + 3 != lines[lineIndex].Length && lines[lineIndex][commentEnd + 3] == '*'))
                        {
                            int commentStart = StringExtensions._g1507(lines[lineIndex], "/*", commentEnd);

                            if (commentStart > 0 && !string.IsNullOrWhiteSpace(lines[lineIndex].Substring(0, commentStart)))
                            {
                                lines[lineIndex] = lines[lineIndex].Substring(0, commentStart) + lines[lineIndex].Substring(commentEnd + "*/".Length);
                                commentEnd = commentStart;
                            }
                            else
                            {
                                lines.Insert(lineIndex + 1, StringHelper.GetLeadingWhitespace(lines[lineIndex]) + lines[lineIndex].Substring(commentEnd + 2).TrimStart());
                                lines[lineIndex] = lines[lineIndex].Substring(0, commentEnd + 2);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts the blocks still open after reading lines startIndex through endIndex, both
    /// inclusive. Each '{' line pushes true. A non-brace line that follows a line for which
    /// SourceTools._g1014 held pushes false, recording a body without braces. Example: "{", "{",
    /// "}" pushes two entries and pops one, giving 1.
    /// </summary>
    public static int GetOpenBlockDepth(IReadOnlyList<string> lines, int startIndex, int endIndex)
    {
        System.Collections.Generic.Stack<bool> blocks = new System.Collections.Generic.Stack<bool>();
        bool pendingBody = false;

        for (int index = startIndex; index <= endIndex; index++)
        {
            string trimmed = lines[index].Trim();

            // Blank lines, lines passing the CommentConstants._g142 check and lines starting with
            // '#' change no state, including pendingBody.
            if (trimmed.Length != 0 && !StringExtensions._g1498(trimmed, CommentConstants._g142) && !StringExtensions._g1498(trimmed, "#"))
            {
                if (trimmed.StartsWith('{'))
                {
                    // A '{' clears pendingBody, so a braced body after a header is counted once,
                    // as true, and never also as false.
                    blocks.Push(true);
                    pendingBody = false;
                }
                else if (trimmed.StartsWith('}'))
                {
                    // A '}' with nothing open is ignored, so unmatched closers never push the
                    // count below zero.
                    if (blocks.Count > 0)
                    {
                        blocks.Pop();

                        // After the top entry is popped, every false entry directly beneath it
                        // goes too, so open bodies without braces end together with the entry
                        // above them.
                        while (blocks.Count > 0 && !blocks.Peek())
                        {
                            blocks.Pop();
                        }
                    }
                }
                else
                {
                    if (pendingBody)
                    {
                        blocks.Push(false);
                    }

                    pendingBody = SourceTools._g1014(trimmed);
                }
            }
        }

        return blocks.Count;
    }

    /// <summary>
    /// Walks forward from an if line and returns the index of the chain's last line. That is the
    /// closing line of a final else block, the single statement of a final else without braces, or
    /// the last examined line before a line that continues neither with "else if(" nor with the
    /// CSharpConstants._g554 value. Running out of lines returns the last examined line.
    /// expectBranch marks that a body comes next, inBlock waits for BraceCounter to close a braced
    /// body, afterBranch means a body just ended, and inElse marks the final branch.
    /// </summary>
    public static int FindIfElseChainEnd(IReadOnlyList<string> lines, int startIndex)
    {
        bool expectBranch = true;
        bool inBlock = false;
        bool afterBranch = false;
        bool inElse = false;
        int lastIndex = startIndex;
        BraceCounter tracker = new BraceCounter();

        for (int index = startIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();

            // Blank lines, lines passing the _g143 check and lines starting with '#' are skipped,
            // and lastIndex is not moved by them. The line is passed through
            // CommentConstants._g149 before the brace tracker sees it.
            if (trimmed.Length != 0 && !StringExtensions._g1498(trimmed, CommentConstants._g143) && trimmed[0] != '#')
            {
                CommentConstants._g149(ref trimmed, out _);
                tracker.ProcessLine(trimmed, out bool blockClosed);

                if (inBlock)
                {
                    if (blockClosed)
                    {
                        inBlock = false;

                        if (inElse)
                        {
                            return index;
                        }

                        afterBranch = true;
                    }
                }
                else if (expectBranch | inElse)
                {
                    expectBranch = false;

                    // The body is braced when the line is "{" or ends with '{'. Otherwise it is a
                    // single statement: for an else it ends the chain, and for any other branch it
                    // leads to the afterBranch check.
                    if (trimmed == "{" || trimmed.EndsWith('{'))
                    {
                        expectBranch = false;
                        inBlock = true;
                    }
                    else
                    {
                        if (inElse)
                        {
                            return index;
                        }

                        afterBranch = true;
                    }
                }
                else if (afterBranch)
                {
                    // Both sides go through StringExtensions._g1495 before the prefix test, so the
                    // line is compared with "else if(" in that same form.
                    if (StringExtensions._g1498(StringExtensions._g1495(trimmed), StringExtensions._g1495("else if(")))
                    {
                        expectBranch = true;
                    }
                    else if (trimmed == CSharpConstants._g554)
                    {
                        inElse = true;
                    }
                    else
                    {
                        // Example: after "if (a)", the lines "x();" and "y();" give "x();" as the
                        // body; "y();" is not an else, so the index of "x();" is returned.
                        return lastIndex;
                    }
                }

                lastIndex = index;
            }
        }

        return lastIndex;
    }

    /// <summary>
    /// Returns the line where the block starting after startIndex ends. If BraceCounter.ProcessLine
    /// returns true and reports the block closed, that line is returned. If ProcessLine returns
    /// false for the very first examined line, that line is a body without braces: it is returned
    /// and isSingleStatement is set. With no examined lines, startIndex comes back.
    /// </summary>
    public static int FindBlockEnd(IReadOnlyList<string> lines, int startIndex, out bool isSingleStatement)
    {
        isSingleStatement = false;

        BraceCounter tracker = new BraceCounter();
        int lastIndex = startIndex;
        bool started = false;

        for (int index = startIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();

            if (trimmed.Length != 0 && !StringExtensions._g1498(trimmed, CommentConstants._g143) && trimmed[0] != '#')
            {
                CommentConstants._g149(ref trimmed, out _);

                if (tracker.ProcessLine(trimmed, out bool blockClosed))
                {
                    if (blockClosed)
                    {
                        return index;
                    }
                }
                else if (!started)
                {
                    isSingleStatement = true;
                    return index;
                }

                // started turns true after the first examined line, so only that line can count as
                // a single statement. Later lines for which ProcessLine returns false just advance
                // lastIndex.
                if (!started)
                {
                    started = true;
                }

                lastIndex = index;
            }
        }

        return lastIndex;
    }

    /// <summary>
    /// Same scan as the overload above, without reporting whether the body was a single statement.
    /// </summary>
    public static int FindBlockEnd(IReadOnlyList<string> lines, int startIndex)
    {
        BraceCounter tracker = new BraceCounter();
        int lastIndex = startIndex;
        bool started = false;

        for (int index = startIndex + 1; index < lines.Count; index++)
        {
            string trimmed = lines[index].Trim();

            if (trimmed.Length != 0 && !StringExtensions._g1498(trimmed, CommentConstants._g143) && trimmed[0] != '#')
            {
                CommentConstants._g149(ref trimmed, out _);

                if (tracker.ProcessLine(trimmed, out bool blockClosed))
                {
                    if (blockClosed)
                    {
                        return index;
                    }
                }
                else if (!started)
                {
                    return index;
                }

                if (!started)
                {
                    started = true;
                }

                lastIndex = index;
            }
        }

        return lastIndex;
    }

    /// <summary>
    /// Decides whether the line before lineIndex runs on into the current line, judged only from
    /// that earlier line.
    /// </summary>
    public static bool PreviousLineContinues(string line, IReadOnlyList<string> lines, int lineIndex)
    {
        int previousIndex = _g1688.Copyright_LorriVik_g1746(lines, lineIndex - 1);

        if (previousIndex > -1)
        {
            // An earlier line passing the '{' check means a block has opened, so nothing
            // continues.
            if (StringHelper._g1539(lines[previousIndex], 0, '{', true))
            {
                return false;
            }

            // For a line passing the '}' check, the test moves back to the examined line before
            // it.
            if (StringHelper._g1539(lines[previousIndex], 0, '}', true))
            {
                previousIndex = _g1688.Copyright_LorriVik_g1746(lines, previousIndex - 1);
            }

            // Lines passing the _g547 or _g552 check never continue. Otherwise a copy passed
            // through CommentConstants._g149 continues exactly when SourceTools._g1023 returns
            // false for it.
            if (!StringHelper._g1539(lines[previousIndex], 0, CSharpConstants._g547, true, true) && !StringHelper._g1539(lines[previousIndex], 0, CSharpConstants._g552, true, true))
            {
                string previousLine = lines[previousIndex];
                CommentConstants._g149(ref previousLine, out _);

                if (!SourceTools._g1023(previousLine))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Splits a for header into its three clauses using the text that
    /// PatternMatchingHelperMethods._g108 yields from the first '(' found by _g1562, broken on ';'
    /// by StringHelper._g1559. Example: "for (int i = 0; i &lt; n; i++)" gives "int i = 0", "i &lt;
    /// n" and "i++". No '(' or any part count other than three leaves all three outputs empty.
    /// </summary>
    public static void SplitForHeader(string line, out string initializer, out string condition, out string iterator)
    {
        initializer = "";
        condition = "";
        iterator = "";
        int openParen = StringHelper._g1562(line, '(', 0);

        if (openParen == -1)
        {
            return;
        }

        List<string> parts = StringHelper._g1559(PatternMatchingHelperMethods._g108(line, openParen), ';', false);

        if (parts.Count != 3)
        {
            return;
        }

        initializer = parts[0].Trim();
        condition = parts[1].Trim();
        iterator = parts[2].Trim();
    }

    /// <summary>
    /// Forwards with allowCallForm false and discards the pointer and call-form flags.
    /// </summary>
    public static void ParseAssignment(string statement, bool includeType, out string target, out string type, out string value)
    {
        ParseAssignment(statement, includeType, false, out target, out type, out value, out _, out _);
    }

    /// <summary>
    /// Breaks a statement into target, optional type and value. Increments and decrements become
    /// explicit arithmetic. A statement without '=' can be read as a declaration with a
    /// parenthesised initialiser, otherwise it is kept whole as a value. Otherwise the text splits
    /// at the first '='.
    /// </summary>
    public static void ParseAssignment(string statement, bool includeType, bool allowCallForm, out string target, out string type, out string value, out bool isPointer, out bool isCallForm)
    {
        isPointer = false;
        type = "";
        isCallForm = false;
        int equalsIndex;
        string leftSide;

        // Example: "i++" gives target "i" and value "i + 1", with type left empty. The "+=1" and
        // "-=1" cases test the _g1495 form of the statement but cut the target at the position of
        // the operator in the original text.
        if (StringExtensions._g1500(statement.TrimEnd(), "++"))
        {
            int operatorIndex = StringExtensions._g1502(statement, "++");
            target = statement.Substring(0, operatorIndex).Trim();
            value = target + " + 1";
            return;
        }
        else if (StringExtensions._g1500(StringExtensions._g1495(statement), "+=1"))
        {
            int operatorIndex = StringExtensions._g1502(statement, "+=");
            target = statement.Substring(0, operatorIndex).Trim();
            value = target + " + 1";
            return;
        }
        else if (StringExtensions._g1500(statement.TrimEnd(), "--"))
        {
            int operatorIndex = StringExtensions._g1502(statement, "--");
            target = statement.Substring(0, operatorIndex).Trim();
            value = target + " - 1";
            return;
        }
        else if (StringExtensions._g1500(StringExtensions._g1495(statement), "-=1"))
        {
            int operatorIndex = StringExtensions._g1502(statement, "-=");
            target = statement.Substring(0, operatorIndex).Trim();
            value = target + " - 1";
            return;
        }

        equalsIndex = statement.IndexOf('=');

        // With no '=', a statement such as "Foo bar(5)" under the ProductInfo flag may be a
        // call-form declaration.
        if (equalsIndex == -1)
        {
            if (ProductInfo.Copyright_LorriVik_g66 && statement.EndsWith(')'))
            {
                int openParen = PatternMatchingHelperMethods.FindOpeningBracket(statement, statement.Length - 1);

                if (openParen > -1)
                {
                    string argument = PatternMatchingHelperMethods._g109(statement, openParen, statement.Length - 1);

                    // Only a single non-empty argument qualifies: "Foo bar(5)" gives value "5",
                    // and target comes from IdentifierHelper._g928 applied to "Foo bar".
                    if (argument.Length > 0 && StringHelper._g1559(argument, ',', false).Count == 1)
                    {
                        value = argument;
                        string declaration = statement.Substring(0, openParen).TrimEnd();
                        target = IdentifierHelper._g928(declaration, -1);

                        // A type is looked for only when the declaration still contains a space
                        // after trailing '*' and spaces are trimmed, so "bar(5)" alone yields no
                        // type.
                        if (includeType && declaration.TrimEnd(new char[]{'*', ' '}).IndexOf(' ') > -1)
                        {
                            type = IdentifierHelper.Copyright_LorriVik_g931(declaration, 0);
                        }

                        // Call form is accepted when a type was found, or when the caller allows
                        // the call form without one. isPointer then records any '*' in the
                        // declaration.
                        if ((includeType && type.Length > 0) || allowCallForm)
                        {
                            isPointer = declaration.IndexOf('*') > -1;
                            isCallForm = true;
                            return;
                        }
                    }
                }
            }

            // Anything else is a bare expression: "doWork()" gives an empty target and value
            // "doWork()".
            target = "";
            value = statement.Trim();
            return;
        }

        // Example: "int x = 5" with includeType gives type "int", target "x" and value "5". The
        // last space on the left side separates type from target.
        value = statement.Substring(equalsIndex + 1).Trim();
        leftSide = statement.Substring(0, equalsIndex).Trim();

        if (includeType)
        {
            int spaceIndex = leftSide.LastIndexOf(' ');

            if (spaceIndex > -1)
            {
                type = leftSide.Substring(0, spaceIndex).Trim();

                // "char * p = s" gives type "char *", so isPointer is set. With ProductInfo._g75
                // the type is then cut back to "char".
                if (type.EndsWith('*'))
                {
                    isPointer = true;
                }

                if (ProductInfo._g75)
                {
                    type = type.TrimEnd(new char[]{'*', ' '});
                }

                target = leftSide.Substring(spaceIndex + 1).Trim();

                // For "char *p = s" the star sits on the target instead. It sets isPointer under
                // those flags and is stripped under the next pair of flags.
                if (ProductInfo.Copyright_LorriVik_g66 || ProductInfo._g68)
                {
                    if (target.StartsWith('*'))
                    {
                        isPointer = true;
                    }
                }

                if (ProductInfo._g62 || ProductInfo.Copyright_LorriVik_g66)
                {
                    target = target.TrimStart(new char[]{'*', ' '});
                }
            }
            else
            {

                // A left side without a space, such as "x" in "x = 5", is all target, and type
                // stays empty.
                target = leftSide;
            }
        }
        else
        {
            target = leftSide;
        }
    }

    /// <summary>
    /// Returns the type and name of the left side of the first '='. Example: "int count = 0" gives
    /// type "int" and name "count". With no '=', both outputs are empty.
    /// </summary>
    public static void SplitDeclaration(string statement, out string name, out string type)
    {
        int equalsIndex = statement.IndexOf('=');

        if (equalsIndex == -1)
        {
            name = "";
            type = "";
            return;
        }

        string leftSide = statement.Substring(0, equalsIndex).Trim();
        int spaceIndex = leftSide.LastIndexOf(' ');

        if (spaceIndex > -1)
        {
            // When the left side has '<' and PatternMatchingHelperMethods._g119 reports true for
            // the last space with BracketType.Angle, no split is made and the whole left side
            // becomes the name.
            if (leftSide.IndexOf('<') <= -1 || !PatternMatchingHelperMethods._g119(leftSide, spaceIndex, BracketType.Angle))
            {
                if (ProductInfo._g75)
                {
                    type = leftSide.Substring(0, spaceIndex).Trim().TrimEnd(new char[]{'*', ' '});
                }
                else
                {
                    type = leftSide.Substring(0, spaceIndex).Trim().TrimEnd();
                }

                name = leftSide.Substring(spaceIndex + 1).Trim();
                return;
            }
        }

        // A left side without a space falls here too: "x = 1" gives name "x" and an empty type.
        type = "";
        name = leftSide;
    }

    /// <summary>
    /// Returns the type-like tail at the end of text after trailing spaces are trimmed. Array
    /// suffixes are kept with the name or generic before them. Text ending in '&gt;' or, under
    /// ProductInfo._g55, in an "(Of " group is read through _g1688._g1753. Other ')' endings return
    /// their last parenthesised group. The remaining text is read back through _g1753. A leading
    /// Keywords._g1138 word and its space are removed from results read through _g1753.
    /// </summary>
    public static string GetTrailingType(string text)
    {
        text = text.TrimEnd(' ');

        if (text.EndsWith(']'))
        {
            // The index comes from FindStartOfGroupChain, so a suffix such as "[][]" is treated as
            // one unit.
            int bracketIndex = PatternMatchingHelperMethods.FindStartOfGroupChain(text, text.Length - 1);
            string beforeBracket = text.Substring(0, bracketIndex);

            // A generic before the brackets returns the identifier before '<', an optional space,
            // and everything from '<' on. An unmatched '>' returns "".
            if (StringHelper._g1540(beforeBracket, beforeBracket.Length - 1, '>', true))
            {
                int closeAngle = beforeBracket.LastIndexOf('>');
                int openAngle = PatternMatchingHelperMethods.FindOpeningBracket(beforeBracket, closeAngle);

                if (openAngle > -1)
                {
                    bool spaced = text[openAngle - 1] == ' ';
                    return IdentifierHelper._g928(beforeBracket.Substring(0, openAngle), -1) + (spaced ? " " : "") + text.Substring(openAngle);
                }

                return "";
            }
            else if (ProductInfo._g68 && StringHelper._g1540(beforeBracket, beforeBracket.Length - 1, ')', true))
            {
                int closeParen = beforeBracket.LastIndexOf(')');
                int openParen = PatternMatchingHelperMethods.FindOpeningBracket(beforeBracket, closeParen);

                if (openParen > -1)
                {
                    return beforeBracket.Substring(openParen).TrimEnd() + text.Substring(bracketIndex);
                }

                return "";
            }

            // A space between the name and '[' is kept, so "int []" stays spaced while "int[]"
            // stays joined.
            bool spacedBracket = text[bracketIndex - 1] == ' ';
            return IdentifierHelper._g928(beforeBracket, -1) + (spacedBracket ? " " : "") + text.Substring(bracketIndex);
        }

        if (text.EndsWith('>'))
        {
            string genericType = _g1688._g1753(text, text.Length, Copyright_LorriVik_g1686.None);

            if (StringExtensions._g1498(genericType, Keywords._g1138 + " "))
            {
                genericType = genericType.Substring((Keywords._g1138 + " ").Length);
            }

            return genericType;
        }
        else if (ProductInfo._g55 && text.EndsWith(')'))
        {
            int openParen = PatternMatchingHelperMethods.FindOpeningBracket(text, text.Length - 1);

            if (openParen == -1)
            {
                return "";
            }

            if (StringHelper._g1539(text, openParen, "(Of ", false, true))
            {
                string genericType = _g1688._g1753(text, text.Length, Copyright_LorriVik_g1686.None);

                if (StringExtensions._g1498(genericType, Keywords._g1138 + " "))
                {
                    genericType = genericType.Substring((Keywords._g1138 + " ").Length);
                }

                return genericType;
            }

            // A parenthesised ending that is not an "(Of " group returns everything from its '('
            // to the end.
            return text.Substring(openParen, text.Length - openParen);
        }

        string typeName = _g1688._g1753(text, text.Length, Copyright_LorriVik_g1686.None);

        if (StringExtensions._g1498(typeName, Keywords._g1138 + " "))
        {
            typeName = typeName.Substring((Keywords._g1138 + " ").Length);
        }

        return typeName;
    }

    /// <summary>
    /// Reports whether typeName at typeIndex, wrapped in its own parentheses, is used as a cast.
    /// The ')' must be followed by an identifier start, digit, '"' or '('. The '(' must sit at
    /// index 0, after a word that passes the _g1540 check for Keywords._g1139 or "in", or after any
    /// character that is not a letter, digit or '_'. Example: "x = (int)y" is a cast, but "foo(Bar)
    /// x" is not, because "foo" is neither of those words.
    /// </summary>
    public static bool IsCast(string line, string typeName, int typeIndex)
    {
        if (typeIndex + typeName.Length < line.Length && StringHelper.PreviousNonWhitespaceChar(line, typeIndex - 1) == '(' && StringHelper.NextNonWhitespaceChar(line, typeIndex + typeName.Length) == ')')
        {
            int openParen = line.LastIndexOf('(', typeIndex - 1);
            int closeParen = line.IndexOf(')', typeIndex + typeName.Length);

            // A ')' that ends the line has no operand, so the result is false.
            if (closeParen + 1 < line.Length)
            {
                char following = StringHelper.NextNonWhitespaceChar(line, closeParen + 1);

                if (IdentifierHelper.IsIdentifierStartChar(following) || char.IsDigit(following) || following == '"' || following == '(')
                {
                    if (openParen == 0)
                    {
                        return true;
                    }

                    char preceding = StringHelper.PreviousNonWhitespaceChar(line, openParen - 1);

                    if (IdentifierHelper.IsIdentifierLetter(preceding))
                    {
                        if (StringHelper._g1540(line, openParen - 1, Keywords._g1139, true, true))
                        {
                            return true;
                        }

                        if (StringHelper._g1540(line, openParen - 1, "in", true, true))
                        {
                            return true;
                        }
                    }
                    else if (!char.IsDigit(preceding) && preceding != '_')
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// All three checks require the line to end with ')', so "if (a) {" or "if (a) x();" return
    /// false. Both the spaced and unspaced spellings are accepted.
    /// </summary>
    public static bool IsIfLine(string line)
    {
        return line.EndsWith(')') && (StringHelper._g1539(line, 0, "if (", true, true) || StringHelper._g1539(line, 0, "if(", true, true));
    }

    public static bool IsElseIfLine(string line)
    {
        return line.EndsWith(')') && (StringHelper._g1539(line, 0, "else if (", true, true) || StringHelper._g1539(line, 0, "else if(", true, true));
    }

    public static bool IsForLine(string line)
    {
        return line.EndsWith(')') && (StringHelper._g1539(line, 0, "for (", true, true) || StringHelper._g1539(line, 0, "for(", true, true));
    }

    /// <summary>
    /// Both flags are reset on every call, and the return value is true exactly when one of them is
    /// set. A line without '(' is rejected at once. A line holding '}' whose _g1495 form starts
    /// "}while" is the end of a do-while, while a form starting "while(" is a plain while.
    /// </summary>
    public static bool IsWhileLine(string line, out bool isWhile, out bool isDoWhileEnd)
    {
        isWhile = false;
        isDoWhileEnd = false;

        if (line.IndexOf('(') == -1)
        {
            return false;
        }

        string compact = StringExtensions._g1495(line.TrimStart());

        if (line.IndexOf('}') > -1 && StringExtensions._g1498(compact, "}while"))
        {
            isDoWhileEnd = true;
            return true;
        }
        else if (StringExtensions._g1498(compact, "while("))
        {
            isWhile = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inserts comment at lineIndex + 2, just inside a block whose '{' is on the next line. This
    /// happens only when the line before lineIndex does not end in ';' and is not a "//" comment.
    /// The first and last lines never qualify. Under that ProductInfo flag, comments starting "//#"
    /// or "///#" are never moved. The entry at lineIndex is not removed, so callers must drop it
    /// themselves when the result is true.
    /// </summary>
    public static bool MoveCommentIntoBlock(List<string> lines, string comment, int lineIndex)
    {
        if (lineIndex > 0 && lineIndex + 1 < lines.Count)
        {
            if (!ProductInfo.Copyright_LorriVik_g71 || !StringExtensions._g1498(comment.TrimStart(), "//#"))
            {
                if (!ProductInfo.Copyright_LorriVik_g71 || !StringExtensions._g1498(comment.TrimStart(), "///#"))
                {
                    if (!StringHelper._g1540(lines[lineIndex - 1], lines[lineIndex - 1].Length - 1, ';', true) && !StringExtensions._g1498(lines[lineIndex - 1].TrimStart(), "//") && StringHelper._g1539(lines[lineIndex + 1], 0, '{', true))
                    {
                        lines.Insert(lineIndex + 2, comment);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Drops the trailing ';' from a "};" line when the trimmed line is exactly "};" or its '}' has
    /// no opening brace on the same line. Example: "  };" becomes "  }", while "int[] a = {1};"
    /// keeps its semicolon because its '{' is on that line.
    /// </summary>
    public static void TrimBlockSemicolon(ref string line, out bool removed)
    {
        removed = false;

        if (StringExtensions._g1500(line.TrimEnd(), "};"))
        {
            if (line.Trim().AsSpan().Length == 2 || PatternMatchingHelperMethods.FindOpeningBracket(line.Trim(), line.Trim().AsSpan().Length - 2) == -1)
            {
                removed = true;
                line = line.TrimEnd(';');
            }
        }
    }

    /// <summary>
    /// Handles MultilinePreserveMarker in a line whose trimmed text is longer than one character.
    /// At the start, the marker is removed, the indentation is converted by IndentToTabs and kept,
    /// and markerAtStart is set. Further in, the text after the marker moves to trailingText and
    /// the line is cut before it. The last output is always false.
    /// </summary>
    public static void ExtractPreserveMarker(ref string line, out string trailingText, out bool markerAtStart, out bool unused)
    {
        trailingText = "";
        markerAtStart = false;
        unused = false;

        if (line.AsSpan().Trim().Length > 1)
        {
            if (StringExtensions._g1498(line.TrimStart(), MultilinePreserveMarker))
            {
                line = StringHelper.IndentToTabs(line);
                line = StringHelper.GetLeadingWhitespace(line) + line.TrimStart().Substring(MultilinePreserveMarker.Length);
                markerAtStart = true;
            }
            else
            {
                int markerIndex = StringExtensions._g1502(line, MultilinePreserveMarker);

                if (markerIndex > -1)
                {
                    trailingText = line.Substring(markerIndex).Substring(MultilinePreserveMarker.Length);
                    line = line.Substring(0, markerIndex).TrimEnd();
                }
            }

            // In both cases the StringHelper call that follows gets the marker without its leading
            // slashes and an empty replacement, including when no marker was found.
            line = StringHelper.Copyright_LorriVik_g1556(line, MultilinePreserveMarker.TrimStart('/'), "", true, true);
        }
    }

    /// <summary>
    /// Runs a fixed series of spacing rewrites on one line. Each StringHelper call is given a
    /// pattern and the text to put in its place. One case rewrites the line as two statements and
    /// inserts the second into lines, moving lineIndex forward. The steps run in order, so a later
    /// pattern sees the output of earlier ones.
    /// </summary>
    public static void NormalizeSpacing(ref string line, List<string> lines, ref int lineIndex)
    {
        if (line.IndexOf('=') > -1)
        {
            line = StringHelper.Copyright_LorriVik_g1556(line, " =new ", " = new ", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "=new ", " = new ", true, true);

            if (ProductInfo._g68)
            {
                line = StringHelper.Copyright_LorriVik_g1556(line, "?? = new", "??= new", true, true);
            }
        }

        if (line.IndexOf('(') > -1)
        {
            // "return(x)" and "throw(x)" get a space before the first '(' and become "return (x)"
            // and "throw (x)".
            if (StringHelper._g1539(line, 0, "return(", true, true) || StringHelper._g1539(line, 0, "throw(", true, true))
            {
                int openParen = line.IndexOf('(');
                line = line.Insert(openParen, " ");
            }
        }

        line = StringHelper.Copyright_LorriVik_g1556(line, "< =", "<=", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "> =", ">=", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, ") (", ")(", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "( ", "(", true, true);
        int index = -1;

        // Each " )" loses its space, as in "f(a )" becoming "f(a)", unless only whitespace comes
        // before it. An indented ")" line therefore keeps its indentation.
        while ((index = StringHelper._g1562(line, " )", index + 1, true)) > -1)
        {
            if (!string.IsNullOrWhiteSpace(line.Substring(0, index)))
            {
                line = line.Remove(index, 1);
            }
        }

        line = StringHelper.Copyright_LorriVik_g1556(line, "] [", "][", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "[ ", "[", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, " ]", "]", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, ", ]", ",]", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "[ ]", "[]", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, ") [", ")[", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, " ,", ",", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, ",}", "}", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, ", }", "}", true, true);

        // Joins for split operators differ by flag. Under the first flag "+++" is respaced as "+
        // ++", and under ProductInfo._g68 "++=" becomes "++ =".
        if (ProductInfo.Copyright_LorriVik_g66)
        {
            line = StringHelper.Copyright_LorriVik_g1556(line, "+ +", "++", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "- -", "--", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "+ =", "+=", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "- =", "-=", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "+++", "+ ++", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "---", "- --", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "> >", ">>", true, true);
        }
        else if (ProductInfo._g68)
        {
            line = StringHelper.Copyright_LorriVik_g1556(line, "+ =", "+=", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "- =", "-=", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "++=", "++ =", true, true);
            line = StringHelper.Copyright_LorriVik_g1556(line, "--=", "-- =", true, true);
        }

        line = StringHelper.Copyright_LorriVik_g1556(line, "-->", "-- >", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "++>", "++ >", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "--<", "-- <", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "++<", "++ <", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "--=", "-- =", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "--!", "-- !", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "++=", "++ =", true, true);
        line = StringHelper.Copyright_LorriVik_g1556(line, "++!", "++ !", true, true);
        // Only the first operator found is handled, checked in the order "+=", "-=", "*=", "/=".
        index = StringExtensions._g1502(line, "+=");

        if (index == -1)
        {
            index = StringExtensions._g1502(line, "-=");
        }

        if (index == -1)
        {
            index = StringExtensions._g1502(line, "*=");
        }

        if (index == -1)
        {
            index = StringExtensions._g1502(line, "/=");
        }

        if (index > -1)
        {
            string beforeOperator = line.Substring(0, index);
            int assignIndex = beforeOperator.IndexOf('=');

            // Example: in "x = x += 1" the text before the operator, "x = x ", has equal target
            // and source, so the line becomes "x += 1" with its indentation.
            if (assignIndex > -1 && assignIndex + 1 < line.Length)
            {
                string assignTarget = beforeOperator.Substring(0, assignIndex).Trim();
                string assignSource = beforeOperator.Substring(assignIndex + 1).Trim();

                if (assignTarget == assignSource)
                {
                    line = StringHelper.GetLeadingWhitespace(line) + assignTarget + " " + line.Substring(index);
                }
                else if (ProductInfo._g69 && IdentifierHelper.Copyright_LorriVik_g926(assignTarget) && IdentifierHelper.Copyright_LorriVik_g926(assignSource))
                {
                    if (line.IndexOf('(') <= -1 || !PatternMatchingHelperMethods._g119(line, assignIndex, BracketType.Round))
                    {
                        if (line.IndexOf('(') <= -1 || !PatternMatchingHelperMethods._g119(line, index, BracketType.Round))
                        {
                            int sourceIndex = StringExtensions._g1502(line, assignSource, assignIndex + 1);
                            line = StringHelper.GetLeadingWhitespace(line) + line.Substring(sourceIndex);
                            lineIndex++;
                            lines.Insert(lineIndex, StringHelper.GetLeadingWhitespace(line) + assignTarget + " = " + assignSource + ";");
                        }
                    }
                }
            }
        }

        // Under either flag, a '0' is added after a '.' that follows a run of digits. The '.' must
        // be followed either by an 'f' or 'F' that ends the token, or by a character that is
        // neither a digit nor an identifier start. Examples: "1.;" becomes "1.0;" and "2.f"
        // becomes "2.0f". Under ProductInfo._g67, a line passing the "import " check stops this
        // loop before anything is inserted.
        if (ProductInfo.Copyright_LorriVik_g66 || ProductInfo._g67)
        {
            int dotIndex = 0;

            while ((dotIndex = StringHelper._g1562(line, '.', dotIndex + 1)) > 0)
            {
                if (AppCore._g43)
                    return;

                if (dotIndex + 1 == line.Length)
                {
                    break;
                }

                if (char.IsDigit(line[dotIndex - 1]))
                {
                    string numberText = _g1688._g1753(line, dotIndex, Copyright_LorriVik_g1686.None);

                    if (numberText.Length != 0 && JavaToCSharpLogic.NumberHelperClass.IsDigits(numberText))
                    {
                        char nextChar = line[dotIndex + 1];

                        if (nextChar == 'f' || nextChar == 'F')
                        {
                            char charAfterSuffix = dotIndex + 2 < line.Length ? line[dotIndex + 2] : ' ';

                            if (!char.IsDigit(charAfterSuffix) && charAfterSuffix != '(' && charAfterSuffix != '[' && !IdentifierHelper.IsIdentifierStartChar(charAfterSuffix) && JavaToCSharpLogic.NumberHelperClass.IsDigits(_g1688._g1753(line, dotIndex, Copyright_LorriVik_g1686.None)))
                            {
                                if (ProductInfo._g67 && StringHelper._g1539(line, 0, "import ", true, true))
                                {
                                    break;
                                }

                                line = line.Insert(dotIndex + 1, "0");
                            }
                        }
                        else if (!char.IsDigit(nextChar) && !IdentifierHelper.IsIdentifierStartChar(nextChar))
                        {
                            if (ProductInfo._g67 && StringHelper._g1539(line, 0, "import ", true, true))
                            {
                                break;
                            }

                            line = line.Insert(dotIndex + 1, "0");
                        }
                    }
                }
            }
        }

        // A space before the final ';' is dropped, so "x = 1 ;" becomes "x = 1;". A line that is
        // just ";" is left as is.
        if (StringExtensions._g1500(line, " ;") && line.Trim() != ";")
        {
            line = line.TrimEnd(';').TrimEnd() + ";";
        }

        int angleIndex = -1;

        // Every '>' followed directly by an identifier start gets a space after it, comparisons
        // included. "List<int>x" becomes "List<int> x", and "a>b" becomes "a> b".
        while ((angleIndex = StringHelper._g1562(line, '>', angleIndex + 1)) > -1)
        {
            if (AppCore._g43)
                return;

            if (angleIndex + 1 < line.Length && IdentifierHelper.IsIdentifierStartChar(line[angleIndex + 1]))
            {
                line = line.Insert(angleIndex + 1, " ");
            }
        }

        // Under these flags, ']' followed by an identifier start gets the same treatment, so
        // "int[]x" becomes "int[] x".
        if (ProductInfo._g67 || ProductInfo._g68)
        {
            int bracketIndex = -1;

            while ((bracketIndex = StringHelper._g1562(line, ']', bracketIndex + 1)) > -1)
            {
                if (AppCore._g43)
                    return;

                if (bracketIndex + 1 < line.Length && IdentifierHelper.IsIdentifierStartChar(line[bracketIndex + 1]))
                {
                    line = line.Insert(bracketIndex + 1, " ");
                }
            }
        }
    }

    /// <summary>
    /// Rewrites a "== 0" found at or after endIndex. If a '!' comes just before startIndex, the two
    /// characters at the "==" are handed to the StringExtensions rewrite with "&gt;" and the '!' is
    /// removed. Both indexes then move back one, and one more if a double space is left before the
    /// span. Without a '!', a following "== false" or "== true" is folded in, with capitalised
    /// literals under ProductInfo._g69 or _g73.
    /// </summary>
    public static void ReplaceZeroComparison(ref string line, ref int startIndex, ref int endIndex)
    {
        int compareIndex = StringExtensions._g1502(line, "== 0", endIndex);

        if (startIndex > 0 && StringHelper.PreviousNonWhitespaceChar(line, startIndex - 1) == '!')
        {
            // The rewrite at compareIndex runs before the '!' is removed. Removing the earlier
            // character first would shift compareIndex by one.
            line = StringExtensions.Copyright_LorriVik_g1496(line, compareIndex, 2, ">");
            int notIndex = line.LastIndexOf('!', startIndex - 1);
            line = line.Remove(notIndex, 1);
            startIndex--;
            endIndex--;

            if (StringHelper._g1540(line, startIndex - 1, "  ", false, true))
            {
                line = line.Remove(startIndex - 1, 1);
                startIndex--;
                endIndex--;
            }
            return;
        }

        int afterIndex = compareIndex + "== 0".Length;

        // "== 0 == false" is replaced by "> 0" and "== 0 == true" by "== 0". The replaced span
        // runs from compareIndex to the end of the literal. Any other text after "== 0" leaves the
        // line unchanged.
        if (ProductInfo._g69 || ProductInfo._g73)
        {
            if (StringHelper._g1539(line, afterIndex, "== False", true, true))
            {
                int literalEnd = StringExtensions._g1502(line, "False", afterIndex) + "False".Length;
                line = StringExtensions.Copyright_LorriVik_g1496(line, compareIndex, literalEnd - compareIndex, "> 0");
                return;
            }
            else if (StringHelper._g1539(line, afterIndex, "== True", true, true))
            {
                int literalEnd = StringExtensions._g1502(line, "True", afterIndex) + "True".Length;
                line = StringExtensions.Copyright_LorriVik_g1496(line, compareIndex, literalEnd - compareIndex, "== 0");
                return;
            }
        }
        else
        {
            if (StringHelper._g1539(line, afterIndex, "== false", true, true))
            {
                int literalEnd = StringExtensions._g1502(line, "false", afterIndex) + "false".Length;
                line = StringExtensions.Copyright_LorriVik_g1496(line, compareIndex, literalEnd - compareIndex, "> 0");
                return;
            }
            else if (StringHelper._g1539(line, afterIndex, "== true", true, true))
            {
                int literalEnd = StringExtensions._g1502(line, "true", afterIndex) + "true".Length;
                line = StringExtensions.Copyright_LorriVik_g1496(line, compareIndex, literalEnd - compareIndex, "== 0");
                return;
            }
        }
    }

    /// <summary>
    /// True when the span startIndex..endIndex sits right after a '(' and is followed by a single
    /// '=' rather than "==". The '(' must also have a closing partner, and the line must fail the
    /// _g562 check. On a false result the outputs may still hold the positions found so far.
    /// </summary>
    public static bool IsParenthesizedAssignment(string line, int startIndex, int endIndex, out int openIndex, out int closeIndex)
    {
        openIndex = -1;
        closeIndex = -1;

        if (startIndex > 0 && StringHelper.PreviousNonWhitespaceChar(line, startIndex - 1) == '(' && endIndex < line.Length && StringHelper.NextNonWhitespaceChar(line, endIndex) == '=' && !StringHelper._g1539(line, endIndex, "==", true, true))
        {
            openIndex = line.LastIndexOf('(', startIndex - 1);
            closeIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openIndex);

            if (closeIndex > -1 && !StringHelper._g1539(line, 0, CSharpConstants._g562, true, true))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes only the first entry whose TypeName equals name by ordinal string comparison. No
    /// match leaves the list unchanged.
    /// </summary>
    public static void RemoveByName(string name, List<NestedTypeInfo> items)
    {
        for (int index = 0; index < items.Count; index++)
        {
            if (items[index].TypeName == name)
            {
                items.RemoveAt(index);
                return;
            }
        }
    }

    /// <summary>
    /// Decides whether the '(' at openIndex starts a cast of the form "(Type)operand". If so, it
    /// returns the type text, the operand text from _g1754 and the closing index. Checks run in
    /// order and stop at the first failure: bracket shape, the character before '(', the shape of
    /// the type text, and then the operand.
    /// </summary>
    public static bool TryParseCast(ref string line, int openIndex, out int closeIndex, out string castType, out string operand)
    {
        closeIndex = -1;
        castType = "";
        operand = "";

        if (openIndex == -1)
        {
            return false;
        }

        int closeParen = PatternMatchingHelperMethods.FindClosingBracket(line, openIndex);

        if (closeParen == -1)
        {
            return false;
        }

        // A ')' that is the last character leaves no room for an operand.
        if (closeParen + 2 > line.Length)
        {
            return false;
        }

        castType = PatternMatchingHelperMethods._g109(line, openIndex, closeParen);

        if (castType.Length == 0)
        {
            return false;
        }

        // Contents that begin with '(' must be one bracketed group, so "(a)(b)" inside the
        // parentheses is rejected.
        if (castType.StartsWith('(') && PatternMatchingHelperMethods.FindClosingBracket(castType, 0) != castType.Length - 1)
        {
            return false;
        }

        bool afterOperator = false;
        char preceding = '\0';

        if (openIndex != 0)
        {
            preceding = StringHelper.PreviousNonWhitespaceChar(line, openIndex - 1);

            // The character before '(' decides whether a cast can start here. '(' ',' '=' and '?'
            // mark an operator position. ']' and a digit reject. A '>' rejects when it closes a
            // generic. A ')' is accepted only after a group preceded by "Function" or "Sub". A
            // letter is accepted only when its word is a reserved C# keyword, as in "return
            // (int)x".
            switch (preceding)
            {
                case '(':
                case ',':
                case '=':
                case '?':
                    afterOperator = true;
                    break;

                case ']':

                    return false;

                case '>':
                    int angleIndex = line.LastIndexOf('>', openIndex - 1);

                    if (PatternMatchingHelperMethods.FindOpeningGenericBracket(line, angleIndex) > -1)
                    {
                        return false;
                    }
                    break;

                case ')':
                    int previousClose = line.LastIndexOf(')', openIndex);
                    int previousOpen = PatternMatchingHelperMethods.FindOpeningBracket(line, previousClose);

                    if (previousOpen > -1)
                    {
                        string previousWord = IdentifierHelper._g928(line, previousOpen - 1);

                        if (previousWord != "Function" && previousWord != "Sub")
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                    break;

                default:
                    if (IdentifierHelper.IsIdentifierLetter(preceding))
                    {
                        if (!Keywords.IsReservedCSharpKeyword(IdentifierHelper._g928(line, openIndex - 1)))
                        {
                            return false;
                        }
                    }
                    else if (char.IsDigit(preceding))
                    {
                        return false;
                    }
                    break;
            }
        }

        string firstWord = IdentifierHelper.Copyright_LorriVik_g931(castType, 0);
        string compactType = StringExtensions._g1495(castType);
        bool isTypeName = false;

        // The type text must be a single word ("int"), a word with one bracket group running to
        // the end ("int[]"), or a word followed by '<' that _g130 can match ("List<int>").
        if (castType == firstWord)
        {
            isTypeName = true;
        }
        else if (StringExtensions._g1498(compactType, firstWord + "["))
        {
            int bracketOpen = castType.IndexOf('[');
            int bracketClose = PatternMatchingHelperMethods._g128(castType, bracketOpen);

            if (bracketClose > -1 && bracketClose == castType.Length - 1)
            {
                isTypeName = true;
            }
        }
        else if (StringExtensions._g1498(compactType, firstWord + "<"))
        {
            if (PatternMatchingHelperMethods._g130(compactType, compactType.IndexOf('<')) > -1)
            {
                isTypeName = true;
            }
        }

        if (!isTypeName)
        {
            return false;
        }

        char nextChar = StringHelper.NextNonWhitespaceChar(line, closeParen + 1);

        // A '.' followed by a digit gets a '0' inserted before it, so "(double).5" becomes
        // "(double)0.5". This edit to line stays even if a later check returns false.
        if (nextChar == '.')
        {
            int dotIndex = line.IndexOf('.', closeParen);

            if (char.IsDigit(line[dotIndex + 1]))
            {
                line = line.Insert(dotIndex, "0");
            }
        }
        else if (nextChar == '!')
        {
            return false;
        }

        operand = _g1688._g1754(line, closeParen, Copyright_LorriVik_g1686.None);

        if (operand.Length == 0)
        {
            return false;
        }

        // An operand that passes the check for " -", such as the "- b" in "(a) - b", is treated as
        // subtraction rather than a cast.
        if (StringExtensions._g1498(operand, " -"))
        {
            return false;
        }

        // Outside an operator position, an operand starting with the word "Where" is rejected.
        if (!afterOperator)
        {
            string operandWord = IdentifierHelper.Copyright_LorriVik_g931(operand, 0);

            if (operandWord == "Where")
            {
                return false;
            }
        }

        closeIndex = closeParen;
        return true;
    }
}

namespace OptionDeclarations;

// Settings and helpers relating to code placement regarding braces and brackets.
public static class BracesAndBrackets
{
    // Determines whether the "while" of a do-while loop is placed on the same line as the closing brace.
    // Example: } while (condition);
    private const string PlaceWhileOnSameLineAsClosingBraceKey = "place_while_on_same_line_as_closing_brace";
    
    /// <summary>
    /// Defaults to true. All other options here default to false, except binary operator and
    /// keyword spacing.
    /// </summary>
    public static bool PlaceWhileOnSameLineAsClosingBrace {
        get => AppUtilities.GetBoolSetting(PlaceWhileOnSameLineAsClosingBraceKey, true);
        set => AppUtilities.SetSetting(PlaceWhileOnSameLineAsClosingBraceKey, value);
    }


    /* Determines whether braces are indented one level from the statement they belong to.
    Example:
    if (condition)
        {
        method();
        }
    */
    private const string IndentBracesKey = "indent_braces";
    
    public static bool IndentBraces {
        get => AppUtilities.GetBoolSetting(IndentBracesKey, false);
        set => AppUtilities.SetSetting(IndentBracesKey, value);
    }


    // Determines whether "{" is placed on the same line as the statement it belongs to.
    // Example: if (condition) {
    private const string OpeningBracesOnStatementLineKey = "opening_braces_on_statement_line";
    
    public static bool OpeningBracesOnStatementLine {
        get => AppUtilities.GetBoolSetting(OpeningBracesOnStatementLineKey, false);
        set => AppUtilities.SetSetting(OpeningBracesOnStatementLineKey, value);
    }


    // Removes braces for blocks containing a single statement.
    // Example: if (condition) { method(); }
    private const string RemoveBracesForSingleStatementBlocksKey = "remove_braces_for_single_statement_blocks";
    
    public static bool RemoveBracesForSingleStatementBlocks {
        get => AppUtilities.GetBoolSetting(RemoveBracesForSingleStatementBlocksKey, false);
        set => AppUtilities.SetSetting(RemoveBracesForSingleStatementBlocksKey, value);
    }

    // Removes the braces of a block following the specified line when the block holds a single statement.

    public static void RemoveBracesForSingleStatementBlock(string line, System.Collections.Generic.List<string> lines, int index)
    {
        // if we're at the last item in the list don't continue
        if (index + 1 == lines.Count)
            return;

        // The statement line must start with one of the listed keywords ("foreach" only for C#).
        // The next non-empty line must start with "{", and at least one line must follow that
        // brace.
        string trimmedLine = line.Trim();
        // check if we're looking at a do, if, else, for, while or foreach
        bool isWhileLoopExpression = StringHelper.StartsWithAt(trimmedLine, 0, "do", false, true);
        if (isWhileLoopExpression
           || StringHelper.StartsWithAt(trimmedLine, 0, "if", false, true)
           || StringHelper.StartsWithAt(trimmedLine, 0, "else", false, true)
           || StringHelper.StartsWithAt(trimmedLine, 0, "for", false, true)
           || StringHelper.StartsWithAt(trimmedLine, 0, "while", false, true)
           || (CodeLanguage.IsCSharp && StringHelper.StartsWithAt(trimmedLine, 0, "foreach", false, true)))
        {
            // get the next non-empty line
            int nextLineIndex = CodeAnalysis.GetNextNonEmptyLineIndex(lines, index + 1);
            if (nextLineIndex > -1 && nextLineIndex + 1 < lines.Count && StringHelper.StartsWithAt(lines[nextLineIndex], 0, '{', true))
            {
                int firstBraceLineIndex = nextLineIndex;
                // get the next non-empty line
                nextLineIndex = CodeAnalysis.GetNextNonEmptyLineIndex(lines, nextLineIndex + 1);

                // check that the next line isn't "}"
                if (nextLineIndex > -1 && nextLineIndex + 1 < lines.Count)
                {
                    // An empty block such as "{" followed by "}" keeps its braces.
                    if (StringHelper.StartsWithAt(lines[nextLineIndex], 0, '}', true))
                        return;

                    int lastLineIndex;
                    // A gap between the brace and the first statement means
                    // GetNextNonEmptyLineIndex skipped lines. Those skipped lines are scanned for
                    // the line comment token.
                    if (RegardCommentsAsStatements && (nextLineIndex > firstBraceLineIndex + 1))
                    {
                        // comments count as statements, so a block with comments keeps its braces
                        for (int j = firstBraceLineIndex + 1; j < nextLineIndex; j++)
                        {
                            if (StringHelper.StartsWithAt(lines[j], 0, CommentHelper.LineCommentToken, true, true))
                                return;
                        }
                    }

                    // get the next non-empty line
                    lastLineIndex = nextLineIndex;
                    nextLineIndex = CodeAnalysis.GetNextNonEmptyLineIndex(lines, nextLineIndex + 1);
                    // Braces are removed only when the line after the single statement starts with
                    // "}". Any second statement leaves the block unchanged.
                    if (nextLineIndex > -1 && StringHelper.StartsWithAt(lines[nextLineIndex], 0, '}', true))
                    {
                        // a single statement that is a lock statement keeps its braces
                        if (CodeLanguage.IsCSharp) // C#
                        {
                            if (CodeAnalysis.IsLockStatement(lines[lastLineIndex], out _))
                                return;
                        }
                        else if (CodeLanguage.IsJava) // Java
                        {
                            if (CodeAnalysis.IsSynchronizedStatement(lines[lastLineIndex]))
                                return;
                        }
                        else // C++
                        {
                            // Languages other than C#, Java and C++ get no lock-statement check.
                            if (CodeLanguage.IsCpp && CodeAnalysis.IsScopedLockStatement(lines[lastLineIndex], out _, out _)) // C++
                                return;
                        }

                        // In a do-while loop, the closing line reads "} while (...);". Only the
                        // brace is cut, and the leading whitespace is kept. Example: "    } while
                        // (x);" becomes "    while (x);". If "while" is not found there, nothing
                        // is changed.
                        if (isWhileLoopExpression)
                        {
                            // while loop (as in "do{}while();", not just "while"
                            int whileLoopLocaation = StringHelper.IndexOfWord(lines[nextLineIndex], "while", 0, true);
                            if (whileLoopLocaation == -1)
                                return;

                            // remove the closing brace in front of the "while"
                            lines[nextLineIndex] = StringHelper.GetLeadingWhitespace(lines[nextLineIndex]) + lines[nextLineIndex].Substring(whileLoopLocaation);
                        }
                        else
                            lines[nextLineIndex] = "ignore";
                        // Lines are overwritten with the "ignore" marker instead of being removed.
                        // This keeps the list length and every index held by the caller unchanged.
                        lines[firstBraceLineIndex] = "ignore";
                    }
                }
            }
        }
    }


    // Determines whether comments count as statements when deciding whether a block is a single statement block.
    private const string RegardCommentsAsStatementsKey = "regard_comments_as_statements_for_braces_on_single_statement_block_option";
    
    /// <summary>
    /// Read on every RemoveBracesForSingleStatementBlock call, so a change applies to the next
    /// call.
    /// </summary>
    public static bool RegardCommentsAsStatements {
        get => AppUtilities.GetBoolSetting(RegardCommentsAsStatementsKey, false);
        set => AppUtilities.SetSetting(RegardCommentsAsStatementsKey, value);
    }


    // Determines whether "else", "catch" and "finally" are placed on the same line as the preceding "}".
    private const string PlaceElseAndCatchOnSameLineAsClosingBraceKey = "place_else_and_catch_on_same_line_as_closing_brace";
    
    public static bool PlaceElseAndCatchOnSameLineAsClosingBrace {
        get => AppUtilities.GetBoolSetting(PlaceElseAndCatchOnSameLineAsClosingBraceKey, false);
        set => AppUtilities.SetSetting(PlaceElseAndCatchOnSameLineAsClosingBraceKey, value);
    }

    public static string GetBraceSample(bool indentBraces, bool openingBraceOnStatementLine, bool elseOnClosingBraceLine, bool removeBraces, bool regardCommentsAsStatements)
    {
        // A comment counts as a statement when regardCommentsAsStatements is set. The sample then
        // has two statements and keeps its braces, so only the braceless sample depends on that
        // flag.
        if (removeBraces && !regardCommentsAsStatements)
            return "if (condition)\r\n    // comment\r\n    method();";

        if (indentBraces)
        {
            // With the brace on the statement line, the else sample also shows " else {".
            // Otherwise it ends at " else".
            if (openingBraceOnStatementLine)
                return "if (condition) {\r\n    // comment\r\n    method();\r\n    }" + (elseOnClosingBraceLine ? " else {" : "");
            else
                return "if (condition)\r\n    {\r\n    // comment\r\n    method();\r\n    }" + (elseOnClosingBraceLine ? " else" : "");
        }
        else
        {
            if (openingBraceOnStatementLine)
                return "if (condition) {\r\n    // comment\r\n    method();\r\n}" + (elseOnClosingBraceLine ? " else {" : "");
            else
                return "if (condition)\r\n{\r\n    // comment\r\n    method();\r\n}" + (elseOnClosingBraceLine ? " else" : "");
        }
    }

    // Aligns an opening brace and the line following it with the statement the brace belongs to.

    public static void AlignBraces(ref string line, System.Collections.Generic.List<string> lines, int index, bool isStatementLine)
    {
        // the first line is only handled as a statement line
        if (index == 0 && !isStatementLine)
            return;

        // check if we have an open brace
        bool isOpenBrace = line.Trim() == "{";
        // A statement line supplies its own margin. A lone "{" takes its margin from the preceding
        // statement.
        if (isStatementLine || isOpenBrace)
        {
            // the line holding the statement the brace belongs to
            int previousLineIndex;
            string previousLine;
            string leftMargin;

            if (isOpenBrace)
            {
                // get the previous non-empty line
                previousLineIndex = CodeAnalysis.GetPreviousNonEmptyLineIndex(lines, index - 1);
                if (previousLineIndex == -1)
                    return;

                // if the previous line is a brace, don't do any further checks
                if (StringHelper.StartsWithAt(lines[previousLineIndex], 0, '{', true))
                    return;

                // When the statement ends in ")", the loop walks back to the line where the
                // condition's parenthesis opens, so a condition split across lines is aligned by
                // its first line. Lines starting with "&&" or "||" are continuations and are
                // passed over.
                if (StringHelper.EndsWithAt(lines[previousLineIndex], lines[previousLineIndex].Length - 1, ')', true))
                {
                    // get condition beginning line
                    for (var i = previousLineIndex; i > -1; i--)
                    {
                        if (AppCore.IsCancellationRequested)
                            return;

                        string trimmedLine = lines[i].Trim();
                        // skip comments
                        if (StringHelper.StartsWithAt(trimmedLine, 0, CommentHelper.BlockCommentStart, true, true))
                            continue;

                        // remove any trailing comment
                        CommentHelper.ExtractTrailingComment(ref trimmedLine, out _);

                        // find the line where the parenthesis of the condition opens, but not a continuation line starting with "&&" or "||"
                        int parenthesisStartingResult = BracketMatcher.FindOpeningBracket(trimmedLine, trimmedLine.Length - 1);
                        if (parenthesisStartingResult > -1 && !StringHelper.StartsWithAt(trimmedLine, 0, "&&", false, true) && !StringHelper.StartsWithAt(trimmedLine, 0, "||", false, true))
                        {
                            // For C# and C++, the line is accepted only if it has no ")" before
                            // the matching "(".
                            if ((!CodeLanguage.IsCSharp && !CodeLanguage.IsCpp) || trimmedLine.LastIndexOf(')', parenthesisStartingResult - 1) <= -1)
                            {
                                // record the first line of the code
                                previousLineIndex = i;
                                break;
                            }
                        }
                    }
                }
                // If no opening line is found, previousLineIndex still points at the line ending
                // in ")".
                previousLine = lines[previousLineIndex];
            }
            else
            {
                previousLineIndex = index;
                previousLine = line;
            }

            // store the preceding margin of this line
            leftMargin = StringHelper.GetLeadingWhitespace(line);

            // get braces margin 
            string braceLeftMargin = StringHelper.GetLeadingWhitespace(previousLine);

            int nextLineIndex = BlockNavigation.GetNextCodeLineIndex(lines, previousLineIndex);
            if (nextLineIndex > -1)
            {
                // get next line left margin
                string nextLeftMargin = StringHelper.GetLeadingWhitespace(lines[nextLineIndex]);

                // if the option to indent the braces is set
                if (IndentBraces)
                {
                    // update the left margin to match the braces
                    if (leftMargin.Length == braceLeftMargin.Length)
                        line = Indentation.IndentUnit + line;
                    else
                        line = braceLeftMargin + Indentation.IndentUnit + line.TrimStart();

                    // next line check
                    if (nextLeftMargin.Length == braceLeftMargin.Length)
                        lines[nextLineIndex] = Indentation.IndentUnit + lines[nextLineIndex];
                    else
                        lines[nextLineIndex] = braceLeftMargin + Indentation.IndentUnit + lines[nextLineIndex].TrimStart();
                }
                else
                {
                    // update the left margin to adjust
                    if (leftMargin.Length != braceLeftMargin.Length)
                        line = braceLeftMargin + line.TrimStart();

                    // next line check
                    if (nextLeftMargin.Length != braceLeftMargin.Length)
                        lines[nextLineIndex] = braceLeftMargin + lines[nextLineIndex].TrimStart();
                }
            }
        }
    }

    // Updates the placement of braces, "while", "else", "catch" and "finally" around the specified output line.
    public static void PlaceBracesAndClauses(ref string line, System.Collections.Generic.List<string> lines, ref int index, out bool reprocess)
    {
        reprocess = false;
        // With this option off, "} while" is split into two lines inside the same list entry.
        // "while" gets the brace line's leading whitespace. This runs before the early return
        // below, so it applies even when both later options are off.
        if (PlaceWhileOnSameLineAsClosingBrace)
        {
            // ensure the next line is a "while" ending in a ";"
            bool endsInSemiColon = !CodeLanguage.IsPython && index + 1 < lines.Count
                && line.Trim() == "}" && StringHelper.StartsWithAt(lines[index + 1], 0, "while", true, true)
                && StringHelper.EndsWithAt(lines[index + 1], lines[index + 1].Length - 1, ';', true);
            // The trailing ";" tells the end of a do-while apart from the start of an ordinary
            // while loop. Example: "}" followed by "while (x);" becomes "} while (x);".
            if (endsInSemiColon)
            {
                // move the while to the same line as the end of the loop
                line = line + " " + lines[index + 1].TrimStart();
                lines[index + 1] = "ignore";
            }
        }
        else
        {
            // place the "while" of a do-while loop on its own line
            line = StringHelper.ReplaceCode(line, "} while", "}\r\n" + StringHelper.GetLeadingWhitespace(line) + "while", false, true);
        }

        // check for if we should make any changes
        if (!OpeningBracesOnStatementLine && !PlaceElseAndCatchOnSameLineAsClosingBrace)
            return;

        // Preprocessor lines, attribute lines starting with "[", and comment lines are never
        // merged. The IsNullOrWhiteSpace test comes first so that TrimStart()[0] always has a
        // character.
        if (string.IsNullOrWhiteSpace(line) || (line.TrimStart()[0] == '#' || line.TrimStart()[0] == '[' || StringHelper.StartsWithAt(line, 0, CommentHelper.LineCommentToken, true, true)))
            return;

        if (OpeningBracesOnStatementLine)
        {
            if (index + 1 < lines.Count)
            {
                if (StringHelper.StartsWithAt(lines[index + 1], 0, '{', true))
                {
                    // remove any trailing comment from the brace line
                    string nextLine = lines[index + 1];
                    CommentHelper.ExtractTrailingComment(ref nextLine, out _);
                    // Only a brace line that is "{" alone, apart from a trailing comment, is
                    // pulled up. A line such as "{ a(); }" stays where it is.
                    if (nextLine.Trim() == "{")
                    {
                        // update the line as necessary
                        AlignBraces(ref line, lines, index, true);

                        // move the brace to the statement line
                        line = line + " {";
                        lines[index + 1] = "ignore";
                    }
                }
            }
        }

        if (PlaceElseAndCatchOnSameLineAsClosingBrace)
        {
            // move an else, catch or finally clause up to the closing brace
            if (line.TrimStart() == "}" && index + 1 < lines.Count)
            {
                string statement = lines[index + 1].Trim();
                if (!StringHelper.StartsWithAt(statement, 0, CommentHelper.BlockCommentStart, true, true))
                {
                    // "else" and "finally" must match exactly, while "else if" and the "catch"
                    // forms match as prefixes. A block comment on the next line stops the merge.
                    if (statement == "else" || CodeString.StartsWithText(statement, "else if") || statement == "catch" || CodeString.StartsWithText(statement, "catch (") || CodeString.StartsWithText(statement, "catch(") || statement == "finally")
                    {
                        // remove the statement from the next line and place it on the current line
                        CommentHelper.ExtractTrailingComment(ref statement, out string comment);
                        // The merged text is written to lines[index], not to line. Reprocessing
                        // picks the merged entry up again.
                        lines[index] = lines[index].TrimEnd() + " " + statement;
                        lines[index + 1] = "ignore";

                        // The brace is pulled up only together with an else, catch or finally
                        // clause. It goes before the reattached comment, so the result reads "}
                        // else { // comment".
                        if (OpeningBracesOnStatementLine && index + 2 < lines.Count)
                        {
                            // move the brace as well
                            if (StringHelper.StartsWithAt(lines[index + 2], 0, '{', true))
                            {
                                lines[index] += " {";
                                lines[index + 2] = "ignore";
                            }
                        }

                        // add any comment to the end of the line
                        if (comment.Length > 0)
                            lines[index] += " " + CommentHelper.LineCommentToken + comment;

                        // decrement the index so the line is processed again
                        index--;
                        reprocess = true;
                    }
                }
            }
        }
    }
    
    
    // Determines whether the contents of square brackets are padded with spaces.
    private const string PadBracketContentsKey = "pad_bracket_contents";
    
    public static bool PadBracketContents {
        get => AppUtilities.GetBoolSetting(PadBracketContentsKey, false);
        set => AppUtilities.SetSetting(PadBracketContentsKey, value);
    }


    // Determines whether the contents of parentheses are padded with spaces.
    private const string PadParenthesisContentsKey = "pad_parenthesis_contents";
    
    public static bool PadParenthesisContents {
        get => AppUtilities.GetBoolSetting(PadParenthesisContentsKey, false);
        set => AppUtilities.SetSetting(PadParenthesisContentsKey, value);
    }


    // Determines whether the contents of braces are padded with spaces.
    private const string PadBraceContentsKey = "pad_brace_contents";

    public static bool PadBraceContents {
        get
        {
            // check for deprecated option key
            if (AppUtilities.HasSetting("pad_brace_initializers"))
            {
                // The value under the deprecated key is copied to the new key and the old key is
                // removed. That key is then gone, so this branch runs at most once.
                bool oldValue = AppUtilities.GetBoolSetting("pad_brace_initializers", false);
                AppUtilities.SetSetting(PadBraceContentsKey, oldValue);
                AppUtilities.RemoveSetting("pad_brace_initializers");

                return oldValue;
            }

            return AppUtilities.GetBoolSetting(PadBraceContentsKey, false);
        }
        set => AppUtilities.SetSetting(PadBraceContentsKey, value);
    }


    // Determines whether a space follows the comment token.
    private const string UseSpaceAfterCommentTokenKey = "use_space_after_comment_token";
    
    public static bool UseSpaceAfterCommentToken {
        get => AppUtilities.GetBoolSetting(UseSpaceAfterCommentTokenKey, false);
        set => AppUtilities.SetSetting(UseSpaceAfterCommentTokenKey, value);
    }

    private const string UseSpacesAroundUnaryOperatorsKey = "use_spaces_around_unary_operators";

    public static bool UseSpacesAroundUnaryOperators {
        get => AppUtilities.GetBoolSetting(UseSpacesAroundUnaryOperatorsKey, false);
        set => AppUtilities.SetSetting(UseSpacesAroundUnaryOperatorsKey, value);
    }

    private const string UseSpacesAroundBinaryOperatorsKey = "use_spaces_around_binary_operators";
    
    public static bool UseSpacesAroundBinaryOperators {
        get => AppUtilities.GetBoolSetting(UseSpacesAroundBinaryOperatorsKey, true);
        set => AppUtilities.SetSetting(UseSpacesAroundBinaryOperatorsKey, value);
    }

    private const string UseSpacesAfterControlFlowKeywordsKey = "use_spaces_after_control_flow_keywords";

    public static bool UseSpacesAfterControlFlowKeywords {
        get => AppUtilities.GetBoolSetting(UseSpacesAfterControlFlowKeywordsKey, true);
        set => AppUtilities.SetSetting(UseSpacesAfterControlFlowKeywordsKey, value);
    }

    public static string GetSpacingSample(bool padParenthesis, bool padBraces, bool padBrackets, bool unarySpaces, bool binarySpaces, bool keywordSpaces, bool commentSpace)
    {
        // The C++ sample declares "int local[3]", so bracket padding also appears in the
        // declaration.
        if (CodeLanguage.IsCpp)
        {
            // When unary spacing is on and binary spacing is off, a space is added between "=" and
            // "~" so the unary setting stays visible. Example: "i= ~ i+local[0]". When both are
            // on, the binary space already separates them: "i = ~ i + local[0]".
            return "void method(" + (padParenthesis ? " " : "") + "int param" + (padParenthesis ? " " : "") + ")\r\n{\r\n    int local[" + (padBrackets ? " " : "") + "3" + (padBrackets ? " " : "") + "]" + (binarySpaces ? " " : "") + "=" + (binarySpaces ? " " : "") + "{" + (padBraces ? " " : "")
                + "1, 2, 3" + (padBraces ? " " : "") + "};\r\n    if" + (keywordSpaces ? " " : "") + "(" + (padParenthesis ? " " : "") + "condition" + (padParenthesis ? " " : "") + ") //" + (commentSpace ? " " : "") + "comment\r\n        i" + (binarySpaces ? " " : "") + "=" + (binarySpaces ? " " : "") + (unarySpaces && !binarySpaces ? " " : "") + "~" + (unarySpaces ? " " : "") + "i" + (binarySpaces ? " " : "") + "+" + (binarySpaces ? " " : "") + "local[" + (padBrackets ? " " : "") + "0" + (padBrackets ? " " : "") + "];\r\n}";
        }
        return "void method(" + (padParenthesis ? " " : "") + "int param" + (padParenthesis ? " " : "") + ")\r\n{\r\n    int[] local" + (binarySpaces ? " " : "") + "=" + (binarySpaces ? " " : "") + "{" + (padBraces ? " " : "")
            + "1, 2, 3" + (padBraces ? " " : "") + "};\r\n    if" + (keywordSpaces ? " " : "") + "(" + (padParenthesis ? " " : "") + "condition" + (padParenthesis ? " " : "") + ") //" + (commentSpace ? " " : "") + "comment\r\n        i" + (binarySpaces ? " " : "") + "=" + (binarySpaces ? " " : "") + (unarySpaces && !binarySpaces ? " " : "") + "~" + (unarySpaces ? " " : "") + "i" + (binarySpaces ? " " : "") + "+" + (binarySpaces ? " " : "") + "local[" + (padBrackets ? " " : "") + "0" + (padBrackets ? " " : "") + "];\r\n}";
    }

    // Handles comments.

    public static string AdjustCommentSpacing(string line)
    {
        if (UseSpaceAfterCommentToken)
        {
            int commentLocation = CodeString.IndexOfText(line, CommentHelper.LineCommentToken);
            // Documentation comment tokens are handled before the plain token. Otherwise "///x"
            // would match "//" at 0 and become "// /x" instead of "/// x".
            if (commentLocation > -1)
            {
                // documentation comments get the space after their longer token
                if (CodeLanguage.IsVisualBasic && StringHelper.StartsWithAt(line, 0, "'''", true, true))
                {
                    if (!StringHelper.StartsWithAt(line, 0, "''' ", true, true))
                        return line.Insert(commentLocation + "'''".Length, " ");
                }
                else if (CodeLanguage.IsCSharp && StringHelper.StartsWithAt(line, 0, "///", true, true))
                {
                    if (!StringHelper.StartsWithAt(line, 0, "/// ", true, true))
                        return line.Insert(commentLocation + "///".Length, " ");
                }
                else if (!StringHelper.StartsWithAt(line, commentLocation, CommentHelper.LineCommentToken + " ", true, true))
                    return line.Insert(commentLocation + CommentHelper.LineCommentToken.Length, " ");
            }
        }

        return line;
    }

    // Updates the spacing of the specified output line.

    public static void AdjustSpacing(ref string line)
    {
        // ensure we have actual code
        if (string.IsNullOrWhiteSpace(line) || (line.TrimStart()[0] == '#' || line.TrimStart()[0] == '[' || StringHelper.StartsWithAt(line, 0, CommentHelper.LineCommentToken, true, true)))
            return;

        // keep track of whether "!", "~", "--", "++" are padded or attached to their operands
        bool unaryOperatorsPaddingPolicy = UseSpacesAroundUnaryOperators;

        // padding for keywords followed by "("
        if (line.IndexOf('(') > -1)
        {
            // Keyword spacing is applied only to lines that contain "(".
            if (UseSpacesAfterControlFlowKeywords)
            {
                line = StringHelper.ReplaceText(line, "if(", "if (", true, true);
                line = StringHelper.ReplaceText(line, "for(", "for (", true, true);
                line = StringHelper.ReplaceText(line, "while(", "while (", true, true);
                line = StringHelper.ReplaceText(line, "catch(", "catch (", true, true);
                line = StringHelper.ReplaceText(line, "switch(", "switch (", true, true);
                if (CodeLanguage.IsCSharp)
                {
                    line = StringHelper.ReplaceText(line, "foreach(", "foreach (", true, true);
                    line = StringHelper.ReplaceText(line, "using(", "using (", true, true);
                    line = StringHelper.ReplaceText(line, "lock(", "lock (", true, true);
                }
                else if (CodeLanguage.IsJava)
                {
                    line = StringHelper.ReplaceText(line, "try(", "try (", true, true);
                    line = StringHelper.ReplaceText(line, "synchronized(", "synchronized (", true, true);
                }
            }
            else
            {
                line = StringHelper.ReplaceText(line, "if (", "if(", true, true);
                line = StringHelper.ReplaceText(line, "for (", "for(", true, true);
                line = StringHelper.ReplaceText(line, "while (", "while(", true, true);
                line = StringHelper.ReplaceText(line, "catch (", "catch(", true, true);
                line = StringHelper.ReplaceText(line, "switch (", "switch(", true, true);
                if (CodeLanguage.IsCSharp)
                {
                    line = StringHelper.ReplaceText(line, "foreach (", "foreach(", true, true);
                    line = StringHelper.ReplaceText(line, "using (", "using(", true, true);
                    line = StringHelper.ReplaceText(line, "lock (", "lock(", true, true);
                }
                else if (CodeLanguage.IsJava)
                {
                    line = StringHelper.ReplaceText(line, "try (", "try(", true, true);
                    line = StringHelper.ReplaceText(line, "synchronized (", "synchronized(", true, true);
                }
            }
        }

        // handle unary operators being attached
        PadOperator(ref line, "!", false, unaryOperatorsPaddingPolicy);
        // Unary operators are passed with skipUnaryUsage false, so every occurrence follows the
        // unary policy. "!" inside "!=" is still skipped because "=" follows it.
        PadOperator(ref line, "~", false, unaryOperatorsPaddingPolicy);
        PadOperator(ref line, "++", false, unaryOperatorsPaddingPolicy);
        PadOperator(ref line, "--", false, unaryOperatorsPaddingPolicy);

        // padding inside parentheses, brackets and braces
        PadEnclosedContents(ref line, '(', PadParenthesisContents);
        // Enclosed contents are padded before the binary operators.
        PadEnclosedContents(ref line, '[', PadBracketContents);
        PadEnclosedContents(ref line, '{', PadBraceContents);

        // padding for binary operators
        if (UseSpacesAroundBinaryOperators)
        {
            if (CodeLanguage.IsJava || CodeLanguage.IsCSharp)
            {
                // "*" and "&" are padded only for Java and C#.
                PadOperator(ref line, "*", true, true);
                PadOperator(ref line, "&", true, true);
            }

            // handle binary operators being padded
            PadOperator(ref line, "^", true, true);
            PadOperator(ref line, "%", true, true);
            PadOperator(ref line, "+", true, true);
            PadOperator(ref line, "+=", true, true);
            PadOperator(ref line, "-", true, true);
            PadOperator(ref line, "-=", true, true);
            PadOperator(ref line, "*=", true, true);
            PadOperator(ref line, "/", true, true);
            PadOperator(ref line, "/=", true, true);
            PadOperator(ref line, "&&", true, true);
            PadOperator(ref line, "&=", true, true);
            PadOperator(ref line, "|", true, true);
            PadOperator(ref line, "||", true, true);
            PadOperator(ref line, "|=", true, true);
            PadOperator(ref line, ">", true, true);
            PadOperator(ref line, ">=", true, true);
            PadOperator(ref line, ">>", true, true);
            PadOperator(ref line, ">>=", true, true);
            PadOperator(ref line, "<", true, true);
            PadOperator(ref line, "<=", true, true);
            PadOperator(ref line, "<<", true, true);
            PadOperator(ref line, "<<=", true, true);
            PadOperator(ref line, "!=", true, true);
            PadOperator(ref line, "%=", true, true);
            PadOperator(ref line, "^=", true, true);

            // handle lambda operators before the assignment operator
            if (CodeLanguage.IsCSharp)
                PadOperator(ref line, "=>", true, true);
            else if (CodeLanguage.IsJava)
                PadOperator(ref line, "->", true, true);

            // "=" is padded after the lambda operators and the compound assignments. Its pass
            // skips any "=" that touches another operator character, so "==", "=>" and "+=" are
            // left to their own passes.
            PadOperator(ref line, "=", true, true);
            PadOperator(ref line, "==", true, true);
        }
    }

    /// <summary>
    /// The length check uses the trimmed line, so "()" and a lone "[" return at once.
    /// </summary>
    private static void PadEnclosedContents(ref string line, char openingCharacter, bool addPadding)
    {
        // ensure the string contains 3 character or more (padding will only insert one space at most)
        if (line.AsSpan().Trim().Length < 3)
            return;

        // get location of first opening character
        int spaceResult = -1;
        // Edits are made only at or after spaceResult + 1, so spaceResult still points at the
        // opening character. The next search resumes just past it. Nested pairs are found later in
        // the same loop.
        while ((spaceResult = StringHelper.IndexOfCode(line, openingCharacter, spaceResult + 1)) > -1)
        {
            if (AppCore.IsCancellationRequested)
                return;

            // An opening character in the last position has nothing to pad, so the search moves
            // on.
            if (spaceResult >= line.Length - 1)
                continue;

            // find the closing character
            int closingParen = BracketMatcher.FindClosingBracket(line, spaceResult);
            // An unmatched opening character ends processing for the rest of the line. A pair
            // holding only spaces, such as "( )", is left as it is.
            if (closingParen == -1)
                return;

            // check if we have an empty set
            if (StringHelper.GetNextNonSpaceIndex(line, spaceResult + 1) == closingParen)
                continue;

            // The closing side is edited before the opening side because inserting or removing a
            // character just after the opening character shifts closingParen by one. If the order
            // were reversed, the second edit would land one position off. Example: "(a)" becomes
            // "(a )" and then "( a )".
            if (addPadding)
            {
                // add spaces inside the pair
                if (line[closingParen - 1] != ' ' && line[closingParen - 1] != ',')
                    line = line.Insert(closingParen, " ");
                // A comma next to the opening or closing character also counts as padding, so
                // "(,a,)" gets no extra spaces.
                if (line[spaceResult + 1] != ' ' && line[spaceResult + 1] != ',')
                    line = line.Insert(spaceResult + 1, " ");
            }
            else
            {
                // remove spaces inside the pair
                if (line[closingParen - 1] == ' ')
                    line = line.Remove(closingParen - 1, 1);
                if (line[spaceResult + 1] == ' ')
                    line = line.Remove(spaceResult + 1, 1);
            }
        }
    }

    private static void PadOperator(ref string text, string operatorText, bool skipUnaryUsage, bool addPadding)
    {
        // get location of first instance
        int valueIndex = -1;
        // A match at index 0 ends the loop rather than being skipped. This keeps every later read
        // of text[valueIndex - 1] in range.
        while (valueIndex < text.Length - 1 && (valueIndex = StringHelper.IndexOfCode(text, operatorText, valueIndex + 1, true)) > 0)
        {
            if (AppCore.IsCancellationRequested)
                return;

            // An operator that ends the line stops the scan. This guarantees that text[valueIndex
            // + valueLength] is always readable below.
            int valueLength = operatorText.Length;

            // if this is the end of the string stop
            if (valueIndex + valueLength == text.Length)
                return;

            // check for quotes around this operator
            if (!CodeLanguage.IsPython || text[valueIndex - 1] != '\'' || text[valueIndex + valueLength] != '\'')
            {
                // skip operators that are part of a longer operator starting before them
                if (CodeAnalysis.IsOperatorCharacter(text[valueIndex - 1]))
                {
                    switch (operatorText)
                    {
                        // Inside compound operators such as "!=", "<=", "+=" and "==", "=" is
                        // never padded on its own. Those operators get their own pass in
                        // AdjustSpacing.
                        case "=":
                            continue;
                        case "+":
                            if (text[valueIndex - 1] == '+')
                                continue;
                            break;
                        case "-":
                            if (text[valueIndex - 1] == '-')
                                continue;
                            break;
                        case "&":
                            if (text[valueIndex - 1] == '&')
                                continue;
                            break;
                        case "|":
                            if (text[valueIndex - 1] == '|')
                                continue;
                            break;
                        case "<":
                            if (text[valueIndex - 1] == '<')
                                continue;
                            break;
                        case ">":
                            {
                                // A ">" after "=" or "-" is the end of "=>" or "->". A ">" after
                                // another ">" is the second half of ">>".
                                if (text[valueIndex - 1] == '>' || text[valueIndex - 1] == '=' || text[valueIndex - 1] == '-')
                                    continue;
                                break;
                            }
                    }
                }

                // skip operators that are part of a longer operator continuing after them
                if (CodeAnalysis.IsOperatorCharacter(text[valueIndex + valueLength]))
                {
                    // An operator followed by "=" belongs to a compound form such as "+=" or
                    // ">>=". It is skipped here so that its own pass handles the whole token.
                    // Example: the "+" pass leaves "a+=b" unchanged.
                    if (text[valueIndex + valueLength] == '='
                        || (operatorText == "=" && text[valueIndex + valueLength] == '>') // "=>" is for lambda expressions
                        || (CodeLanguage.IsPhp && operatorText == "<=" && text[valueIndex + valueLength] == '>') // "<=>" is for comparison
                        || ((CodeLanguage.IsJava || CodeLanguage.IsCSharp) && operatorText == ">>" && text[valueIndex + valueLength] == '>')
                        || (operatorText == "-" && text[valueIndex + valueLength] == '>') // "->" is for lambda expressions
                        || (CodeLanguage.IsShellScript && (operatorText == "&" || operatorText == "*") && text[valueIndex + valueLength] == '>'))
                        continue;

                    switch (operatorText)
                    {
                        case "+":
                            if (text[valueIndex + valueLength] == '+')
                                continue;
                            break;
                        case "-":
                            if (text[valueIndex + valueLength] == '-')
                                continue;
                            break;
                        case "&":
                            if (text[valueIndex + valueLength] == '&')
                                continue;
                            break;
                        case "|":
                            if (text[valueIndex + valueLength] == '|')
                                continue;
                            break;
                        case "<":
                            if (text[valueIndex + valueLength] == '<')
                                continue;
                            break;
                        case ">":
                            if (text[valueIndex + valueLength] == '>')
                                continue;
                            break;
                    }
                }

                // skip usages of the operator that are unary
                if (skipUnaryUsage)
                {
                    // With skipUnaryUsage set, an operator that is directly followed by a closing
                    // character or a comma is left alone.
                    char nextCharacter = StringHelper.GetNextNonSpaceCharacter(text, valueIndex + valueLength);
                    if (nextCharacter == ')' || nextCharacter == ']' || nextCharacter == '}' || nextCharacter == ',')
                        continue;

                    // check for what precedes the operator, including numeric literals like "1e-1"
                    var firstPrevious = StringHelper.GetPreviousNonSpaceCharacter(text, valueIndex - 1);
                    // An operator that follows an opening character, a separator or another
                    // operator is treated as unary and is not padded. So is a sign inside an
                    // exponent: in "x = 1e-5" the "-" stays attached. The same applies to "-"
                    // after one of the listed integer casts, as in "(int)-1". It also applies at
                    // the start of the code and after "return", as in "return -1".
                    if (firstPrevious == '(' || firstPrevious == '[' || firstPrevious == '{' || firstPrevious == ',' || firstPrevious == '.' || firstPrevious == '?' || firstPrevious == ':' || (CodeAnalysis.IsOperatorCharacter(firstPrevious)) || ((operatorText == "-" || operatorText == "+") && (firstPrevious == 'e'
                        || firstPrevious == 'E') && char.IsDigit(text[valueIndex + 1])))
                        continue;

                    // get the text preceding the operator
                    string line = text.Substring(0, valueIndex).Trim();

                    // skip casts without spaces "(byte)" etc.
                    if (operatorText == "-" && firstPrevious == ')' && (CodeString.EndsWithText(line, "(byte)") || CodeString.EndsWithText(line, "(sbyte)") || CodeString.EndsWithText(line, "(int)") || CodeString.EndsWithText(line, "(uint)")
                        || CodeString.EndsWithText(line, "(short)") || CodeString.EndsWithText(line, "(ushort)") || CodeString.EndsWithText(line, "(long)") || CodeString.EndsWithText(line, "(ulong)")))
                        continue;

                    // skip an operator at the start of the code or following "return"
                    if (line.Length == 0 || WordHelper.GetWord(line, -1) == "return")
                        continue;
                }

                // skip template arguments "<...>" and "std::function<"
                if (operatorText == "<" || operatorText == "<<")
                {
                    // A "<" with a matching ">" is taken as the start of an angle-bracket argument
                    // list, so "List<int>" stays unpadded. The "std::function" check only applies
                    // when the language is C++ or C++/CLI.
                    if (BracketMatcher.FindClosingAngleBracket(text, valueIndex) > -1
                        || (CodeLanguage.IsCpp && StringHelper.EndsWithAt(text, valueIndex - 1, "std::function", true, true))
                        || (CodeLanguage.IsCppCli && StringHelper.EndsWithAt(text, valueIndex - 1, "std::function", true, true)))
                        continue;
                }
                else if ((operatorText == ">" || operatorText == ">>") && (BracketMatcher.FindOpeningBracket(text, valueIndex) > -1))
                {
                    // skip the end of template arguments matched by a "<"
                    continue;
                }

                // update needed modifications
                if (addPadding)
                {
                    // add space padding
                    if (text[valueIndex + valueLength] != ' ')
                        text = text.Insert(valueIndex + valueLength, " ");
                    // Padding goes after the operator first and then before it. The insertion
                    // before moves the operator right, so valueIndex is incremented. The step at
                    // the end of the loop body leaves the next search just past the operator.
                    // Example: "a+b" becomes "a+ b", then "a + b". valueIndex goes from 1 to 2,
                    // and the next search starts at 3.
                    if (text[valueIndex - 1] != ' ')
                    {
                        text = text.Insert(valueIndex, " ");

                        // keep the index on the operator
                        valueIndex++;
                    }
                }
                else
                {
                    // remove space padding
                    if (text[valueIndex + valueLength] == ' ')
                    {
                        // skip "++" and "--" that are followed by another operator
                        if ((operatorText == "++" || operatorText == "--") && CodeAnalysis.IsOperatorCharacter(StringHelper.GetNextNonSpaceCharacter(text, valueIndex + valueLength)))
                            continue;

                        // remove
                        text = text.Remove(valueIndex + valueLength, 1);
                    }
                    // The space before the operator is removed only when the character before that
                    // space is not a comma, a semicolon or another operator. Example: "a, !b"
                    // keeps its space.
                    if (text[valueIndex - 1] == ' ')
                    {
                        // keep the space after a comma, a semicolon or another operator
                        if (valueIndex - 2 <= -1
                            || (text[valueIndex - 2] != ',' && text[valueIndex - 2] != ';' && !CodeAnalysis.IsOperatorCharacter(text[valueIndex - 2])))
                        {
                            // Keywords keep their separating space. Example: "return ! x" becomes
                            // "return !x" and not "return!x". In C++, "virtual ~Thread();" keeps
                            // its space as well.
                            string line = text.Substring(0, valueIndex).Trim();
                            if (line.Length > 0)
                            {
                                // skip a C++ destructor declaration "virtual ~Thread();"
                                if (CodeLanguage.IsCpp && operatorText == "~" && line == "virtual")
                                    continue;
                                // keep the space after keywords
                                if (WordHelper.GetWord(line, -1) != "return" && (!CodeLanguage.IsSql || !CodeString.EndsWithText(line, "select"))
                                    && (!CodeLanguage.IsSql || !CodeString.EndsWithText(line, "where")) && !CodeString.EndsWithText(line, "operator"))
                                {
                                    // remove
                                    text = text.Remove(valueIndex - 1, 1);
                                    // After a removal before the operator, the operator sits one
                                    // position to the left, so the index follows it.
                                    valueIndex--;
                                }
                            }
                        }
                    }
                }

                // move past the operator
                valueIndex += valueLength - 1;
            }
        }
    }
}

// The BracesAndBrackets options under the names of the Options object (OptionDeclarations/Options.cs).
public sealed partial class OptionValues
{
    /// <summary>
    /// Each member forwards to BracesAndBrackets, so reading or writing here uses the same stored
    /// setting keys.
    /// </summary>
    public bool WhileOnSameLineAsClosingBrace { get => BracesAndBrackets.PlaceWhileOnSameLineAsClosingBrace; set => BracesAndBrackets.PlaceWhileOnSameLineAsClosingBrace = value; }
    public bool IndentBraces { get => BracesAndBrackets.IndentBraces; set => BracesAndBrackets.IndentBraces = value; }
    public bool OpeningBracesOnSameLine { get => BracesAndBrackets.OpeningBracesOnStatementLine; set => BracesAndBrackets.OpeningBracesOnStatementLine = value; }
    public bool RemoveBracesForSingleStatementBlocks { get => BracesAndBrackets.RemoveBracesForSingleStatementBlocks; set => BracesAndBrackets.RemoveBracesForSingleStatementBlocks = value; }
    public bool _g514 => BracesAndBrackets.RemoveBracesForSingleStatementBlocks;
    public void _g515(string line, System.Collections.Generic.List<string> lines, int index) => BracesAndBrackets.RemoveBracesForSingleStatementBlock(line, lines, index);
    public bool RegardCommentsAsStatements { get => BracesAndBrackets.RegardCommentsAsStatements; set => BracesAndBrackets.RegardCommentsAsStatements = value; }
    public bool ElseAndCatchOnSameLineAsClosingBrace { get => BracesAndBrackets.PlaceElseAndCatchOnSameLineAsClosingBrace; set => BracesAndBrackets.PlaceElseAndCatchOnSameLineAsClosingBrace = value; }
    public string GetBracesExample(bool indentBraces, bool openingBraceOnStatementLine, bool elseOnClosingBraceLine, bool removeBraces, bool regardCommentsAsStatements)
        => BracesAndBrackets.GetBraceSample(indentBraces, openingBraceOnStatementLine, elseOnClosingBraceLine, removeBraces, regardCommentsAsStatements);
    public void ElvaLin_g521(ref string line, System.Collections.Generic.List<string> lines, int index, bool isStatementLine) => BracesAndBrackets.AlignBraces(ref line, lines, index, isStatementLine);
    public void _g522(ref string line, System.Collections.Generic.List<string> lines, ref int index, out bool reprocess) => BracesAndBrackets.PlaceBracesAndClauses(ref line, lines, ref index, out reprocess);
    public bool PadBracketContents { get => BracesAndBrackets.PadBracketContents; set => BracesAndBrackets.PadBracketContents = value; }
    public bool PadParenthesisContents { get => BracesAndBrackets.PadParenthesisContents; set => BracesAndBrackets.PadParenthesisContents = value; }
    public bool PadBraceContents { get => BracesAndBrackets.PadBraceContents; set => BracesAndBrackets.PadBraceContents = value; }
    public bool EnforceSpaceAfterCommentToken { get => BracesAndBrackets.UseSpaceAfterCommentToken; set => BracesAndBrackets.UseSpaceAfterCommentToken = value; }
    public bool SpacesAroundUnaryOperators { get => BracesAndBrackets.UseSpacesAroundUnaryOperators; set => BracesAndBrackets.UseSpacesAroundUnaryOperators = value; }
    public bool EnforceSpacesAroundBinaryOperators { get => BracesAndBrackets.UseSpacesAroundBinaryOperators; set => BracesAndBrackets.UseSpacesAroundBinaryOperators = value; }
    public bool SpaceAfterKeywordsInControlFlow { get => BracesAndBrackets.UseSpacesAfterControlFlowKeywords; set => BracesAndBrackets.UseSpacesAfterControlFlowKeywords = value; }
    public string GetSpacingExample(bool padParenthesis, bool padBraces, bool padBrackets, bool unarySpaces, bool binarySpaces, bool keywordSpaces, bool commentSpace)
        => BracesAndBrackets.GetSpacingSample(padParenthesis, padBraces, padBrackets, unarySpaces, binarySpaces, keywordSpaces, commentSpace);
    public string _g538(string line) => BracesAndBrackets.AdjustCommentSpacing(line);
    public void _g539(ref string line) => BracesAndBrackets.AdjustSpacing(ref line);
}

/*
 * Performs the final line-by-line pass over already-converted source text and joins the results
 * into one string. Each entry of the shared line list is rewritten in turn: markers and comments
 * are split off, a chain of text rewrites runs (library names, namespaces, lambda arrows, chained
 * constructor calls, nullable types, rectangular arrays, verbatim strings), and the line is
 * appended with CRLF separators and its comment. Earlier lines can consume later ones by setting
 * them to "ignore", which the loop then skips. Namespaces gathered along the way become using
 * directives at the end, before optional header prefixes are added. Whenever AppCore._g43 is seen
 * set, the pass returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class _g2079
{
    /// <summary>
    /// suppressPartialOutput only bypasses the statement-count cut-off check. The rest of the pass
    /// runs the same either way.
    /// </summary>
    public static string _g2(string javaCode, string fileName, bool suppressPartialOutput = false)
    {
        // Start time for the elapsed ticks logged under "FP" at the end, when phase timing is on.
        int startTicks = Environment.TickCount;

        // Capacity is only an estimate from the input size; the builder grows as needed.
        StringBuilder output = new StringBuilder(javaCode.Length);

        // Preserved trailing text from the last marker extraction. It is written after a statement
        // only when that statement has no comment, and is cleared once written.
        string trailingText = "";
        // Set by one line's marker extraction and consumed by the next line longer than one
        // character. That line is then appended without a line break.
        bool continuationPending = false;
        // Mutable list shared with the helpers below: they may rewrite or blank out later entries,
        // which is how multi-line constructs get merged into one output line.
        List<string> lines = StringHelper._g1538(javaCode);
        int joinLineIndex = -1;

        // The set removes duplicate using directives collected from many lines, so each namespace
        // is emitted once.
        HashSet<string> usingStatements = new HashSet<string>();
        _g619 finalPassNamespaces = new _g619(); // the .NET types the final pass names (functional interfaces ...)

        // Counts only converted content lines, and only while partial output applies. It feeds
        // AppCore._g34, which decides when to stop early.
        int statementCount = 0;
        bool phaseTiming = CSTranslatorLog._g610;

        // Starts at -1 and is incremented at the top of the loop, so every continue still advances
        // to the next line. One handler below takes it by ref and may move it further.
        int lineIndex = -1;

        // Copy of the index passed by ref to helpers that look ahead; the loop itself continues
        // from lineIndex, not from this copy.
        int currentIndex;
        while (lineIndex < lines.Count - 1)
        {
            // Cancellation check before each line; an empty string is returned rather than partial
            // output.
            if (AppCore._g43)
            {
                return "";
            }
            lineIndex += 1;
            currentIndex = lineIndex;
            string statement = lines[lineIndex];

            // Sentinel written by earlier steps for lines already merged into another statement.
            if (statement == "ignore")
            {
                continue;
            }
            if (phaseTiming)
            {
                CSTranslatorLog._g614(statement, "FinalPass.Execute", fileName, false);
            }
            // Clears queued notes so that notes added while converting this line are the only ones
            // flushed into the output for it.
            Sharp_Conversion_Logic.Messages.Reset_line_conversion_messages();

            // When true, the statement is appended directly after the previous text with no line
            // break.
            bool isContinuation = false;
            string comment = "";
            // Each line is guarded separately: a failure logs and drops that line's text, and the
            // loop goes on with the next.
            try
            {
                bool isMarkerLine = false;
                bool skipToEnd = false;

                if (statement.Trim().Length > 0)
                {
                    _g5._g8 = statement;
                    //used to help identify what causes program to hang

                    if (statement.Trim().Length > 1)
                    {
                        // Markers are removed before the continuation and preserve checks, so
                        // those checks see only the statement text.
                        DaldeLio.InternalExternalTypeReferenceIdentifier.RemoveMarkers(ref statement);

                        // The pending flag from the previous line is consumed here, before
                        // ExtractPreserveMarker can set it again for the following line.
                        if (continuationPending)
                        {
                            isContinuation = true;
                            continuationPending = false;
                        }

                        // skipToEnd bypasses every conversion and formatting step for this line,
                        // but the line is still written to the output.
                        LineFormatting.ExtractPreserveMarker(ref statement, out trailingText, out skipToEnd, out continuationPending);

                        //remove marker
                        if (!skipToEnd && StringHelper._g1539(statement, 0, CommentConstants._g142, true, true))
                        {
                            // If the comment can be moved into a block elsewhere in the list, this
                            // line produces no output of its own.
                            if (LineFormatting.MoveCommentIntoBlock(lines, statement, lineIndex))
                            {
                                continue;
                            }
                            // Otherwise the line stays a marker comment line. It skips the code
                            // rewrites and takes the comment-formatting path.
                            isMarkerLine = true;
                        }
                    }

                    // Lines of one trimmed character or less, such as a lone brace, skip the
                    // rewrites and go straight to formatting.
                    if (!skipToEnd && statement.Trim().Length > 1 && !isMarkerLine)
                    {
                        if (!suppressPartialOutput && _g5._g10)
                        {
                            // Prefix increment: the first content line is checked with a count of
                            // 1. When _g34 returns true, _g35 writes into output and the loop
                            // stops; the result is still assembled below.
                            if (AppCore._g34(statementCount += 1))
                            {
                                AppCore._g35(output);
                                break;
                            }
                        }

                        // The comment is split off so the rewrites below see only code; it is
                        // re-attached after the statement at the end of the loop.
                        CommentConstants._g149(ref statement, out comment);
                        _g5._g7 = statement;

                        JavaLibraryConversion.RestoreStreamTypeNames(ref statement);
                        JavaLibraryConversion._g293(ref statement);
                        finalPassNamespaces.ElvaLin_g626(ref statement);

                        //add scope operator
                        Source.Convert.DeclarationRegistry._g2332.AddPriorityNamespaceUsings(ref statement, usingStatements);

                        IdiomaticNaming.ConvertNamespaces(ref statement);

                        // Returning true means this helper has dealt with the line, possibly
                        // consuming following lines through currentIndex.
                        if (_g1688.ElvaLin_g1736(statement, lines, ref currentIndex, comment))
                        {
                            continue;
                        }

                        ConvertRectangularArrays(ref statement);


                        // Java lambda arrows become C# arrows; the search runs first so the
                        // replace happens only when an arrow is present.
                        if (StringHelper._g1562(statement, "->", 0, true) > -1)
                        {
                            statement = StringHelper.ElvaLin_g1556(statement, "->", "=>", true, true);
                        }


                        // Returning true ends this line; the helper may have merged following
                        // lines through currentIndex.
                        if (JMethodPropertyGetterSetterHelper._g2023(ref statement, ref comment, lineIndex, lines, ref currentIndex, fileName))
                        {
                            continue;
                        }



                        // This note marks a constructor whose body may start with a call to
                        // another constructor. That call is moved into the header as a C#
                        // initializer.
                        if (comment.Contains("Dorbevo note: chained constructor call"))
                        {
                            comment = comment.Replace("Dorbevo note: chained constructor call", "");
                            // The brace line must begin with '{', and a first statement line must
                            // follow it; an index of -1 means none was found.
                            int braceLine = _g1688._g1743(lines, lineIndex + 1);
                            if (braceLine > -1 && StringHelper._g1539(lines[braceLine], 0, '{', true))
                            {
                                int firstStatementLine = _g1688._g1743(lines, braceLine + 1);
                                if (firstStatementLine > -1)
                                {
                                    //(call to another constructor in this class must be first statement)
                                    string chainedCall = lines[firstStatementLine].Trim();
                                    // The first statement must start with one of two
                                    // CSharpConstants prefixes; otherwise the body is left
                                    // untouched.
                                    if (StringExtensions._g1498(chainedCall, CSharpConstants._g545) || StringExtensions._g1498(chainedCall, CSharpConstants._g588))
                                    {
                                        CommentConstants._g149(ref chainedCall, out string chainedComment);
                                        // The chained line's comment is merged into the header's.
                                        // For example, comment "a" and chained comment "b" give "a
                                        // - b"; an empty or blank header comment is replaced
                                        // outright.
                                        switch (chainedComment.Length)
                                        {
                                            case 0:
                                                {
                                                    break;
                                                }

                                            default:
                                                {
                                                    if (string.IsNullOrWhiteSpace(comment))
                                                    {
                                                        comment = chainedComment;
                                                    }
                                                    else
                                                    {
                                                        comment += " - " + chainedComment;
                                                    }
                                                    break;
                                                }
                                        }
                                        // The chained line is consumed here and never reaches the
                                        // main loop, so it gets the same library-name and arrow
                                        // rewrites as the statement.
                                        JavaLibraryConversion.RestoreStreamTypeNames(ref chainedCall);
                                        JavaLibraryConversion._g293(ref chainedCall);
                                        if (StringHelper._g1562(chainedCall, "->", 0, true) > -1)
                                        {
                                            chainedCall = StringHelper.ElvaLin_g1556(chainedCall, "->", "=>", true, true);
                                            // A lambda argument can span lines. When the call's
                                            // closing parenthesis is missing, following lines are
                                            // appended until it appears.
                                            int openParen = chainedCall.IndexOf('(');
                                            int closeParen = PatternMatchingHelperMethods.FindClosingBracket(chainedCall, openParen);
                                            if (closeParen == -1)
                                            {
                                                // Each appended line is marked "ignore". When the
                                                // call closes, any text after the parenthesis other
                                                // than ";" is written back to that last line so it
                                                // still reaches the output.
                                                for (int nextLine = firstStatementLine + 1; nextLine < lines.Count; nextLine++)
                                                {
                                                    //get next line without comments and embedded strings
                                                    string nextText = lines[nextLine].Trim();
                                                    string nextComment;
                                                    CommentConstants._g149(ref nextText, out nextComment);
                                                    chainedCall += nextText;
                                                    lines[nextLine] = "ignore";
                                                    //remove this line
                                                    closeParen = PatternMatchingHelperMethods.FindClosingBracket(chainedCall, openParen);
                                                    if (closeParen > -1)
                                                    {
                                                        if (closeParen + 1 < chainedCall.Length)
                                                        {
                                                            string remainder = chainedCall.Substring(closeParen + 1);
                                                            if (remainder.Trim() != ";")
                                                            {
                                                                lines[nextLine] = StringHelper.GetLeadingWhitespace(nextText) + remainder;
                                                                //match indentation to the constructor braces to maintain correct braces matching
                                                            }
                                                        }
                                                        // Only the call through its closing parenthesis is
                                                        // kept for the initializer.
                                                        chainedCall = chainedCall.Substring(0, closeParen + 1);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // Trailing semicolons and spaces are trimmed before
                                        // appending. For example, chained text "X(1); " adds " :
                                        // X(1)" to the header.
                                        statement += " : " + chainedCall.TrimEnd([';', ' ']);
                                        // The original first-statement line is removed so the call
                                        // is not emitted twice.
                                        lines[firstStatementLine] = "ignore";
                                    }
                                }
                            }
                        }

                        // A native library load becomes a comment with a note. skipToEnd then
                        // keeps later formatting from changing it.
                        if (StringHelper._g1539(statement, 0, "System.loadLibrary(", true, true))
                        {
                            Sharp_Conversion_Logic.Messages._g1242(ConversionNote.LibraryIsSpecifiedInDllImportAttribute);
                            statement = CommentConstants.GetCommentFromLine(statement);
                            statement = StringHelper.IndentToTabs(statement);
                            Sharp_Conversion_Logic.Messages._g1235(output);
                            skipToEnd = true;
                        }
                        else
                        {
                            Keywords.RemoveNeedlessIdentifierEscapes(ref statement);
                            // Only an exact trimmed match is replaced by a comment plus a note.
                            if (statement.Trim() == "base.finalize();")
                            {
                                Sharp_Conversion_Logic.Messages._g1242(ConversionNote.BaseClassFinalizer);
                                statement = CommentConstants.GetCommentFromLine(statement);
                            }

                            int nullableIndex = -1;
                            // Each match is rewritten in place. For example, "System.Nullable<int>
                            // x" becomes "int? x". The next search starts one past the match, so a
                            // match with no closing angle or an empty inner type is left and
                            // passed over.
                            while ((nullableIndex = StringHelper._g1565(statement, "System.Nullable<", nullableIndex + 1, true)) > -1)
                            {
                                if (AppCore._g43)
                                {
                                    return "";
                                }
                                int openAngle = statement.IndexOf('<', nullableIndex);
                                int closeAngle = PatternMatchingHelperMethods._g130(statement, openAngle);
                                if (closeAngle > -1)
                                {
                                    string innerType = PatternMatchingHelperMethods._g109(statement, openAngle, closeAngle);
                                    if (innerType.Length > 0)
                                    {
                                        // The replaced span 1 + closeAngle - nullableIndex runs
                                        // from the start of the type name through its closing '>'.
                                        statement = StringExtensions.ElvaLin_g1496(statement, nullableIndex, 1 + closeAngle - nullableIndex, innerType + "?");
                                    }
                                }
                            }

                            statement = StringHelper._g1558(statement, "Temp_DotNet_Byte", "byte", true, true);

                            _g1688._g1724(ref statement);

                            MemberReplacements.RemoveNameManglePostfix(ref statement);

                            // Queued notes are flushed before the statement itself is appended, so
                            // they appear ahead of the converted line.
                            Sharp_Conversion_Logic.Messages._g1235(output);
                        }

                    }

                    // The formatting steps from here on apply to every line not skipped, including
                    // the short ones that bypassed the rewrites.
                    if (!skipToEnd)
                    {
                        if (!isMarkerLine)
                        {
                            Options.ElvaLin_g506.ElvaLin_g521(ref statement, lines, lineIndex, false);
                        }


                        // Indentation becomes tabs between the two option-driven steps, so the
                        // second one sees tab indentation.
                        statement = StringHelper.IndentToTabs(statement);


                        if (!isMarkerLine)
                        {
                            Options.ElvaLin_g506._g539(ref statement);
                        }


                        if (isMarkerLine)
                        {
                            bool handled;
                            // A marker line may be written completely by this call; handled then
                            // ends the line.
                            Options._g1042.WritePreservedCommentLine(statement, output, lines, lineIndex, out handled);
                            if (handled)
                            {
                                continue;
                            }
                        }



                        // Option-gated pass that turns literals containing \\ or \" into verbatim
                        // strings.
                        if (!isMarkerLine && Options._g2284.ElvaLin_g2291)
                        {
                            //convert " to @" within strings
                            int quoteIndex = -1;
                            // FindStringEnd gives the index of the literal's closing quote for the
                            // quote at quoteIndex.
                            while ((quoteIndex = StringHelper._g1562(statement, '"', quoteIndex + 1)) > -1)
                            {
                                if (AppCore._g43)
                                {
                                    return "";
                                }
                                int closeQuote = StringHelper.FindStringEnd(statement, quoteIndex);

                                //Java allows EOL string terminator, so we'll live with compile C# compile error for this anomaly
                                if (closeQuote <= -1)
                                {
                                    break;
                                }




                                // For example, content a\\b becomes a\b and is written as @"a\b",
                                // while \" becomes "" as verbatim syntax requires.
                                bool convertToVerbatim = false;
                                string stringContent = statement.Substring(quoteIndex + 1, closeQuote - quoteIndex - 1);
                                // Checked on the original content, before the two replacements,
                                // because any other escape such as \n has no verbatim form. A
                                // literal containing one is left unchanged.
                                bool keepEscapes = HasOtherEscapes(stringContent);
                                if (StringExtensions._g1502(stringContent, @"\\") > -1)
                                {
                                    convertToVerbatim = true;
                                    stringContent = stringContent.Replace(@"\\", @"\");
                                }

                                if (StringExtensions._g1502(stringContent, @"\""") > -1)
                                {
                                    convertToVerbatim = true;
                                    stringContent = stringContent.Replace(@"\""", @"""""");
                                }

                                if (convertToVerbatim && !keepEscapes)
                                {
                                    // When the literal ends the statement, the rebuilt text is
                                    // complete and the scan stops.
                                    if (closeQuote == statement.Length - 1)
                                    {
                                        statement = statement.Substring(0, quoteIndex) + @"@""" + stringContent + @"""";
                                        break;
                                    }
                                    else
                                    {
                                        //segment up to start of string
                                        string segment = statement.Substring(0, quoteIndex) + @"@""" + stringContent + @"""";

                                        //concatenate remainder of statement
                                        statement = segment + statement.Substring(closeQuote + 1);

                                        // The search resumes after the new literal's closing
                                        // quote, so its doubled quotes are not treated as string
                                        // starts.
                                        quoteIndex = segment.Length - 1;
                                    }
                                }
                            }

                        }
                    }

                }


                // Replaces the global-scope placeholder prefix with "global::". The length check
                // is a cheap guard before the search.
                if (statement.IndexOf('.') > -1 && statement.Length > "DorbevoGlobalScope".Length)
                {
                    statement = StringHelper._g1558(statement, "DorbevoGlobalScope.", "global::", true, true);
                }

                // Marker lines get only comment formatting; the other option steps apply only to
                // code lines.
                if (isMarkerLine)
                {
                    statement = Options.ElvaLin_g506._g538(statement);
                }
                else
                {
                    if (Options.ElvaLin_g506._g514)
                    {
                        Options.ElvaLin_g506._g515(statement, lines, lineIndex);
                    }



                    bool skip;
                    // This step may move lineIndex forward by ref and may ask for the current line
                    // to be dropped.
                    Options.ElvaLin_g506._g522(ref statement, lines, ref lineIndex, out skip);
                    if (skip)
                    {
                        continue;
                    }

                    Options._g302._g394(ref statement, lines, lineIndex);
                }


                // When text blocks are restored, the call writes to output itself and the normal
                // append is skipped.
                if (JavaToCSharp.CleanupPass.RestoreTextBlocks(statement, output))
                {
                    continue;
                }


                // The first piece, or a continuation, is appended with no separator. Every other
                // line is preceded by CRLF, so the text never ends with a line break at this
                // point.
                if (output.Length == 0 | isContinuation)
                {
                    output.Append(statement);
                }
                else if (lineIndex == joinLineIndex)
                {
                    output.Append(" " + statement.Trim());
                    joinLineIndex = -1;
                }
                else
                {
                    output.Append("\r\n" + statement);
                }



                // A split-off comment takes priority over preserved trailing text; only one of the
                // two is appended.
                if (comment.Length > 0)
                {
                    output.Append(" " + Options.ElvaLin_g506._g538(CommentConstants._g142 + comment));
                }
                else if (trailingText.Length > 0)
                {
                    output.Append(" " + trailingText);
                    trailingText = "";
                }

            }
            catch
            {
                // The failing line's statement is not appended; only the log-only call runs.
                Sharp_Conversion_Logic.Messages.Add_log_only(output);
            }
        }

        string result = output.ToString();


        // Adds a final CRLF unless _g5._g14 is set or the text already ends with one.
        if (!_g5._g14 && !StringExtensions._g1500(result, "\r\n"))
        {
            result += "\r\n";
        }

        JavaToCSharpLogic.ImportedTypes.ApplyGenericTypeCleanup(ref result);

        //add "using" statements for new namespaces
        if (Options._g2284.ElvaLin_g2301)
        {
            string usings = "";
            // Namespaces recorded by the final-pass object become "using X;" lines in the same
            // set, so duplicates collapse.
            usingStatements.UnionWith(finalPassNamespaces._g628.Select(namespaceName => "using " + namespaceName + ";"));
            foreach (string usingStatement in usingStatements)
            {
                // A directive is skipped when its exact text already appears anywhere in the
                // result.
                if (StringExtensions._g1502(result, usingStatement) == -1)
                {
                    usings += usingStatement + "\r\n";
                }
            }
            if (usings.Length > 0)
            {
                // A blank line separates the added directives from the code.
                result = usings + "\r\n" + result;
            }
        }

        _g5._g8 = "";
        //end hang detection

        if (phaseTiming)
        {
            CSTranslatorLog.AddToMostRecentFileLog(fileName, Environment.TickCount - startTicks, "FP");
        }

        // The header prefix from Options is added only when a file name was given.
        if (fileName.Length > 0)
        {
            if (Options._g302.ElvaLin_g311.Length > 0)
            {
                result = Options._g302.ElvaLin_g311 + result;
            }
        }

        // Applied after the header, so the AppCore prefix ends up first in the returned text.
        if (_g5._g10 && !_g5._g14)
        {
            return AppCore.ElvaLin_g36 + result;
        }

        return result;

    }

    /// <summary>
    /// Walks backslash pairs. \\ and \" are skipped as whole pairs, and any other escaped character
    /// returns true. For example, a\\n returns false (an escaped backslash, then n), while a\n
    /// returns true. A lone backslash in the last position is never checked.
    /// </summary>
    private static bool HasOtherEscapes(string content)
    {
        for (int i = 0; i < content.Length - 1; i++)
        {
            if (content[i] == '\\')
            {
                char next = content[i + 1];
                if (next != '\\' && next != '"')
                {
                    return true;
                }
                i++;
            }
        }
        return false;
    }

    /// <summary>
    /// Rewrites multi-dimensional allocations written with two or more filled bracket pairs into
    /// forms C# accepts. Every occurrence of the keyword in Keywords._g1138 followed by a space is
    /// examined.
    /// </summary>
    private static void ConvertRectangularArrays(ref string statement)
    {
        int newIndex = -1;
        while ((newIndex = StringHelper._g1565(statement, Keywords._g1138 + " ", newIndex + 1, true)) > -1)
        {
            if (AppCore._g43)
            {
                return;
            }
            // typeStart is the first character after the keyword and its space; afterNew is the
            // text from there onward.
            int typeStart = newIndex + Keywords._g1138.Length + 1;
            string afterNew = statement.Substring(typeStart);
            string typeName = IdentifierHelper.ElvaLin_g931(afterNew, 0);
            StringHelper.PreviousNonWhitespaceChar(statement, newIndex - 1);

            int bracketOffset = -1;

            // For a generic type the brackets must follow the closing '>'. For example, in
            // "List<int>[2][3]" the closing angle at 8 gives offset 9, which is '['; otherwise the
            // offset is just after the type name.
            if (StringExtensions._g1498(StringExtensions._g1495(afterNew), typeName + "<"))
            {
                int openAngle = afterNew.IndexOf('<');
                int closeAngle = PatternMatchingHelperMethods._g130(afterNew, openAngle);
                if (closeAngle > -1)
                {
                    bracketOffset = closeAngle + 1;
                }
                else
                {
                    bracketOffset = typeName.Length;
                }
            }
            else
            {
                bracketOffset = typeName.Length;
            }

            // Only allocations with '[' directly at that offset are considered.
            if (StringHelper._g1539(afterNew, bracketOffset, '[', true))
            {
                int openBracket = statement.IndexOf('[', newIndex);
                int closeBracket = PatternMatchingHelperMethods._g128(statement, openBracket);
                string dimensions = statement.Substring(openBracket, 1 + closeBracket - openBracket);
                // The bracket text must contain "][", meaning at least two dimensions, and a
                // matching opening bracket must be found.
                if (dimensions.Contains("][") && PatternMatchingHelperMethods.FindOpeningBracket(statement, closeBracket) > -1)
                {
                    if (PatternMatchingHelperMethods._g109(statement, openBracket) == "0")
                    {
                        //fix instances of new int[5][0] to new int[5][];
                        string fixedDimensions = dimensions.Replace("[0]", "[]");
                        //avoid replacing the [] if [] exists
                        fixedDimensions = StringHelper.ElvaLin_g1556(fixedDimensions, "[]", "[0]", false, true);
                        statement = StringExtensions.ElvaLin_g1496(statement, openBracket, 1 + closeBracket - openBracket, fixedDimensions);
                        closeBracket = PatternMatchingHelperMethods._g128(statement, openBracket);
                        PatternMatchingHelperMethods.FindOpeningBracket(statement, closeBracket);
                    }
                    else
                    {
                        // Index of the second dimension's '[' inside the bracket text.
                        int secondDimension = StringExtensions._g1502(dimensions, "][") + 1;
                        // Only proceeds when the second dimension has size text, so jagged forms
                        // such as [5][] are left alone.
                        if (PatternMatchingHelperMethods._g109(dimensions, secondDimension).Length > 0)
                        {
                            // Generic arguments are split off so only the base name goes through
                            // ConvertTypeName, then re-attached to form fullType.
                            string declaredType = statement.Substring(typeStart, openBracket - typeStart).Trim();
                            string baseType;
                            string netType = "";
                            string genericArgs = "";
                            int angleIndex = declaredType.IndexOf('<');
                            if (angleIndex > -1)
                            {
                                int closeAngleIndex = PatternMatchingHelperMethods._g130(declaredType, angleIndex);
                                if (closeAngleIndex > -1)
                                {
                                    genericArgs = declaredType.Substring(angleIndex, 1 + closeAngleIndex - angleIndex);
                                    baseType = declaredType.Substring(0, angleIndex).TrimEnd();
                                }
                                else
                                {
                                    baseType = declaredType;
                                }
                            }
                            else
                            {
                                baseType = declaredType;
                            }
                            netType = JavaTypeConversion.ConvertTypeName(baseType);

                            string fullType = netType + genericArgs;
                            IReadOnlyList<string> sizes = LineFormatting._g455(dimensions);
                            // Two dimensions with a numeric first size of at most 3 become an
                            // inline initializer. For example, sizes "2" and "4" give "{ K T[4], K
                            // T[4] }", where K is the keyword text and T the converted type.
                            if (sizes.Count == 2 && JavaToCSharpLogic.NumberHelperClass.ElvaLin_g1301(sizes[0]) && JavaToCSharpLogic.NumberHelperClass._g1323(sizes[0]) <= 3)
                            {
                                //In Java, you can allocate a rectangular array in this manner, while you can't in C#.
                                //But we can simulate this in C# by using an array initializer instead.
                                string initializer = "{ ";
                                for (int count = JavaToCSharpLogic.NumberHelperClass._g1323(sizes[0]), item = 1; item <= count; item++)
                                {
                                    if (item > 1)
                                    {
                                        initializer += ", ";
                                    }
                                    initializer += Keywords._g1138 + " " + fullType + "[" + sizes[1] + "]";
                                }
                                initializer += " }";
                                // Replaces everything from the keyword through the closing bracket
                                // found earlier.
                                statement = StringExtensions.ElvaLin_g1496(statement, newIndex, 1 + closeBracket - newIndex, initializer);
                            }
                            else
                            {
                                // Otherwise a call to a per-type helper is built with every size
                                // as an argument in order. For example, sizes 10 and 20 give
                                // "...(10, 20)". The type, generic arguments and sizes are
                                // recorded with Rectangular_Array_Methods, and a note is queued.
                                string helperCall = Rectangular_Array_Methods.ElvaLin_g1076 + "." + Rectangular_Array_Methods.Get_Method_Name(netType) + genericArgs + "(";
                                for (int argIndex = 1; argIndex <= sizes.Count; argIndex++)
                                {
                                    if (argIndex > 1)
                                    {
                                        helperCall += ", ";
                                    }
                                    helperCall += sizes[argIndex - 1];
                                }
                                helperCall += ")";
                                statement = StringExtensions.ElvaLin_g1496(statement, newIndex, 1 + closeBracket - newIndex, helperCall);
                                Rectangular_Array_Methods.StoreData(netType, genericArgs, sizes);
                                Sharp_Conversion_Logic.Messages._g1242(ConversionNote.RectangularArrayInitialization);

                            }


                        }
                    }
                }
            }

        }
    }

}

/*
 * Edits and searches lists of source lines one brace-delimited block at a time. Each method walks
 * forward from a statement line. It trims each code line, strips any trailing comment from that
 * copy, and feeds it to a fresh BraceTracker. It stops on the line where Track reports the block
 * closed or, for a brace-less body, on the first line Track does not act on while Depth is 0. The
 * editing helpers change lines of the caller's list in place, and the string "ignore" serves as a
 * marker that several of them skip. AddMissingBraces uses FindBlockEnd and itself recursively to
 * wrap brace-less bodies in explicit braces, so every insertion shifts later indexes the caller
 * may hold.
 */
namespace LorriVik.JavaToCSharpLogic
{
    #region Imported/Converted Using Directives

    using System.Collections.Generic;

    #endregion

    public static partial class BlockHelper
    {
        /// <summary>
        /// Removes every section whose LineIndex is at or after lineIndex. Walking from the end
        /// keeps RemoveAt from shifting entries that have not been checked yet, and an empty list
        /// does nothing.
        /// </summary>
        internal static void RemoveSectionsFrom(int lineIndex, List<CommentSection> sections)
        {
            for (var i = sections.Count - 1; i >= 0; i--)
            {
                if (sections[i].LineIndex >= lineIndex)
                {
                    sections.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes the braces of the block after the statement at lineNumber and shifts the block's
        /// contents one indent unit left. The statement line itself becomes "ignore", and scanning
        /// starts on the line after it.
        /// </summary>
        internal static void UnwrapBlock(ref string _siteArrow, List<string> _bodyLines, int lineNumber)
        {
            _siteArrow = "ignore";

            BraceTracker _siteKeeper = new();
            for (var i = lineNumber + 1; i < _bodyLines.Count; i++)
            {
                string line = _bodyLines[i].Trim();

                // Blank lines and full-line comments are neither tracked nor unindented, so they
                // keep their original indentation.
                if (line.Length > 0 && !TextUtil.StartsWith(line, Comment.LineStart))
                {
                    // The comment is stripped from the local copy only, so braces inside it are
                    // not counted while the list entry keeps its comment.
                    Comment.Strip(ref line, out _);

                    if (_siteKeeper.Track(line, out bool closed))
                    {
                        if (closed)
                        {
                            // The closing brace line is marked, and the method stops so that lines
                            // after the block stay untouched.
                            _bodyLines[i] = "ignore";
                            return;
                        }
                        else if (line == "{" || line.EndsWith('{'))
                        {
                            // Only a line that opens a brace at depth 1 is dropped, which is the
                            // block's own opener; nested openers fall through and are unindented
                            // like any other line.
                            if (_siteKeeper.Depth == 1)
                            {
                                _bodyLines[i] = "ignore";
                                continue;
                            }
                        }
                    }

                    // Example: with an indent unit of four spaces, the line "        x++;" becomes
                    // "    x++;".
                    _bodyLines[i] = CodeText.Unindent(_bodyLines[i], Options.Current.IndentUnit);
                }
            }
        }

        /// <summary>
        /// Comments out the statement line, then every line of its body through the closing brace
        /// or the single statement.
        /// </summary>
        internal static void CommentOutStatement(ref string _siteArrow, List<string> _bodyLines, int lineNumber)
        {
            _siteArrow = Comment.CommentOut(_siteArrow);
            CommentOutBody(_bodyLines, lineNumber);
        }

        /// <summary>
        /// Unlike UnwrapBlock, blank lines and full-line comments inside the body are commented out
        /// too, because the CommentOut at the bottom of the loop runs for them. Only lines that are
        /// exactly "ignore" after trimming are skipped and left as they are.
        /// </summary>
        internal static void CommentOutBody(List<string> _bodyLines, int lineNumber)
        {
            BraceTracker _siteKeeper = new();
            for (var i = lineNumber + 1; i < _bodyLines.Count; i++)
            {
                string line = _bodyLines[i].Trim();

                if (line.Length > 0 && !TextUtil.StartsWith(line, Comment.LineStart))
                {
                    if (line == "ignore")
                        continue;

                    Comment.Strip(ref line, out _);

                    if (_siteKeeper.Track(line, out bool closed))
                    {
                        if (closed)
                        {
                            _bodyLines[i] = Comment.CommentOut(_bodyLines[i]);
                            return;
                        }
                    }
                    else if (_siteKeeper.Depth == 0)
                    {
                        _bodyLines[i] = Comment.CommentOut(_bodyLines[i]);
                        return;
                    }
                }

                // Reached for blank lines, comment lines and every line still inside the braces.
                _bodyLines[i] = Comment.CommentOut(_bodyLines[i]);
            }
        }

        /// <summary>
        /// Determines whether the statement's body starts with an opening brace on the next code line.
        /// </summary>
        public static bool HasBracketBody(string line, IReadOnlyList<string> lines, int lineNumber, out int bodyStartLineIndex)
        {
            // A line ending in ';' is already a complete statement with no body to find.
            if (line.EndsWith(';'))
            {
                bodyStartLineIndex = -1;
                return false;
            }

            int bodyLineIndex = LineSearch.NextCodeLine(lines, lineNumber + 1, true);
            // The IndexOf check is a cheap filter before StartsWithAt confirms that the next code
            // line begins with '{'. Example: the line "for (int i = 0; i < n; i++)" followed by a
            // line "{" reports that brace line's index.
            if (bodyLineIndex > -1 && lines[bodyLineIndex].IndexOf('{') > -1 && CodeText.StartsWithAt(lines[bodyLineIndex], 0, '{', true))
            {
                bodyStartLineIndex = bodyLineIndex;
                return true;
            }

            bodyStartLineIndex = -1;

            return false;
        }

        /// <summary>
        /// Same test without the out index, except that a '{' at the end of the statement line also
        /// counts. For "if (x) {" this overload returns true, while the one above returns false
        /// unless the next code line starts with '{'.
        /// </summary>
        public static bool HasBracketBody(string line, IReadOnlyList<string> lines, int lineNumber)
        {
            if (line.EndsWith(';'))
            {
                return false;
            }

            int bodyLineIndex = LineSearch.NextCodeLine(lines, lineNumber + 1, true);
            if (bodyLineIndex > -1 && lines[bodyLineIndex].IndexOf('{') > -1 && CodeText.StartsWithAt(lines[bodyLineIndex], 0, '{', true))
            {
                return true;
            }

            // same-line brace: body opens on the site line itself
            if (line.EndsWith('{'))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the index of the line on which Track reports the block closed, or -1 if it never
        /// closes. Tracking starts on startLine itself, so callers pass the line holding the
        /// opening brace.
        /// </summary>
        public static int FindBlockEnd(IReadOnlyList<string> lines, int startLine)
        {
            BraceTracker _siteKeeper = new();
            for (var j = startLine; j < lines.Count; j++)
            {
                string line = lines[j].Trim();
                if (line.Length == 0 || TextUtil.StartsWith(line, Comment.LineStart))
                {
                    continue;
                }

                Comment.Strip(ref line, out _);

                if (_siteKeeper.Track(line, out bool closed))
                {
                    if (closed)
                    {
                        return j;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Searches forward from startLine for a matching line and stops with false, -1 at the end
        /// of the enclosing block. startsWith requires the trimmed, comment-stripped line to equal
        /// delimiter exactly. contains requires the line to begin with delimiter, as tested by
        /// StartsWithAt, and rejects it if it also begins with delimiterMustNotContain. Otherwise
        /// delimiter must occur as a word.
        /// </summary>
        internal static bool FindLine(IReadOnlyList<string> _file, string delimiter, int startLine, bool startsWith, bool contains, out int foundLine, string delimiterMustNotContain, bool ignoreForLoop)
        {
            // A start past the last line returns false and -1 without reading the list.
            if (startLine > _file.Count - 1)
            {
                foundLine = -1;
                return false;
            }

            BraceTracker _siteKeeper;
            // The tracker is built with 1 when the start line ends in ';', and with the default
            // constructor otherwise.
            if (CodeText.EndsWithAt(_file[startLine], _file[startLine].Length - 1, ';', true))
            {
                _siteKeeper = new(1);
            }
            else
            {
                _siteKeeper = new();
            }

            for (int h = startLine; h < _file.Count; h++)
            {
                string line = _file[h].Trim();
                if (line.Length == 0 || TextUtil.StartsWith(line, Comment.LineStart))
                {
                    continue;
                }

                // In contains mode the trailing comment stays on the line that is compared.
                if (!contains)
                {
                    Comment.Strip(ref line, out _);
                }

                if (startsWith)
                {
                    if (line == delimiter)
                    {
                        foundLine = h;
                        return true;
                    }
                }
                else if (contains)
                {
                    if (CodeText.StartsWithAt(line, 0, delimiter, false, true))
                    {
                        if (delimiterMustNotContain.Length > 0)
                        {
                            if (!CodeText.StartsWithAt(line, 0, delimiterMustNotContain, false, true))
                            {
                                foundLine = h;
                                return true;
                            }
                        }
                        else
                        {
                            foundLine = h;
                            return true;
                        }
                    }
                }
                else if (CodeText.IndexOfWord(line, delimiter, 0, true) > -1)
                {
                    foundLine = h;
                    return true;
                }

                // Matching runs before tracking, so a match on the block's closing line is still
                // found. With ignoreForLoop set, tracking is skipped and the search can run to the
                // end of the list.
                if (!ignoreForLoop && _siteKeeper.Track(line, out bool checkStatus))
                {
                    if (checkStatus)
                    {
                        foundLine = -1;
                        return false;
                    }
                }
            }

            foundLine = -1;
            return false;
        }

        /// <summary>
        /// Same search for several delimiters. On each line the delimiters are tried in list order,
        /// and the first match wins. This overload has no exclusion string.
        /// </summary>
        internal static bool FindLine(IReadOnlyList<string> _file, List<string> delimiters, int startLine, bool startsWith, bool contains, out int foundLine, bool ignoreForLoop)
        {
            if (startLine > _file.Count - 1)
            {
                foundLine = -1;
                return false;
            }

            BraceTracker _siteKeeper;
            if (CodeText.EndsWithAt(_file[startLine], _file[startLine].Length - 1, ';', true))
            {
                _siteKeeper = new(1);
            }
            else
            {
                _siteKeeper = new();
            }

            for (int h = startLine; h < _file.Count; h++)
            {
                string line = _file[h].Trim();
                if (line.Length == 0 || TextUtil.StartsWith(line, Comment.LineStart))
                {
                    continue;
                }

                if (!contains)
                {
                    Comment.Strip(ref line, out _);
                }

                if (startsWith)
                {
                    for (int i = 0; i < delimiters.Count; i++)
                    {
                        if (line == delimiters[i])
                        {
                            foundLine = h;
                            return true;
                        }
                    }
                }
                else if (contains)
                {
                    for (int i = 0; i < delimiters.Count; i++)
                    {
                        if (CodeText.StartsWithAt(line, 0, delimiters[i], false, true))
                        {
                            foundLine = h;
                            return true;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < delimiters.Count; i++)
                    {
                        if (CodeText.IndexOfWord(line, delimiters[i], 0, true) > -1)
                        {
                            foundLine = h;
                            return true;
                        }
                    }
                }

                if (!ignoreForLoop && _siteKeeper.Track(line, out bool checkStatus))
                {
                    if (checkStatus)
                    {
                        foundLine = -1;
                        return false;
                    }
                }
            }

            foundLine = -1;
            return false;
        }

        /// <summary>
        /// Adds the original, untrimmed text of every matching line to foundLines until the block
        /// closes, using the same three matching modes as FindLine. Tracking runs before matching,
        /// so unlike FindLine the closing line itself is never collected.
        /// </summary>
        internal static void CollectLines(IReadOnlyList<string> _file, string delimiter, int startLine, bool startsWith, bool contains, List<string> foundLines)
        {
            if (startLine > _file.Count - 1)
            {
                return;
            }

            BraceTracker _siteKeeper;
            if (CodeText.EndsWithAt(_file[startLine], _file[startLine].Length - 1, ';', true))
            {
                _siteKeeper = new(1);
            }
            else
            {
                _siteKeeper = new();
            }

            for (int h = startLine; h < _file.Count; h++)
            {
                string line = _file[h].Trim();
                if (line.Length == 0 || TextUtil.StartsWith(line, Comment.LineStart))
                {
                    continue;
                }

                if (!contains)
                {
                    Comment.Strip(ref line, out _);
                }

                if (_siteKeeper.Track(line, out bool checkStatus))
                {
                    if (checkStatus)
                    {
                        return;
                    }
                }

                if (startsWith)
                {
                    if (line == delimiter)
                    {
                        foundLines.Add(_file[h]);
                    }
                }
                else if (contains)
                {
                    if (CodeText.StartsWithAt(line, 0, delimiter, false, true))
                    {
                        foundLines.Add(_file[h]);
                    }
                }
                else if (CodeText.IndexOfWord(line, delimiter, 0, true) > -1)
                {
                    foundLines.Add(_file[h]);
                }
            }
        }

        /// <summary>
        /// Same as CollectLines but records indexes. The tracker always starts with 1 whatever the
        /// start line ends with, and a startLine at or past Count simply runs no iterations.
        /// </summary>
        internal static void CollectLineIndexes(IReadOnlyList<string> _file, string delimiter, int startLine, bool startsWith, bool contains, List<int> foundLineIndexes)
        {
            BraceTracker _siteKeeper = new(1);

            for (int h = startLine; h < _file.Count; h++)
            {
                string line = _file[h].Trim();
                if (line.Length == 0 || TextUtil.StartsWith(line, Comment.LineStart))
                {
                    continue;
                }

                if (!contains)
                {
                    Comment.Strip(ref line, out _);
                }

                if (_siteKeeper.Track(line, out bool checkStatus))
                {
                    if (checkStatus)
                    {
                        return;
                    }
                }

                if (startsWith)
                {
                    if (line == delimiter)
                    {
                        foundLineIndexes.Add(h);
                    }
                }
                else if (contains)
                {
                    if (CodeText.StartsWithAt(line, 0, delimiter, false, true))
                    {
                        foundLineIndexes.Add(h);
                    }
                }
                else if (CodeText.IndexOfWord(line, delimiter, 0, true) > -1)
                {
                    foundLineIndexes.Add(h);
                }
            }
        }

        /// <summary>
        /// Like FindLine, but whitespace is removed from the line before comparing, so the
        /// delimiter "}else{" matches the line "} else {". The delimiter itself is compared as
        /// given.
        /// </summary>
        internal static bool FindLineIgnoringWhitespace(IReadOnlyList<string> _file, string delimiter, int startLine, bool startsWith, bool contains, out int foundLine, string delimiterMustNotContain, bool ignoreForLoop)
        {
            if (startLine > _file.Count - 1)
            {
                foundLine = -1;
                return false;
            }

            BraceTracker _siteKeeper;
            if (CodeText.EndsWithAt(_file[startLine], _file[startLine].Length - 1, ';', true))
            {
                _siteKeeper = new(1);
            }
            else
            {
                _siteKeeper = new();
            }

            for (int h = startLine; h < _file.Count; h++)
            {
                string line = _file[h].Trim();
                if (line.Length == 0 || TextUtil.StartsWith(line, Comment.LineStart))
                {
                    continue;
                }

                if (!contains)
                {
                    Comment.Strip(ref line, out _);
                }

                // Lines shorter than the delimiter skip matching but are still passed to the
                // tracker. The first-character test is a cheap check before RemoveWhitespace
                // builds a new string.
                if (line.Length >= delimiter.Length)
                {
                    if (startsWith)
                    {
                        if (line[0] == delimiter[0] && TextUtil.RemoveWhitespace(line) == delimiter)
                        {
                            foundLine = h;
                            return true;
                        }
                    }
                    else if (contains)
                    {
                        if (line[0] == delimiter[0] && CodeText.StartsWithAt(TextUtil.RemoveWhitespace(line), 0, delimiter, false, true))
                        {
                            if (delimiterMustNotContain.Length > 0)
                            {
                                if (!CodeText.StartsWithAt(TextUtil.RemoveWhitespace(line), 0, delimiterMustNotContain, false, true))
                                {
                                    foundLine = h;
                                    return true;
                                }
                            }
                            else
                            {
                                foundLine = h;
                                return true;
                            }
                        }
                    }
                    else if (CodeText.IndexOfText(TextUtil.RemoveWhitespace(line), delimiter, 0, true) > -1)
                    {
                        foundLine = h;
                        return true;
                    }
                }

                if (!ignoreForLoop && _siteKeeper.Track(line, out bool checkStatus))
                {
                    if (checkStatus)
                    {
                        foundLine = -1;
                        return false;
                    }
                }
            }

            foundLine = -1;
            return false;
        }

        /// <summary>
        /// Multi-delimiter form of the whitespace-insensitive search. Each delimiter gets its own
        /// length and first-character checks, and the first delimiter that matches wins.
        /// </summary>
        internal static bool FindLineIgnoringWhitespace(IReadOnlyList<string> _file, List<string> delimiters, int startLine, bool startsWith, bool contains, out int foundLine, bool ignoreForLoop)
        {
            if (startLine > _file.Count - 1)
            {
                foundLine = -1;
                return false;
            }

            BraceTracker _siteKeeper;
            if (CodeText.EndsWithAt(_file[startLine], _file[startLine].Length - 1, ';', true))
            {
                _siteKeeper = new(1);
            }
            else
            {
                _siteKeeper = new();
            }

            for (int h = startLine; h < _file.Count; h++)
            {
                string line = _file[h].Trim();
                if (line.Length == 0 || TextUtil.StartsWith(line, Comment.LineStart))
                {
                    continue;
                }

                if (!contains)
                {
                    Comment.Strip(ref line, out _);
                }

                for (int i = 0; i < delimiters.Count; i++)
                {
                    if (line.Length >= delimiters[i].Length)
                    {
                        if (startsWith)
                        {
                            if (line[0] == delimiters[i][0] && TextUtil.RemoveWhitespace(line) == delimiters[i])
                            {
                                foundLine = h;
                                return true;
                            }
                        }
                        else if (contains)
                        {
                            if (line[0] == delimiters[i][0] && CodeText.StartsWithAt(TextUtil.RemoveWhitespace(line), 0, delimiters[i], false, true))
                            {
                                foundLine = h;
                                return true;
                            }
                        }
                        else if (CodeText.IndexOfText(TextUtil.RemoveWhitespace(line), delimiters[i], 0, true) > -1)
                        {
                            foundLine = h;
                            return true;
                        }
                    }
                }

                if (!ignoreForLoop && _siteKeeper.Track(line, out bool checkStatus))
                {
                    if (checkStatus)
                    {
                        foundLine = -1;
                        return false;
                    }
                }
            }

            foundLine = -1;
            return false;
        }

        /// <summary>
        /// Marks the statement line "ignore" and then does the same to its whole body.
        /// </summary>
        internal static void IgnoreStatement(ref string _siteArrow, List<string> _bodyLines, int lineNumber)
        {
            _siteArrow = "ignore";
            IgnoreBody(_bodyLines, lineNumber);
        }

        /// <summary>
        /// Same walk as CommentOutBody, but lines become "ignore" instead of being commented out.
        /// Blank and comment lines inside the body are replaced as well.
        /// </summary>
        internal static void IgnoreBody(List<string> _bodyLines, int lineNumber)
        {
            BraceTracker _siteKeeper = new();
            for (var i = lineNumber + 1; i < _bodyLines.Count; i++)
            {
                string line = _bodyLines[i].Trim();

                if (line.Length > 0 && !TextUtil.StartsWith(line, Comment.LineStart))
                {
                    Comment.Strip(ref line, out _);

                    if (_siteKeeper.Track(line, out bool closed))
                    {
                        if (closed)
                        {
                            _bodyLines[i] = "ignore";
                            return;
                        }
                    }
                    else if (_siteKeeper.Depth == 0)
                    {
                        _bodyLines[i] = "ignore";
                        return;
                    }
                }

                _bodyLines[i] = "ignore";
            }
        }

        /// <summary>
        /// Moves a block into popLines, starting with the line at lineNumber, and leaves "ignore"
        /// in each moved slot.
        /// </summary>
        internal static void ExtractBlock(List<string> _bodyLines, int lineNumber, List<string> popLines)
        {
            BraceTracker _siteKeeper = new();
            for (var i = lineNumber; i < _bodyLines.Count; i++)
            {
                string line = _bodyLines[i].Trim();
                if (line.Length > 0 && !TextUtil.StartsWith(line, Comment.LineStart))
                {
                    Comment.Strip(ref line, out _);

                    if (_siteKeeper.Track(line, out bool closed))
                    {
                        if (closed)
                        {
                            popLines.Add(_bodyLines[i]);
                            _bodyLines[i] = "ignore";
                            return;
                        }
                    }
                    else if (i > lineNumber && _siteKeeper.Depth == 0)
                    {
                        popLines.Add(_bodyLines[i]);
                        _bodyLines[i] = "ignore";
                        return;
                    }
                }

                // For code lines the compared value is the comment-stripped copy, so lines already
                // marked "ignore" are not copied twice. Blank and comment lines are moved too.
                if (line != "ignore")
                {
                    popLines.Add(_bodyLines[i]);
                    _bodyLines[i] = "ignore";
                }
            }
        }

        /// <summary>
        /// Same move, but the statement line held in _siteArrow goes into popLines first and
        /// becomes "ignore"; scanning then starts on the line after lineNumber.
        /// </summary>
        internal static void ExtractBlock(ref string _siteArrow, List<string> _bodyLines, int lineNumber, List<string> popLines)
        {
            popLines.Add(_siteArrow);
            _siteArrow = "ignore";

            BraceTracker _siteKeeper = new();
            for (var i = lineNumber + 1; i < _bodyLines.Count; i++)
            {
                string line = _bodyLines[i].Trim();
                if (line.Length > 0 && !TextUtil.StartsWith(line, Comment.LineStart))
                {
                    Comment.Strip(ref line, out _);

                    if (_siteKeeper.Track(line, out bool closed))
                    {
                        if (closed)
                        {
                            popLines.Add(_bodyLines[i]);
                            _bodyLines[i] = "ignore";
                            return;
                        }
                    }
                    else if (_siteKeeper.Depth == 0)
                    {
                        popLines.Add(_bodyLines[i]);
                        _bodyLines[i] = "ignore";
                        return;
                    }
                }

                if (line != "ignore")
                {
                    popLines.Add(_bodyLines[i]);
                    _bodyLines[i] = "ignore";
                }
            }
        }

        /// <summary>
        /// Discards the index of the closing line.
        /// </summary>
        internal static void ExtractBody(List<string> _file, int lineNumber, List<string> popLines)
        {
            ExtractBody(_file, lineNumber, popLines, out _);
        }

        /// <summary>
        /// Moves only the contents of a block into popLines. The opener at depth 1 is dropped
        /// without being copied. The closing line is dropped too, and its index is returned in
        /// commentStartLine, which stays -1 if the block never closes. Scanning starts on
        /// lineNumber itself.
        /// </summary>
        internal static void ExtractBody(List<string> _file, int lineNumber, List<string> popLines, out int commentStartLine)
        {
            commentStartLine = -1;

            BraceTracker _siteKeeper = new();
            for (var i = lineNumber; i < _file.Count; i++)
            {
                string line = _file[i].Trim();
                if (line.Length > 0 && !TextUtil.StartsWith(line, Comment.LineStart))
                {
                    Comment.Strip(ref line, out _);

                    if (_siteKeeper.Track(line, out bool closed))
                    {
                        if (closed)
                        {
                            commentStartLine = i;
                            _file[i] = "ignore";
                            return;
                        }
                        else if (line == "{" || line.EndsWith('{'))
                        {
                            if (_siteKeeper.Depth == 1)
                            {
                                _file[i] = "ignore";
                                continue;
                            }
                        }
                    }
                }

                if (line != "ignore")
                {
                    popLines.Add(_file[i]);
                    _file[i] = "ignore";
                }
            }
        }

        /// <summary>
        /// Wraps the brace-less body of the statement at initialLoopStatementLineIndex in "{" and
        /// "}" lines. On exit, h is the last line of that body. Nested brace-less headers are
        /// pushed on openStatements and resolved after the scan. Example: a line "for (...)"
        /// followed by "x++;" hits the ';' case with an empty stack, so "}" goes after "x++;" and
        /// "{" after the header.
        /// </summary>
        internal static void AddMissingBraces(List<string> _bodyLines, int initialLoopStatementLineIndex)
        {
            // A header on the last line has nothing after it to wrap.
            if (initialLoopStatementLineIndex == _bodyLines.Count - 1)
            {
                return;
            }

            Stack<string> openStatements = new();
            bool closeAfterStatement = false;
            bool bodyHasBraces = false;

            int h = initialLoopStatementLineIndex;

            // For a "do" header the closing brace is joined onto the trailing while line instead
            // of being inserted as a line of its own.
            bool doWhileLoop = CodeText.StartsWithAt(_bodyLines[initialLoopStatementLineIndex], 0, "do", true, true);

            while ((h = LineSearch.NextCodeLine(_bodyLines, h + 1, true)) > -1)
            {
                // On cancellation the method returns with whatever edits were already made.
                if (AppCore.Cancelled)
                {
                    return;
                }

                string trimmedLine = _bodyLines[h].Trim();
                // A '}' before any nested header means the body is empty within the enclosing
                // block. The "}" is inserted first, at the higher index, so the later insert after
                // the header does not shift it. Example: with the header at 5 and the '}' at 6,
                // the result is header, "{", "}", then the original "}".
                if (trimmedLine.StartsWith('}') && openStatements.Count == 0)
                {
                    string indentation = CodeText.GetIndentation(_bodyLines[initialLoopStatementLineIndex]);
                    _bodyLines.Insert(h, indentation + "}");

                    _bodyLines.Insert(initialLoopStatementLineIndex + 1, indentation + "{");
                    return;
                }
                else if (trimmedLine.StartsWith('{'))
                {
                    // A block is skipped as a whole; if it never closes, nothing more is changed.
                    h = FindBlockEnd(_bodyLines, h);
                    if (h == -1)
                    {
                        return;
                    }

                    // With no nested header pending, this brace is the header's own body, so no
                    // braces are needed. For a do loop whose closing line is not already
                    // "}while(", a following while line is merged onto the closing line and marked
                    // "ignore".
                    if (openStatements.Count == 0)
                    {
                        bodyHasBraces = true;
                        if (!doWhileLoop || TextUtil.StartsWith(TextUtil.RemoveWhitespace(_bodyLines[h]), "}while("))
                        {
                            break;
                        }

                        int whileLine = LineSearch.NextCodeLine(_bodyLines, h + 1, true);
                        if (whileLine <= -1 || !CodeText.StartsWithAt(_bodyLines[whileLine], 0, "while", true, true))
                        {
                            break;
                        }

                        string trimmedEndLine = _bodyLines[h].TrimEnd();
                        Comment.Strip(ref trimmedEndLine, out string endComment);
                        // Example: the lines "}" and "while (i < 3);" become "} while (i < 3);",
                        // with the closing line's comment moved to the end.
                        _bodyLines[h] = trimmedEndLine + " " + _bodyLines[whileLine].Trim() + (endComment.Length > 0 ? " " + Comment.Marker + endComment : "");
                        _bodyLines[whileLine] = "ignore";

                        break;
                    }

                    string peekedType = openStatements.Count > 0 ? openStatements.Peek() : "";
                    // After a try block, a following catch or finally line becomes h, so the next
                    // pass skips that block too and checks for further handlers. With no code
                    // left, the body ends here.
                    if (peekedType == "try")
                    {
                        int nextLine = LineSearch.NextCodeLine(_bodyLines, h + 1, true);
                        if (nextLine == -1)
                        {
                            closeAfterStatement = true;
                            break;
                        }

                        if (!CodeText.StartsWithAt(_bodyLines[nextLine], 0, "catch", true, true) && !CodeText.StartsWithAt(_bodyLines[nextLine], 0, "finally", true, true))
                        {
                            break;
                        }

                        h = nextLine;
                        continue;
                    }

                    // Splits a nested block's closing line such as "} while (x);" into "}" and
                    // "while (x);" at the same indentation, so the closing brace ends on its own
                    // line.
                    if (peekedType != "do" && TextUtil.StartsWith(TextUtil.RemoveWhitespace(_bodyLines[h]), "}while("))
                    {
                        string closingIndentation = CodeText.GetIndentation(_bodyLines[h]);

                        _bodyLines.Insert(h + 1, closingIndentation + _bodyLines[h].TrimStart().TrimStart(new char[]{ '}', ' ' }));

                        _bodyLines[h] = closingIndentation + "}";

                        break;
                    }

                    break;
                }
                else
                {
                    Comment.Strip(ref trimmedLine, out _);
                    bool startsLambda = false;
                    // A line containing "=>" or "->", or one ending in ')' whose text before the
                    // matching '(' ends with Keywords.BlockKeyword, is treated as opening a
                    // multi-line expression.
                    if (TextUtil.Contains(trimmedLine, "=>"))
                    {
                        startsLambda = true;
                    }
                    else if (TextUtil.Contains(trimmedLine, "->"))
                    {
                        startsLambda = true;
                    }

                    if (trimmedLine.EndsWith(')'))
                    {
                        int openParenthesis = Parentheses.FindOpening(trimmedLine, trimmedLine.Length - 1);
                        if (openParenthesis > -1)
                        {
                            // A line that itself starts with Keywords.BlockKeyword is not treated
                            // this way.
                            if (!CodeText.StartsWithAt(trimmedLine, 0, Keywords.BlockKeyword, false, true))
                            {
                                if (CodeText.EndsWithAt(trimmedLine, openParenthesis - 1, Keywords.BlockKeyword, true, true))
                                {
                                    startsLambda = true;
                                }
                            }
                        }
                    }

                    // The braces go around everything through the first line at or after the
                    // expression's block end whose stripped text ends in ';'. The method then
                    // reruns on the same header and returns in every case.
                    if (startsLambda)
                    {
                        int lambdaInnerStartLine = LineSearch.NextCodeLine(_bodyLines, h + 1, true);
                        if (lambdaInnerStartLine > -1)
                        {
                            int lambdaEndLine = FindBlockEnd(_bodyLines, lambdaInnerStartLine);
                            if (lambdaEndLine > -1)
                            {
                                int semicolonLine = -1;
                                for (int i = lambdaEndLine; i < _bodyLines.Count; i++)
                                {
                                    string innerEndLine = _bodyLines[i];
                                    Comment.Strip(ref innerEndLine, out _);

                                    if (CodeText.EndsWithAt(innerEndLine, innerEndLine.Length - 1, ';', true))
                                    {
                                        semicolonLine = i;
                                        break;
                                    }
                                }

                                if (semicolonLine > -1)
                                {
                                    string lambdaIndentation = CodeText.GetIndentation(_bodyLines[initialLoopStatementLineIndex]);
                                    _bodyLines.Insert(semicolonLine + 1, lambdaIndentation + "}");
                                    _bodyLines.Insert(initialLoopStatementLineIndex + 1, lambdaIndentation + "{");
                                    AddMissingBraces(_bodyLines, initialLoopStatementLineIndex);
                                }
                            }
                        }
                        return;
                    }
                }

                // A statement line ends the body. With an empty stack it is the whole body;
                // otherwise the pending nested headers are resolved after the loop.
                if (trimmedLine.EndsWith(';'))
                {
                    if (openStatements.Count == 0)
                    {
                        closeAfterStatement = true;
                        break;
                    }

                    break;
                }

                if (CodeText.StartsWithAt(trimmedLine, 0, "if", false, true))
                {
                    openStatements.Push("if");
                    if (AppCore.Cancelled)
                    {
                        return;
                    }

                    // A nested if is braced first by recursion, so the next pass meets its '{' and
                    // skips over it.
                    AddMissingBraces(_bodyLines, h);
                }
                else if (trimmedLine == "do")
                {
                    openStatements.Push("do");
                }
                else if (CodeText.StartsWithAt(trimmedLine, 0, "try", false, true))
                {
                    openStatements.Push("try");
                }
                else
                {
                    // Any other header, such as for or while, is recorded only so that the stack
                    // is not empty.
                    openStatements.Push("other");
                }
            }

            // Pending headers are resolved innermost first. Each do takes in its trailing "while
            // (...);" line. Each if checks for an else and braces it recursively. An "else if"
            // pushes "if" again to look for a further else, and "other" entries need nothing.
            if (!closeAfterStatement && !bodyHasBraces)
            {
                while (openStatements.Count > 0)
                {
                    string statementType = openStatements.Pop();
                    if (statementType == "do")
                    {
                        int nextLine = LineSearch.NextCodeLine(_bodyLines, h + 1, true);
                        if (nextLine == -1)
                        {
                            closeAfterStatement = true;
                            break;
                        }

                        string nextTrimmedLine = _bodyLines[nextLine].Trim();
                        Comment.Strip(ref nextTrimmedLine, out _);

                        if (CodeText.StartsWithAt(nextTrimmedLine, 0, "while", false, true) && nextTrimmedLine.EndsWith(';'))
                        {
                            h = nextLine;
                        }
                    }
                    else if (statementType == "if")
                    {
                        int elseLine = LineSearch.NextCodeLine(_bodyLines, h + 1, true);
                        if (elseLine == -1)
                        {
                            closeAfterStatement = true;
                            break;
                        }

                        if (CodeText.StartsWithAt(_bodyLines[elseLine], 0, "else", true, true))
                        {
                            if (AppCore.Cancelled)
                            {
                                return;
                            }

                            AddMissingBraces(_bodyLines, elseLine);
                            int elseBodyLine = LineSearch.NextCodeLine(_bodyLines, elseLine + 1, true);
                            if (elseBodyLine > -1 && CodeText.StartsWithAt(_bodyLines[elseBodyLine], 0, '{', true))
                            {
                                h = FindBlockEnd(_bodyLines, elseBodyLine);
                                if (h == -1)
                                {
                                    return;
                                }

                                if (CodeText.StartsWithAt(_bodyLines[elseLine], 0, "else if", true, true))
                                {
                                    openStatements.Push("if");
                                }
                            }
                            else
                            {
                                // An else whose body still does not start with '{' after recursion
                                // stops the method without bracing the outer header.
                                return;
                            }
                        }
                    }
                }

                if (openStatements.Count == 0)
                {
                    closeAfterStatement = true;
                }
            }

            // The closing brace goes in before the opening one so that h still points at the right
            // line.
            if (closeAfterStatement)
            {
                string indentation = CodeText.GetIndentation(_bodyLines[initialLoopStatementLineIndex]);
                if (doWhileLoop)
                {
                    int whileLine = LineSearch.NextCodeLine(_bodyLines, h + 1, true);
                    if (whileLine > -1)
                    {
                        string whileText = _bodyLines[whileLine];
                        Comment.Strip(ref whileText, out string whileComment);

                        if (CodeText.StartsWithAt(whileText, 0, "while", true, true) && CodeText.EndsWithAt(whileText, whileText.Length - 1, ';', true))
                        {
                            // Example: "do", "x++;", "while (x < 3);" becomes "do", "{", "x++;",
                            // "} while (x < 3);".
                            whileText = CodeText.GetIndentation(whileText) + "} " + whileText.TrimStart();
                            _bodyLines[whileLine] = whileText + (whileComment.Length > 0 ? " " + Comment.Marker + whileComment : "");
                        }
                    }
                }
                else
                {
                    _bodyLines.Insert(h + 1, indentation + "}");
                }

                _bodyLines.Insert(initialLoopStatementLineIndex + 1, indentation + "{");
            }

            // For an if header, walks the else chain after its now-braced body and braces each
            // branch. An "else if" becomes the new header and the walk repeats; a plain else ends
            // it.
            if (CodeText.StartsWithAt(_bodyLines[initialLoopStatementLineIndex], 0, "if", true, true))
            {
                bool followsElseIf;
                do
                {
                    followsElseIf = false;
                    int bodyStartLine = LineSearch.NextCodeLine(_bodyLines, initialLoopStatementLineIndex + 1, true);
                    if (bodyStartLine > -1 && CodeText.StartsWithAt(_bodyLines[bodyStartLine], 0, '{', true))
                    {
                        int bodyEndLine = FindBlockEnd(_bodyLines, bodyStartLine);
                        if (bodyEndLine > -1)
                        {
                            int elseLine = LineSearch.NextCodeLine(_bodyLines, bodyEndLine + 1, false);
                            if (elseLine > -1)
                            {
                                string elseText = _bodyLines[elseLine].TrimStart();
                                if (CodeText.StartsWithAt(elseText, 0, "else if", false, true))
                                {
                                    AddMissingBraces(_bodyLines, elseLine);
                                    initialLoopStatementLineIndex = elseLine;
                                    followsElseIf = true;
                                }
                                else if (CodeText.StartsWithAt(elseText, 0, "else", false, true))
                                {
                                    AddMissingBraces(_bodyLines, elseLine);
                                }
                            }
                        }
                    }

                    if (AppCore.Cancelled)
                    {
                        return;
                    }
                }
                while (followsElseIf);
            }
        }
    }
}

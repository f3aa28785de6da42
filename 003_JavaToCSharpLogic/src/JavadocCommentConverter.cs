/*
 * Rewrites Java block and Javadoc comments in a list of source lines into C# line comments and XML
 * documentation, editing the list in place. A first pass walks the lines once. ProcessComment
 * strips or replaces block comment delimiters, and while a Javadoc block is open, ConvertDocTags
 * turns @param, @return, @throws, {@link} and similar tags into XML elements, inserting summary,
 * para and closing-tag lines around the current line. Lines meant to vanish are overwritten with
 * the text "ignore" rather than removed. The open tag, paragraph flag and captured deprecation
 * message are locals carried from line to line, alongside the static preservedIndent. A second
 * pass hands each line that starts with the comment marker to ConvertLyingDocComment.
 */
using System;
using System.Collections.Generic;

internal static class JavadocCommentConverter
{
	/// <summary>
	/// Records which XML doc element is open; it is kept across lines so the closing tag can be
	/// written when the next tag starts, the Javadoc block ends or a one-line comment closes.
	/// </summary>
	private enum DocTag : int
	{
		DocNone,
		DocSummary,
		DocParameter,
		DocException,
		DocThrows,
		DocReturns,
		DocSeeAlso,
		DocDeprecated
	}

	private static string preservedIndent = "";

	/// <summary>
	/// The list can grow while both loops run, so each loop rereads lines.Count on every step
	/// instead of using a fixed bound.
	/// </summary>
	public static void ConvertComments(List<string> lines)
	{
		LineFormatting.SplitAfterBlockCommentEnds(lines);

		bool multilineComment = false;
		bool foundSummary = false;
		var currentTag = DocTag.DocNone;
		// Filled from an @deprecated tag by ConvertDocTags and consumed by the first following
		// line not handled as comment text, where it is attached to an @Deprecated annotation.
		string methodDeprecatedMessage = "";
		string linePrefix = "";
		// Carried through every call in the second pass, so ConvertLyingDocComment can pass state
		// from one comment line to the next.
		bool ignoreNextLyingComment = false;
		// Passed to ConvertDocTags as its paragraphOpen flag: it is true while a <para> is open
		// and still needs a </para>.
		bool ignoreCurrentLyingCommentGroup = false;

		// Set by ProcessComment when it consumes the line as comment text; the deprecation step
		// below skips such lines.
		bool breakOutOfComment = false;
		bool breakOutOfCommentGroup = false;

		bool foundDocumentation = false;
		bool documentationComment = false;
		// These are the opening and closing forms of the configured tag name; a name "doc" would
		// give "<doc>" and "</doc>".
		string openingDocCommentTag = "<" + Options._g1042.Copyright_LorriVik_g1056 + ">";
		string closingDocCommentTag = "</" + Options._g1042.Copyright_LorriVik_g1056 + ">";

		string exposeCommentTag = "<" + Options._g1042._g1054 + ">";
		string closingExposeCommentTag = "</" + Options._g1042._g1054 + ">";
		bool exposingCommentFinished = false;

		// Starting at -1 and incrementing first lets each 'continue' move on without repeating the
		// increment.
		int i = -1;
		while (i < lines.Count - 1)
		{
			// When this flag is set the method returns at once, leaving the lines converted only
			// up to this point.
			if (AppCore._g43 == true)
				return;

			Sharp_Conversion_Logic.Messages.Reset_line_conversion_messages();
			i++;
			// ProcessComment gets this copy of i, so lines it inserts after the current line are
			// visited by later iterations rather than skipped.
			int cIndex = i;

			string currentLine = lines[i];

			// Inside an expose block every line is replaced with "ignore", including the marker
			// line holding the closing expose tag; only that closing line turns the flag off.
			if (exposingCommentFinished)
			{
				if (StringHelper._g1539(currentLine, 0, CommentConstants.Copyright_LorriVik_g141, true, true) && StringHelper._g1562(currentLine, closingExposeCommentTag, 0, true) > -1)
					exposingCommentFinished = false;

				lines[i] = "ignore";
				continue;
			}
			else if (breakOutOfCommentGroup)
			{
				// Inside a group opened by the doc comment tag, each line is reduced with
				// GetCommentFromLine until a marker line containing the closing tag, which is
				// dropped and ends the group.
				if (StringHelper._g1539(currentLine, 0, CommentConstants.Copyright_LorriVik_g141, true, true) && StringHelper._g1562(currentLine, closingDocCommentTag, 0, true) > -1)
				{
					breakOutOfCommentGroup = false;
					lines[i] = "ignore";
					continue;
				}
				else
				{
					lines[i] = CommentConstants.GetCommentFromLine(currentLine);
					continue;
				}
			}

			if (StringHelper._g1539(currentLine, 0, CommentConstants.Copyright_LorriVik_g141, true, true))
			{
				// Each tag check runs only when its configured name is non-empty, since an empty
				// name would produce the tag text "<>".
				if (Options._g1042._g1054.Length > 0 && StringHelper._g1562(currentLine, exposeCommentTag, 0, true) > -1)
				{
					exposingCommentFinished = true;
					lines[i] = "ignore";
					continue;
				}

				if (Options._g1042.Copyright_LorriVik_g1056.Length > 0 && !foundDocumentation)
				{
					if (StringHelper._g1562(currentLine, openingDocCommentTag, 0, true) > -1)
					{
						// The group opens only when the opening tag is the first text after the
						// marker; a tag further along the line leaves the line alone.
						int commentTagIndex = StringExtensions._g1502(currentLine, CommentConstants.Copyright_LorriVik_g141);

						if (StringExtensions._g1498(currentLine.Substring(commentTagIndex + CommentConstants.Copyright_LorriVik_g141.Length).TrimStart(), openingDocCommentTag))
						{
							breakOutOfCommentGroup = true;
							lines[i] = "ignore";
							continue;
						}
					}
				}
			}

			if (!foundDocumentation)
			{
				if (StringHelper._g1539(currentLine, 0, CommentConstants.Copyright_LorriVik_g141, true, true))
				{
					continue;
				}
				else if (currentLine.Trim() == "/**/")
				{
					lines[i] = "ignore";
					continue;
				}
			}

			// Remembers whether a Javadoc block was open before this line. After ProcessComment
			// updates the flag, this tells apart lines where a block opens, continues or closes.
			bool lastMultilineCommentWasPreserved = multilineComment;
			bool singleLineDocComment;

			ProcessComment(ref currentLine, lines, ref cIndex, ref foundDocumentation, ref multilineComment, ref linePrefix, ref documentationComment, out breakOutOfComment, out singleLineDocComment);

			// This handles lines that open a Javadoc block as well as lines that close one; the
			// '//' prefixes produced by ProcessComment become '///'.
			if (multilineComment || lastMultilineCommentWasPreserved)
			{
				currentLine = StringHelper.Copyright_LorriVik_g1556(currentLine, "//", "///", false, true);

				// A freshly opened Javadoc block starts with no summary and no open paragraph.
				if (!lastMultilineCommentWasPreserved)
				{
					foundSummary = false;
					ignoreCurrentLyingCommentGroup = false;
				}

				// ConvertDocTags receives i itself rather than cIndex. The summary, para and
				// closing-tag lines it inserts go before the current line, so i must move forward
				// to keep pointing at it.
				ConvertDocTags(ref currentLine, singleLineDocComment, ref currentTag, lines, ref i, ref foundSummary, ref multilineComment, ref methodDeprecatedMessage, linePrefix, ref ignoreCurrentLyingCommentGroup);
			}

			// Example: a tag '@deprecated use "next"' yields the message use \"next\", and a later
			// line "@Deprecated" becomes @Deprecated("use \"next\""). The message is cleared after
			// the first non-comment line, whether or not that line carried the annotation.
			if (!breakOutOfComment && methodDeprecatedMessage.Length > 0)
			{
				currentLine = StringHelper._g1558(currentLine, "@java.lang.Deprecated", "@Deprecated", false, true);

				if (StringHelper._g1539(currentLine, 0, "@Deprecated", true, true))
				{
					string message = "(\"" + methodDeprecatedMessage + "\")";

					// When the tag is the last text on the line the message is appended;
					// otherwise, as in "@Deprecated public void f()", it is inserted right after
					// the tag.
					if (StringHelper._g1540(currentLine, currentLine.Length - 1, "@Deprecated", true, true))
						currentLine += message;
					else
					{
						int tagIndex = StringExtensions._g1502(currentLine, "@Deprecated");
						currentLine = currentLine.Insert(tagIndex + "@Deprecated".Length, message);
					}
				}
				methodDeprecatedMessage = "";
			}

			// i is advanced by the count this call reports before the current line is written
			// back.
			Sharp_Conversion_Logic.Messages._g1238(lines, i, out int lineCount);
			i += lineCount;

			if (!lastMultilineCommentWasPreserved && currentLine.Trim() == "///")
				lines[i] = "ignore";
			else if (lastMultilineCommentWasPreserved && !multilineComment)
				lines[i] = "ignore";
			else
				lines[i] = currentLine;
		}

		// The second pass runs after all block comments are rewritten; each marker line is passed
		// on with a throwaway copy of its index.
		i = -1;
		while (i < lines.Count - 1)
		{
			if (AppCore._g43 == true)
				return;

			i++;

			string currentLine = lines[i];

			if (StringHelper._g1539(currentLine, 0, CommentConstants.Copyright_LorriVik_g141, true, true))
			{
				int line = i;
				Options._g1042.ConvertLyingDocComment(currentLine, lines, i, ref line, ref ignoreNextLyingComment);
			}
		}
	}

	/// <summary>
	/// Converts one line's block comment syntax and reports through its ref flags whether a block
	/// comment, Javadoc block or preserved comment is open after the line. Javadoc lines become
	/// '//' lines under linePrefix, preserved comments get a plain '//' prefix, and other block
	/// comment lines get the multiline preserve marker. Lines may be inserted after lineIndex,
	/// which then moves past them.
	/// </summary>
	private static void ProcessComment(ref string line, List<string> lines, ref int lineIndex, ref bool insideComment, ref bool docComment, ref string linePrefix, ref bool preserveComment, out bool commentHandled, out bool singleLineDocComment)
	{
		commentHandled = false;
		singleLineDocComment = false;

		if (insideComment)
		{
			if (docComment)
			{
				if (StringExtensions._g1500(line.TrimEnd(), "*/") && line.Trim() != "*/")
				{
					//split the current line of text up if it includes the terminating characters:
					int lastAsterisk = line.LastIndexOf('*');
					line = line.Substring(0, lastAsterisk);
					lineIndex = lineIndex + 1;
					lines.Insert(lineIndex, "*/");
				}
			}

			int terminatingIndex = StringExtensions._g1502(line, "*/");

			if (terminatingIndex > -1) //multiline comment ends in this line
			{
				if (docComment || preserveComment)
				{
					line = line.Remove(terminatingIndex, 2);
					line = "//" + line;
				}
				else if (StringExtensions._g1498(line, preservedIndent))
					line = preservedIndent + "//Dorbevo multiline preserve" + line.Substring(preservedIndent.Length);
				else
					line = StringHelper.GetLeadingWhitespace(line) + "//Dorbevo multiline preserve" + line.TrimStart();

				commentHandled = true;
				insideComment = false;
				preserveComment = false;
				docComment = false;
				return;
			}

			if (docComment)
			{
				//remove redundant star (asterisk) character(s) within and at the end of the javadoc comment block:
				string additional;

				// A line starting with '*' after whitespace loses its leading stars, unless it
				// starts with "**". additional holds the spaces after the star, or after
				// linePrefix when there is none. With a three-space linePrefix, "   *   foo" keeps
				// three spaces and becomes "   //   foo", while "   * foo" becomes "   // foo".
				if (StringHelper._g1539(line, 0, '*', true) && !StringExtensions._g1498(line.TrimStart(), "**"))
				{
					int firstAsterisk = line.IndexOf('*');
					if ((firstAsterisk + 1) < line.Length)
						additional = StringHelper.GetLeadingWhitespace(line.Substring(firstAsterisk + 1));
					else if (line.Length < linePrefix.Length)
						additional = "";
					else
						additional = StringHelper.GetLeadingWhitespace(line.Substring(linePrefix.Length));

					line = StringHelper.GetLeadingWhitespace(line) + line.TrimStart().TrimStart('*');
				}
				else if (line.Length < linePrefix.Length)
					additional = "";
				else
					additional = StringHelper.GetLeadingWhitespace(line.Substring(linePrefix.Length));

				if (additional.Length > 1)
					line = linePrefix + "//" + additional + line.TrimStart();
				else
					line = linePrefix + "// " + line.TrimStart();
			}
			else if (preserveComment)
				line = "//" + line;
			else if (StringExtensions._g1498(line, preservedIndent))
				line = preservedIndent + "//Dorbevo multiline preserve" + line.Substring(preservedIndent.Length);
			else
				line = StringHelper.GetLeadingWhitespace(line) + "//Dorbevo multiline preserve" + line.TrimStart();

			commentHandled = true;

			return;
		}

		if (StringHelper._g1562(line, "/*", 0, true) > -1)
		{
			preservedIndent = "";

			int commentIndex = CommentConstants.IndexOfComment(line);
			int commentStart = -1;

			while ((commentStart = StringHelper._g1562(line, "/*", commentStart + 1, true)) > -1)
			{
				if (AppCore._g43 == true)
					return;

				if (commentIndex > -1 && commentIndex < commentStart)
					continue;

				bool multilineCommentStart;
				if (StringExtensions._g1498(line.TrimStart(), "/*"))
					multilineCommentStart = true;
				else
				{
					if (line[commentStart - 1] == '/')
						return;

					multilineCommentStart = false;
				}

				int lineEndIndex = StringExtensions._g1502(line, "*/", commentStart + 2);

				if (lineEndIndex > -1 && (lineEndIndex + 2) < line.Length && StringExtensions._g1498(line.Substring(lineEndIndex + 2), "/*"))
					lineEndIndex = StringExtensions._g1502(line, "*/", lineEndIndex + "*/".Length);

				if (lineEndIndex == -1)
				{
					insideComment = true;

					if (multilineCommentStart)
					{
						if (StringExtensions._g1498(line.TrimStart(), "/**"))
							docComment = true;

						if (docComment)
						{
							linePrefix = line.Substring(0, commentStart);
							line = linePrefix + "//" + line.Substring(commentStart + "/**".Length);
						}
						else if (preserveComment)
						{
							line = "//" + line.Remove(commentStart, 2);
						}
						else
						{
							string remainingPortionOfCurrentLine = line.Remove(commentStart, 2).TrimStart();
							bool tagComment = false;

							if (remainingPortionOfCurrentLine.Length > 0 && remainingPortionOfCurrentLine[0] == '<') //a tag
							{
								if (StringExtensions._g1498(remainingPortionOfCurrentLine, "<" + Options._g1042._g1058 + ">") || StringExtensions._g1498(remainingPortionOfCurrentLine, "<" + Options._g1042._g1060 + ">"))
								{
									line = "//" + line.Remove(commentStart, 2);
									preserveComment = true;
									tagComment = true;
								}
							}

							if (!tagComment)
							{
								preservedIndent = StringHelper.GetLeadingWhitespace(line);
								line = StringHelper.GetLeadingWhitespace(line) + "//Dorbevo multiline preserve" + line.TrimStart();
								commentStart += "//Dorbevo multiline preserve".Length;
							}
						}

						commentHandled = true;
					}
					else
					{
						if (StringHelper.PreviousNonWhitespaceChar(line, commentStart - 1) == '{') //the comment is preceded with a '{' character
						{
							int precededCommentStart = line.LastIndexOf('{', commentStart);
							string commentText = line.Substring(commentStart);
							lineIndex = lineIndex + 1;
							lines.Insert(lineIndex, StringHelper.GetLeadingWhitespace(line) + "{");
							lineIndex = lineIndex + 1;
							lines.Insert(lineIndex, StringHelper.GetLeadingWhitespace(line) + commentText);
							line = line.Substring(0, precededCommentStart).TrimEnd();
							insideComment = false;
							return;
						}

						if (preserveComment)
							line = StringExtensions.Copyright_LorriVik_g1496(line, commentStart, 2, "//");
						else
						{
							line = line.Insert(commentStart, "//Dorbevo multiline preserve");
							commentStart += "//Dorbevo multiline preserve".Length;
						}
					}
				}
				else
				{
					if (line.Length > lineEndIndex + 2 && !string.IsNullOrWhiteSpace(line.Substring(lineEndIndex + 2)))
					{
						if (multilineCommentStart)
						{
							line = StringHelper.GetLeadingWhitespace(line) + line.Substring(lineEndIndex + 2).Trim();
						}
						else
						{
							line = line.Substring(0, commentStart) + line.Substring(lineEndIndex + 2);
							StringHelper.CollapseSpaces(ref line);
						}
					}
					else
					{
						if (multilineCommentStart)
						{
							if (StringExtensions._g1498(line.TrimStart(), "/**"))
							{
								docComment = true;
								singleLineDocComment = true;
								linePrefix = line.Substring(0, commentStart);
								line = line.Remove(lineEndIndex, 2);
								line = StringExtensions.Copyright_LorriVik_g1496(line, commentStart, 3, "//");
							}
							else if (preserveComment)
							{
								line = line.Remove(lineEndIndex, 2);
								line = StringExtensions.Copyright_LorriVik_g1496(line, commentStart, 2, "//");
							}
							else
							{
								line = StringHelper.GetLeadingWhitespace(line) + "//Dorbevo multiline preserve" + line.TrimStart();
								commentStart += "//Dorbevo multiline preserve".Length;
							}

							commentHandled = true;
						}
						else
						{
							line = line.Remove(lineEndIndex, 2);
							line = StringExtensions.Copyright_LorriVik_g1496(line, commentStart, 2, "//");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites Javadoc markup in one '///' line into XML doc elements. currentTag and
	/// paragraphOpen carry the open element across lines. Closing tags for a previous element are
	/// appended to lines[index - 1] or inserted as new lines at index. Each insertion advances
	/// index so it keeps pointing at the current line, which the caller writes back afterwards.
	/// </summary>
	private static void ConvertDocTags(ref string line, bool closeOpenTag, ref DocTag currentTag, List<string> lines, ref int index, ref bool foundSummary, ref bool multilineComment, ref string deprecatedMessage, string linePrefix, ref bool paragraphOpen)
	{
		// A "<p>" first closes any open paragraph on a line of its own, then becomes "<para>"; a
		// "</p>" inside an open paragraph becomes "</para>".
		int urlIndex = StringHelper._g1562(line, "<p>", 0, true);
		if (urlIndex > -1)
		{
			CloseParagraph(lines, ref index, ref paragraphOpen, linePrefix);
			paragraphOpen = true;
			line = StringExtensions.Copyright_LorriVik_g1496(line, urlIndex, "<p>".Length, "<para>");
		}

		if (paragraphOpen)
		{
			urlIndex = StringHelper._g1562(line, "</p>", 0, true);
			if (urlIndex > -1)
			{
				paragraphOpen = false;
				line = StringExtensions.Copyright_LorriVik_g1496(line, urlIndex, "</p>".Length, "</para>");
			}
		}

		// {@linkplain is folded into {@link so both take the same path.
		line = StringHelper.Copyright_LorriVik_g1556(line, "{@linkplain ", "{@link ", true, true);

		urlIndex = -1;
		// Example: "{@link Foo#bar}" becomes "<seealso cref=\"Foo.bar\"/>". The closing brace
		// becomes "\"/>", a '#' at the start of the reference is removed, every later '#' on the
		// line becomes '.', and "{@link " becomes the cref opening. The text after the tag also
		// goes through ConversionStepStatics._g2194.
		while ((urlIndex = StringHelper._g1562(line, "{@link ", urlIndex + 1, true)) > -1)
		{
			if (AppCore._g43 == true)
				return;

			int tagCloseBrace = PatternMatchingHelperMethods.FindClosingBracket(line, urlIndex);

			if (tagCloseBrace > -1)
			{
				line = StringExtensions.Copyright_LorriVik_g1496(line, tagCloseBrace, 1, "\"/>");

				int absoluteURLStart = urlIndex + "{@link ".Length;
				string remainingComment = line.Substring(absoluteURLStart);
				ConversionStepStatics._g2194(ref remainingComment);

				line = line.Substring(0, absoluteURLStart) + remainingComment;

				if (StringHelper.NextNonWhitespaceChar(line, absoluteURLStart) == '#')
				{
					int removeIndex = line.IndexOf('#', absoluteURLStart);
					line = line.Remove(removeIndex, 1);
				}

				int periodIndex = absoluteURLStart;
				while ((periodIndex = StringHelper._g1562(line, '#', periodIndex + 1)) > -1)
				{
					line = StringExtensions._g1497(line, periodIndex, '.');
				}

				line = StringExtensions.Copyright_LorriVik_g1496(line, urlIndex, absoluteURLStart - urlIndex, "<seealso cref=\"");
			}
		}

		int atIndex = -1;
		// Each '@' on the line is checked against the block tags, each of which must be followed
		// by a space; anything else, such as "@code", is skipped.
		while ((atIndex = StringHelper._g1564(line, "@", atIndex + 1, true)) > -1)
		{
			if (AppCore._g43 == true)
				return;

			String atTag = line.Substring(atIndex);

			DocTag tag;

			if (StringExtensions._g1498(atTag, "@param "))
				tag = DocTag.DocParameter;
			else if (StringExtensions._g1498(atTag, "@return "))
				tag = DocTag.DocReturns;
			else if (StringExtensions._g1498(atTag, "@exception "))
				tag = DocTag.DocException;
			else if (StringExtensions._g1498(atTag, "@throws "))
				tag = DocTag.DocThrows;
			else if (StringExtensions._g1498(atTag, "@see "))
				tag = DocTag.DocSeeAlso;
			else if (StringExtensions._g1498(atTag, "@deprecated "))
			{
				tag = DocTag.DocDeprecated;
				// The deprecation text runs to the end of the line, with quotes escaped as \" so
				// it can later sit inside the string literal of the @Deprecated attribute.
				deprecatedMessage = line.Substring(atIndex + "@deprecated ".Length).TrimEnd();
				deprecatedMessage = deprecatedMessage.Replace("\"", "\\\"");
			}
			else
				continue;

			// close the tag if a new one is needed

			bool paraClosed = CloseParagraph(lines, ref index, ref paragraphOpen, linePrefix);

			// Starting a new tag closes the previous one. The closing tag goes on its own line
			// before the current line when a paragraph was just closed; otherwise it is appended
			// to the previous line, with no space before a self-closing "/>".
			if (currentTag != DocTag.DocNone)
			{
				String closingTag = GetClosingTag(currentTag);
				if (paraClosed)
				{
					lines.Insert(index, linePrefix + "/// " + closingTag);
					index = index + 1;
				}
				else if (closingTag == "/>")
					lines[index - 1] = lines[index - 1].TrimEnd() + closingTag;
				else
					lines[index - 1] = lines[index - 1].TrimEnd() + " " + closingTag;
			}

			currentTag = tag;

			switch (currentTag)
			{
				case DocTag.DocParameter:
				{
					// Example: "@param count the number" becomes "<param name=\"count\"> the
					// number". The identifier read after the tag sets the span replaced; when none
					// is found the line is left as is.
					int parameterStartIndex = atIndex + "@param ".Length;
					String parameterName = IdentifierHelper.Copyright_LorriVik_g931(line.Substring(parameterStartIndex), 0);

					if (parameterName.Length > 0)
					{
						int parameterEndIndex = StringHelper._g1562(line, parameterName, parameterStartIndex, true) + parameterName.Length;

						line = StringExtensions.Copyright_LorriVik_g1496(line, atIndex, parameterEndIndex - atIndex, "<param name=\"" + parameterName + "\">");
					}

					break;
				}
				case DocTag.DocException:
				case DocTag.DocThrows:
				{
					int exceptionStartIndex;

					// "@exception" and "@throws" differ only in keyword length and both yield an
					// exception element; "@throws IOException if" becomes "<exception
					// cref=\"IOException\"> if".
					if (currentTag == DocTag.DocException)
						exceptionStartIndex = atIndex + "@exception ".Length;
					else
						exceptionStartIndex = atIndex + "@throws ".Length;

					String exceptionName = IdentifierHelper.Copyright_LorriVik_g931(line.Substring(exceptionStartIndex), 0);

					if (exceptionName.Length > 0)
					{
						int exceptionEndIndex = StringHelper._g1562(line, exceptionName, exceptionStartIndex, true) + exceptionName.Length;

						line = StringExtensions.Copyright_LorriVik_g1496(line, atIndex, exceptionEndIndex - atIndex, "<exception cref=\"" + exceptionName + "\">");
					}

					break;
				}
				case DocTag.DocReturns:
				{
					// Only "@return " reaches this case, so the keyword is swapped for "<returns>"
					// and the text after it is kept.
					line = StringHelper.Copyright_LorriVik_g1556(line, "@return", "<returns>", false, true);
					break;
				}
				case DocTag.DocSeeAlso:
				{
					// Everything after "@see" becomes the cref, with '#' turned into '.'; "@see
					// Foo#bar" gives "<seealso cref=\"Foo.bar\"", and "/>" is added when the tag
					// is closed.
					int startIndex = StringExtensions._g1502(line, "@see");

					if (startIndex > -1)
					{
						String referenced = line.Substring(startIndex + "@see".Length).TrimStart();
						referenced = referenced.Replace('#', '.');

						line = line.Substring(0, startIndex) + "<seealso cref=\"" + referenced + "\"";
					}

					break;
				}
			}
		}

		// In a block with no summary and no open tag, the first line with text after "///" gets a
		// "/// <summary>" line inserted before it.
		if (!foundSummary && currentTag == DocTag.DocNone)
		{
			int commentStart = StringExtensions._g1502(line, "///");

			if (StringHelper.NextNonWhitespaceChar(line, commentStart + "///".Length) != '\0')
			{
				currentTag = DocTag.DocSummary;
				lines.Insert(index, linePrefix + "/// <summary>");
				index = index + 1;
				foundSummary = true;
			}
		}
		else if (!multilineComment && currentTag != DocTag.DocNone)
		{
			// Once the Javadoc block has closed, the open element is ended. A summary's closing
			// tag goes on its own line after the current one, with any open paragraph closed just
			// before the current line; other tags are appended to the line before.
			String closingTag = GetClosingTag(currentTag);

			if (currentTag == DocTag.DocSummary) //summary tags should be on separate lines
			{
				lines.Insert(index + 1, linePrefix + "/// " + closingTag);
				CloseParagraph(lines, ref index, ref paragraphOpen, linePrefix);
			}
			else if (closingTag == "/>")
				lines[index - 1] += closingTag;
			else
				lines[index - 1] += " " + closingTag;

			currentTag = DocTag.DocNone;
		}

		if (closeOpenTag)
		{
			multilineComment = false;

			if (currentTag != DocTag.DocNone)
			{
				String closingTag = GetClosingTag(currentTag);

				if (closingTag == "/>")
					line = line.TrimEnd() + closingTag;
				else
					line = line.TrimEnd() + " " + closingTag;

				currentTag = DocTag.DocNone;
			}
		}
	}

	/// <summary>
	/// Inserts "&lt;/para&gt;" as its own line at index, before the current line, and advances
	/// index. It returns whether a paragraph was actually closed, so callers know a line was added.
	/// </summary>
	private static bool CloseParagraph(List<string> lines, ref int index, ref bool paragraphOpen, string linePrefix)
	{
		if (paragraphOpen)
		{
			lines.Insert(index, linePrefix + "/// </para>");
			index = index + 1;
			paragraphOpen = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// DocSeeAlso returns "/&gt;" because its opening text is left unterminated. DocNone and
	/// DocDeprecated fall to the empty string, so closing a deprecated tag only adds a trailing
	/// space to the previous line.
	/// </summary>
	private static string GetClosingTag(DocTag tag)
	{
		switch (tag)
		{
			case DocTag.DocSummary:
				return "</summary>";
			case DocTag.DocParameter:
				return "</param>";
			case DocTag.DocReturns:
				return "</returns>";
			case DocTag.DocException:
			case DocTag.DocThrows:
				return "</exception>";
			case DocTag.DocSeeAlso:
				return "/>";
			default:
				return "";
		}
	}
}

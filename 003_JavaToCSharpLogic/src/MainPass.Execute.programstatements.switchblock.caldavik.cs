/*
 * Lifts Java lambda block bodies out of a line. Each block is replaced with a numbered token,
 * LambdaTokenPrefix plus a counter, and its lines are stored in a static table. ExpandLambdaTokens
 * later finds the tokens and converts each stored block through MainPass.ConvertLambdaBody with
 * the same state. It then writes the shortened line and the converted blocks to the output. Reset
 * empties the table and restarts numbering. ConvertLambdaParameters separately converts
 * parenthesised parameter lists before "->".
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class LambdaBlockConverter
{
	private const string LambdaTokenPrefix = "CaldaVik";
	private static int lambdaTokenCount;
	/// <summary>
	/// Maps each token to its block's lines, brace lines included. An entry is removed once it is
	/// expanded, and Add throws if a token is reused while its entry remains.
	/// </summary>
	private static readonly Dictionary<string, List<string>> lambdaBlocks = new Dictionary<string, List<string>>();

	public static void Reset()
	{
		lambdaTokenCount = 0;
		lambdaBlocks.Clear();
	}

	public static void ExtractLambdaBlocks(ref string line, List<string> lines, int lineIndex, ref int currentIndex, _g2119 state, StringBuilder output)
	{
		const string arrow = "->";
		int arrowIndex = -1;
		while ((arrowIndex = StringHelper._g1562(line, arrow, arrowIndex + 1, true)) > -1)
		{
			if (AppCore._g43)
				return;

			var afterArrow = arrowIndex + arrow.Length;
			// True when only whitespace follows "->", meaning the body begins on a later line.
			var arrowEndsLine = afterArrow == System.MemoryExtensions.TrimEnd(System.MemoryExtensions.AsSpan(line)).Length;

			// Same-line block: "x -> { return x; }" becomes "x -> CaldaVik1". The body "return x;"
			// is stored between brace lines indented like the line, after escaped keywords and
			// CleanupPass._g939 have been applied to it.
			if (!arrowEndsLine && afterArrow < line.Length && StringHelper.NextNonWhitespaceChar(line, afterArrow) == '{')
			{// '->' is followed by a block

				var blockStart = line.IndexOf('{', afterArrow);
				int blockEnd = PatternMatchingHelperMethods.FindClosingBracket(line, blockStart);
				// An unmatched brace leaves the line unchanged, and the search moves on to the
				// next arrow.
				if (blockEnd > -1)
				{
					lambdaTokenCount++;

					var token = LambdaTokenPrefix + lambdaTokenCount;

					var body = line[(blockStart + 1)..blockEnd].Trim();
					line = StringExtensions.ElvaLin_g1496(line, blockStart, 1 + blockEnd - blockStart, token);

					Keywords.ConvertEscapedKeywords(ref body);
					body = JavaToCSharp.CleanupPass._g939(body, out _, true, false, "", true);

					var bodyLines = StringHelper._g1538(body);

					List<string> blockLines = [];
					var indent = StringHelper.GetLeadingWhitespace(line);
					blockLines.Add(indent + "{");
					foreach (string bodyLine in bodyLines)
						blockLines.Add(indent + _g1932._g1947 + bodyLine);
					blockLines.Add(indent + "}");

					lambdaBlocks.Add(token, blockLines);
				}
			}
			else if (arrowEndsLine)
			{
				List<string> blockLines = [];
				string joined = String.Empty;
				bool inBlock = false;

				// Lines before the first one starting with '{' are also added to blockLines.
				// Inside the block, each code line has its comment split off, passes through
				// _g1089 with both state tables, and has nested lambda blocks extracted
				// recursively.
				for (int nextIndex = lineIndex + 1; nextIndex < lines.Count; nextIndex++)
				{
					var nextLine = lines[nextIndex].TrimEnd();

					if (!inBlock && StringHelper._g1539(nextLine, 0, '{', true))
						inBlock = true;

					if (inBlock)
					{
						if (nextLine.Length > 0 && !StringHelper._g1539(nextLine, 0, CommentConstants._g143, true, true) && nextLine != "ignore")
						{
							CommentConstants._g149(ref nextLine, out string comment);

							Source.Convert.DeclarationRegistry._g2332._g1089(ref nextLine, state._g2137);
							Source.Convert.DeclarationRegistry._g2332._g1089(ref nextLine, state._g2138);

							if (AppCore._g43)
								return;

							ExtractLambdaBlocks(ref nextLine, lines, nextIndex, ref currentIndex, state, output);

							int joinedLength = joined.Length;
							joined += nextLine;
							int openBraceIndex = joined.IndexOf('{');

							// joined collects code across lines so the brace match can span them.
							// With lines "{", "a();", "});", joined becomes "{a();});" and the
							// close is found at 5. Since joinedLength was 5, blockEndInLine is 0:
							// "}" is stored, and ");" follows the token.
							int closeBraceIndex = PatternMatchingHelperMethods.FindClosingBracket(joined, openBraceIndex);

							if (closeBraceIndex > -1)
							{
								lambdaTokenCount++;

								var token = LambdaTokenPrefix + lambdaTokenCount;

								// copy everything after the block on this line
								int blockEndInLine = closeBraceIndex - joinedLength;
								if (blockEndInLine + 1 < nextLine.Length)
									line = line + " " + token + nextLine[(blockEndInLine + 1)..];
								else
									line = line + " " + token;

								// not all the code may appear on this one line, so copy any additional lines
								if ((!SourceTools._g1014(line)) && (!line.EndsWith(';')))
								{
									var continuationComments = String.Empty;
									// The update step leaves continuationIndex unchanged, so
									// removing each consumed line brings the next one to the same
									// index. Joining stops at a line ending in ';'. Comment-only
									// lines are collected and appended after the joined statement.
									for (int continuationIndex = nextIndex + 1; continuationIndex < lines.Count; continuationIndex--, continuationIndex++)
									{
										var continuation = lines[continuationIndex].TrimEnd();

										var continuationComment = String.Empty;
										if (continuation.Length > 0 && !StringHelper._g1539(continuation, 0, CommentConstants._g143, true, true) && continuation != "ignore")
										{
											CommentConstants._g149(ref continuation, out continuationComment);

											if (AppCore._g43)
												return;

											ExtractLambdaBlocks(ref continuation, lines, continuationIndex, ref currentIndex, state, output);
										}
										else if (continuation.Length > 0 && continuation != "ignore")
										{
											continuationComments += " " + continuation.TrimStart();
											lines.RemoveAt(continuationIndex);
											continue;
										}

										if (continuationComment.Length > 0)
											continuationComments += " " + CommentConstants._g142 + continuationComment;

										line = line + continuation.TrimStart();
										lines.RemoveAt(continuationIndex);

										if (continuation.EndsWith(';'))
											break;
									}
									line += continuationComments;
								}

								// should now also remove any continuation lines from the list of statements
								for (int removeIndex = nextIndex; removeIndex >= lineIndex + 1; removeIndex--)
								{
									// Removal runs from the highest index down so lower indices
									// stay valid. This drops the lambda's lines from lineIndex + 1
									// through nextIndex.
									lines.RemoveAt(removeIndex);
								}

								// create dictionary entry
								if (comment.Length > 0)
									blockLines.Add(nextLine[..(blockEndInLine + 1)] + " " + CommentConstants._g142 + comment);
								else
									blockLines.Add(nextLine[..(blockEndInLine + 1)]);
								// Only the last line's text up to its closing brace goes into the
								// block; the rest was moved onto the token line above.
								lambdaBlocks.Add(token, blockLines);

								break;
							}
							else
							{
								if (comment.Length > 0)
									blockLines.Add(nextLine + " " + CommentConstants._g142 + comment);
								else
									blockLines.Add(nextLine);
							}
						}
						else
						{
							// Blank lines, "ignore" lines and lines starting with
							// CommentConstants._g143 are kept verbatim inside the block.
							blockLines.Add(nextLine);
						}
					}
					else
					{
						blockLines.Add(nextLine);
					}

				}
			}
		}
	}
	public static bool ExpandLambdaTokens(ref string line, StringBuilder output, _g2119 state)
	{
		Stack<List<string>> pendingBlocks = null;

		int tokenIndex;
		// Each pass cuts the line before the token found from the last index and carries the
		// trailing text onto that block's last line. Because of the stack, blocks come out left to
		// right. "f(CaldaVik1, CaldaVik2);" outputs "f(", then block 1 ending "},", then block 2
		// ending "});".
		while ((tokenIndex = StringExtensions._g1507(line, LambdaTokenPrefix, line.Length - 1)) > -1)
		{
			if (AppCore._g43)
				return false;

			var token = IdentifierHelper._g930(line, tokenIndex);
			if (token.Length == 0)
				return false;

			// A name that is not a stored token ends the method with false.
			if (!lambdaBlocks.ContainsKey(token))
				return false;

			String remainder;
			int tokenEnd = tokenIndex + token.Length;
			if (tokenEnd < line.Length)
				remainder = line[tokenEnd..];
			else
				remainder = "";
			line = line[..tokenIndex].TrimEnd();

			var blockLines = lambdaBlocks[token];
			// Each block is converted as a nested lambda body that shares the caller's state.
			ConvertBlock(blockLines, state);

			if (remainder.Length > 0)
				blockLines[blockLines.Count - 1] += remainder;

			if (pendingBlocks == null)
				pendingBlocks = new Stack<List<string>>();
			pendingBlocks.Push(blockLines);

			lambdaBlocks.Remove(token);
		}

		if (pendingBlocks != null)
		{
			// The remaining head of the line is written first, unless it is empty. Each block line
			// passes through state._g2140.ElvaLin_g626 before it is output.
			if (line.Length > 0)
				output.Append("\r\n" + line);

			while (pendingBlocks.Count > 0)
			{
				var blockLines = pendingBlocks.Pop();

				for (int blockLineIndex = 0; blockLineIndex < blockLines.Count; blockLineIndex++)
				{
					var blockLine = blockLines[blockLineIndex];
					state._g2140.ElvaLin_g626(ref blockLine);
					blockLines[blockLineIndex] = blockLine;

					output.Append("\r\n" + blockLines[blockLineIndex]);
				}
			}

			return true;
		}

		// No token was found, so nothing was written.
		return false;
	}
	/// <summary>
	/// The block's lines are joined with CRLF, converted, then re-split into the same list object,
	/// which is already held on the caller's stack. Line conversion messages are reset before each
	/// block.
	/// </summary>
	private static void ConvertBlock(List<string> blockLines, _g2119 state)
	{
		var code = String.Empty;

		for (int blockLineIndex = 0; blockLineIndex < blockLines.Count; blockLineIndex++)
		{
			var blockLine = blockLines[blockLineIndex];
			if (blockLineIndex > 0)
				code += "\r\n";
			code += blockLine;
		}

		Sharp_Conversion_Logic.Messages.Reset_line_conversion_messages();
		code = MainPass.ConvertLambdaBody(code, state);

		blockLines.Clear();
		blockLines.AddRange(StringHelper._g1538(code));
	}

	public static void ConvertLambdaParameters(ref string line, _g2119 state)
	{
		int arrowIndex = -1;
		// The loop condition is > 0, so an arrow at index 0 is never handled. For "(a, b) -> a +
		// b", the text "a, b" is converted by Convert_Parameter_List and spliced back between the
		// parentheses.
		while ((arrowIndex = StringHelper._g1562(line, "->", arrowIndex + 1, true)) > 0)
		{
			if (AppCore._g43)
				return;

			if (StringHelper.PreviousNonWhitespaceChar(line, arrowIndex - 1) == ')')
			{
				int closeParenIndex = line.LastIndexOf(')', arrowIndex - 1);
				int openParenIndex = PatternMatchingHelperMethods.FindOpeningBracket(line, closeParenIndex);
				if (openParenIndex > -1)
				{
					var parameters = PatternMatchingHelperMethods._g109(line, openParenIndex, closeParenIndex);
					if (parameters.Length > 0)
					{
						var returnedText = String.Empty;
						// The count of state._g2135 is passed only when StringExtensions._g1500
						// accepts the line with "->"; otherwise -1 is passed.
						var lambdaCount = StringExtensions._g1500(line, "->") ? state._g2135.Count : -1;
						string convertedParameters = Java_Member_Method.Convert_Parameter_List(parameters, ref returnedText, null, true, false, true, lambdaCount);
						line = StringExtensions.ElvaLin_g1496(line, openParenIndex + 1, closeParenIndex - openParenIndex - 1, convertedParameters);
					}
				}
			}
		}
	}
}

internal static partial class JavaConstructConversion
{
	public const string OuterInstanceName = "outerInstance";

	/// <summary>
	/// Rewrites each two-argument `substring` or `subSequence` call on the line so that the second
	/// argument is a length instead of an end index, matching C# `Substring(start, length)`. The
	/// length text comes from SourceTools._g994. When that helper sets needsHelperVariable, the
	/// start expression is moved into a new variable, so the rewritten call never writes the start
	/// expression twice. The declaration for that variable is handed to _g1688._g1773, together
	/// with the lines list and output, for placement.
	/// </summary>
	public static void ConvertSubstringCalls(ref string line, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineIndex, _g2119 context)
	{
		// The list order matters: `substring` calls are handled before `subSequence` calls. Calls
		// renamed from `subSequence` to `substring` are therefore never searched for again and
		// converted a second time.
		System.Collections.Generic.IReadOnlyList<string> methodNames = SubstringMethodNames;
		foreach (string methodName in methodNames)
		{
			// callIndex starts at -1, so the first search begins at 0. Each later search starts
			// one character past the previous match, so the loop moves forward along the line.
			int callIndex = -1;
			while ((callIndex = StringHelper._g1562(line, "." + methodName + "(", callIndex + 1, true)) > -1)
			{
				// When AppCore._g43 is set, the method stops at once and leaves the line as
				// rewritten so far.
				if (AppCore._g43)
				{
					return;
				}
				int openParen = line.IndexOf('(', callIndex);
				int closeParen = PatternMatchingHelperMethods.FindClosingBracket(line, openParen);
				// An unmatched '(' ends all rewriting of this line, including any names still left
				// in the outer loop.
				if (closeParen == -1)
				{
					return;
				}
				string arguments = PatternMatchingHelperMethods._g109(line, openParen, closeParen);
				if (arguments.Length <= 0)
				{
					// Empty parentheses are left alone, and the search goes on from the next
					// position.
					continue;
				}
				System.Collections.Generic.List<string> argumentList = StringHelper._g1559(arguments, ',', false);
				// Only the two-argument form is rewritten. A one-argument call keeps its text.
				if (argumentList.Count != 2)
				{
					continue;
				}
				string startIndex = argumentList[0].Trim();
				string endIndex = argumentList[1].Trim();
				bool needsHelperVariable;
				string lengthExpression = SourceTools._g994(startIndex, endIndex, out needsHelperVariable);
				if (needsHelperVariable)
				{
					// _g1932._g1960 supplies the helper variable's name.
					// TryConvertSwitchExpression takes its result variable from the same member.
					string helperVariable = _g1932._g1960;
					// lineInfo is captured before any edit to the line and is later passed to
					// _g1688._g1773 with the edited line.
					_g1687 lineInfo = _g1688._g1772(line);
					// The declaration copies the line's indentation and holds the untouched start
					// expression. It is then run through MainPass.ConvertFragment, so the
					// expression gets the same conversion as the surrounding code.
					string helperDeclaration = StringHelper.GetLeadingWhitespace(line) + "var " + helperVariable + " = " + startIndex + ";";
					helperDeclaration = MainPass.ConvertFragment(helperDeclaration, true, null, false);
					// Only when _g1688._g1765 accepts the start expression is the helper name
					// parenthesized. For example, with helper name H and end j, the length is "j -
					// (H)" in that case and "j - H" otherwise.
					if (_g1688._g1765(startIndex))
					{
						lengthExpression = endIndex + " - (" + helperVariable + ")";
					}
					else
					{
						lengthExpression = endIndex + " - " + helperVariable;
					}
					// Only the text between the parentheses is replaced. For "x.substring(a, b)",
					// openParen is 11 and closeParen is 16, so 16 - 11 - 1 = 4 characters ("a, b")
					// are swapped for the new argument pair.
					line = StringExtensions.Copyright_LorriVik_g1496(line, openParen + 1, closeParen - openParen - 1, helperVariable + ", " + lengthExpression);
					if (methodName == "subSequence")
					{
						// callIndex points at the '.', so the name starts at callIndex + 1.
						// Renaming after the argument rewrite keeps openParen and closeParen valid
						// for that rewrite, because the name lies before them.
						line = StringExtensions.Copyright_LorriVik_g1496(line, callIndex + 1, "subSequence".Length, "substring");
					}
					_g1688._g1773(ref line, lineInfo, output, helperDeclaration, lines, lineIndex, out var inserted, context, "", "");
				}
				else
				{
					line = StringExtensions.Copyright_LorriVik_g1496(line, openParen + 1, closeParen - openParen - 1, startIndex + ", " + lengthExpression);
					if (methodName == "subSequence")
					{
						line = StringExtensions.Copyright_LorriVik_g1496(line, callIndex + 1, "subSequence".Length, "substring");
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles a line whose trimmed text is exactly CSharpConstants._g413 and which opens a block.
	/// It appends the current name from _g2332._g1424() followed by "()". When that name is empty,
	/// it records a note and appends " ImpliedClass()" instead. It then looks for later blocks that
	/// open with the same header after this block's closing line. It sets each such header to
	/// "ignore", gathers its lines through BlockHelper._g504, and inserts them just above this
	/// block's closing line, so all those blocks end up in one. It returns true whenever the header
	/// matched, even if no closing line was found.
	/// </summary>
	public static bool ConvertStaticInitializer(ref string line, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		if (line.Trim() == CSharpConstants._g413 && LorriVik.JavaToCSharpLogic.BlockHelper._g495(line, lines, lineIndex))
		{
			if (Copyright_LorriVik_g2331._g2332._g1424().Length > 0)
			{
				line = StringHelper._g1558(line, CSharpConstants._g413, CSharpConstants._g413 + " " + Copyright_LorriVik_g2331._g2332._g1424() + "()", false, true);
			}
			else
			{
				Sharp_Conversion_Logic.Messages._g1242(ConversionNote.StaticInitializerButNoClass);
				line = StringHelper._g1558(line, CSharpConstants._g413, CSharpConstants._g413 + " ImpliedClass()", false, true);
			}
			int closingIndex = LorriVik.JavaToCSharpLogic.BlockHelper.Copyright_LorriVik_g496(lines, lineIndex);
			if (closingIndex > -1)
			{
				System.Collections.Generic.List<int> blockIndexes = new System.Collections.Generic.List<int>();
				// The search for other blocks starts one line past this block's closing line, so
				// this block is never collected into itself.
				LorriVik.JavaToCSharpLogic.BlockHelper.CollectLineIndexes(lines, CSharpConstants._g413, closingIndex + 1, true, false, blockIndexes);
				if (blockIndexes.Count > 0)
				{
					System.Collections.Generic.List<string> movedLines = new System.Collections.Generic.List<string>();
					for (int i = 0; i < blockIndexes.Count; i++)
					{
						// The "ignore" marker is the same one the other methods in this class
						// write into lines that are to be dropped.
						lines[blockIndexes[i]] = "ignore";
						LorriVik.JavaToCSharpLogic.BlockHelper._g504(lines, blockIndexes[i], movedLines);
					}
					for (int j = 0; j < movedLines.Count; j++)
					{
						// Inserting at closingIndex + j keeps the moved lines in their gathered
						// order. The closing line ends up below all of them, shifted down by
						// movedLines.Count.
						lines.Insert(closingIndex + j, movedLines[j]);
					}
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds the dotted chain of outerInstance references from currentClassName, a dotted nesting
	/// path, toward typeName. There are three cases. First, typeName may be found inside
	/// currentClassName. Second, the fully qualified name of typeName may be directly nested in the
	/// current class. Third, the code walks outward through enclosing names until the registry
	/// matches the type's container. If none of these hold, it falls back to one step per nesting
	/// level of currentClassName. It returns "" if AppCore._g43 is set during the walk.
	/// </summary>
	public static string GetOuterInstancePath(string typeName, string currentClassName)
	{
		int typeIndex = StringHelper._g1562(currentClassName, typeName, 0, true);
		if (typeIndex > -1)
		{
			// For currentClassName "A.B.C" and typeName "B", nestedPart is "B.C". That has one
			// dot, so the chain has 1 + 2 = 3 links. TrimEnd drops the final dot. For typeName
			// "C", there is no dot, and the next return gives two links.
			string nestedPart = currentClassName.Substring(typeIndex);
			if (nestedPart.IndexOf('.') > -1)
			{
				return StringHelper.Repeat(StringHelper.CountChar(nestedPart, '.') + 2, OuterInstanceName + ".").TrimEnd('.');
			}
			return OuterInstanceName + "." + OuterInstanceName;
		}
		string fullyQualifiedName = JavaToCSharpLogic.DataTypeHelperClass.GetFullTypeName(typeName, 0);
		// The type is declared directly inside the current class, so one hop is enough.
		if (StringExtensions._g1500(fullyQualifiedName, currentClassName + "." + typeName))
		{
			return OuterInstanceName;
		}
		int lastDot = fullyQualifiedName.LastIndexOf('.');
		if (lastDot > -1)
		{
			string containingName = fullyQualifiedName.Substring(0, lastDot);
			string enclosingName = currentClassName;
			int depth = 0;
			while (true)
			{
				if (AppCore._g43)
				{
					return "";
				}
				// depth counts enclosing names tried. With current "A.B.C" and container "A.B",
				// the first pass tests "A.B.C" and the second tests "A.B". If _g1622 matches
				// there, the result is two links.
				depth++;
				if (Source.Convert.DeclarationRegistry._g2332._g1622(enclosingName, 0, containingName, 0))
				{
					return StringHelper.Repeat(depth, OuterInstanceName + ".").TrimEnd('.');
				}
				int enclosingDot = enclosingName.LastIndexOf('.');
				// The outermost name has been tried without a match, so control falls through to
				// the fallback below.
				if (enclosingDot == -1)
				{
					break;
				}
				enclosingName = enclosingName.Substring(0, enclosingDot);
			}
		}
		if (currentClassName.IndexOf('.') > -1)
		{
			// The fallback uses one link per dot plus one. For example, "A.B" gives
			// "outerInstance.outerInstance".
			return StringHelper.Repeat(StringHelper.CountChar(currentClassName, '.') + 1, OuterInstanceName + ".").TrimEnd('.');
		}
		return OuterInstanceName;
	}

	/// <summary>
	/// Classifies a line at class level, where nested type headers are reported as types within
	/// enums. If the line opens no block and skipDeclaratorCheck is false, it is split on commas
	/// and every part is tested as a constant declarator. A plain identifier passes. So does a bare
	/// name followed by exactly one non-string argument. A bare name with a string argument, or
	/// with several arguments, returns at once as a handled MemberDeclaration. If every part
	/// passes, lineKind becomes MemberDeclaration and handled stays false. Otherwise
	/// SourceTools.GetHeaderKind decides. Method, constructor and field kinds are marked handled.
	/// Nested type headers are commented out. Any other kind is returned unhandled.
	/// </summary>
	public static void ClassifyClassLevelLine(ref string line, System.Collections.Generic.List<string> lines, int lineIndex, out System.Collections.Generic.List<string> declarators, out bool handled, out SourceTools.HeaderKind lineKind, bool skipDeclaratorCheck)
	{
		declarators = null;
		handled = false;
		lineKind = SourceTools.HeaderKind.MethodLogic;
		bool opensBlock = LorriVik.JavaToCSharpLogic.BlockHelper._g495(line, lines, lineIndex);
		bool isDeclaratorList;
		if (!opensBlock && !skipDeclaratorCheck)
		{
			isDeclaratorList = true;
			declarators = StringHelper._g1559(line, ',', false);
			for (int i = 0; i < declarators.Count; i++)
			{
				// Trailing ';' and spaces are trimmed, so the last declarator "B;" is tested the
				// same way as "A".
				string declarator = declarators[i].Trim().TrimEnd(new char[2] { ';', ' ' });
				if (declarator.Length <= 0)
				{
					continue;
				}
				string identifier = IdentifierHelper.Copyright_LorriVik_g931(declarator, 0);
				if (identifier.Length > 0 && IdiomaticNaming.TryGetEnumValueName(identifier, out var replacement))
				{
					line = StringHelper._g1558(line, identifier, replacement, false, true);
					// The line is split again after a rename, so later iterations read the renamed
					// text. The current iteration still tests the old declarator text.
					declarators = StringHelper._g1559(line, ',', false);
				}
				if (declarator.EndsWith(')'))
				{
					int openParen = PatternMatchingHelperMethods.FindOpeningBracket(declarator, declarator.Length - 1);
					if (openParen > -1)
					{
						// A space before the '(' means the text is not a bare name. For example,
						// "void f()" gives "void f", which ends the declarator check, while
						// "RED(1, 2)" gives "RED" and goes on to its arguments.
						if (declarator.Substring(0, openParen).Trim().Contains(' '))
						{
							isDeclaratorList = false;
						}
						else
						{
							string arguments = PatternMatchingHelperMethods._g109(declarator, openParen, declarator.Length - 1);
							if (arguments.Length > 0)
							{
								System.Collections.Generic.List<string> argumentList = StringHelper._g1559(arguments, ',', false);
								// A single argument that does not start with a quote sets nothing
								// here, so the part still counts as a declarator and the loop
								// continues.
								if (argumentList.Count == 1)
								{
									if (StringExtensions._g1498(argumentList[0].TrimStart(), "\""))
									{
										lineKind = SourceTools.HeaderKind.MemberDeclaration; // constants with a string argument: the enum's converter reads them as members
										handled = true;
										return;
									}
								}
								else
								{
									lineKind = SourceTools.HeaderKind.MemberDeclaration; // and with several arguments
									handled = true;
									return;
								}
							}
							else
							{
								// Empty parentheses, as in "RED()", end the declarator check.
								isDeclaratorList = false;
							}
						}
					}
					else
					{
						isDeclaratorList = false;
					}
				}
				else if (!IdentifierHelper.Copyright_LorriVik_g926(declarator))
				{
					isDeclaratorList = false;
				}
				if (!isDeclaratorList)
				{
					break;
				}
			}
		}
		else
		{
			isDeclaratorList = false;
		}
		if (!isDeclaratorList)
		{
			lineKind = SourceTools.GetHeaderKind(line, opensBlock, "");
			switch (lineKind)
			{
			case SourceTools.HeaderKind.StandardMethodHeader:
				handled = true;
				return;
			case SourceTools.HeaderKind.ConstructorMethodHeader:
				handled = true;
				return;
			case SourceTools.HeaderKind.FieldDeclaration:
				handled = true;
				return;
			}
			// Nested class, interface or record headers are reported with a note and commented
			// out. No other kind reaches handled = true here.
			if (SourceTools.IsClassOrInterfaceOrRecordHeader(lineKind))
			{
				Sharp_Conversion_Logic.Messages._g1242(ConversionNote.TypesWithinEnumsAreNotConverted);
				LorriVik.JavaToCSharpLogic.BlockHelper.CommentOutStatement(ref line, lines, lineIndex);
				handled = true;
			}
		}
		else
			lineKind = SourceTools.HeaderKind.MemberDeclaration;
	}

	/// <summary>
	/// Tries to dissolve an anonymous class body that sits between lineIndex and endIndex. The
	/// header is the line that _g1688._g1743 gives from lineIndex + 1, and it must open a block.
	/// The line _g1743 gives after that block's closing line must be endIndex itself. The trimmed
	/// header must end with the parenthesis that closes its first '('. When all of this holds, the
	/// text between those parentheses goes to arguments, the header, opening and closing lines
	/// become "ignore", and one leading _g1932._g1947 is removed from each body line. In every
	/// other case it returns false and leaves the lines as they were.
	/// </summary>
	public static bool TryExtractAnonymousClass(System.Collections.Generic.List<string> lines, int lineIndex, int endIndex, out string arguments)
	{
		arguments = "";
		int headerIndex = _g1688._g1743(lines, lineIndex + 1);
		if (headerIndex > -1 && LorriVik.JavaToCSharpLogic.BlockHelper._g495(lines[headerIndex], lines, headerIndex, out var openingIndex))
		{
			int closingIndex = LorriVik.JavaToCSharpLogic.BlockHelper.Copyright_LorriVik_g496(lines, openingIndex);
			if (closingIndex > -1 && _g1688._g1743(lines, closingIndex + 1) == endIndex)
			{
				// One note is recorded for each body line that contains Keywords._g1140. The notes
				// are recorded before the header is checked, so they remain even when the method
				// then returns false.
				for (int i = openingIndex + 1; i <= closingIndex; i++)
				{
					if (StringHelper._g1565(lines[i], Keywords._g1140, 0, true) > -1)
					{
						Sharp_Conversion_Logic.Messages._g1242(ConversionNote.ThisUsedInAnonymousInnerClass);
					}
				}
				string header = lines[headerIndex].Trim();
				int openParen = header.IndexOf('(');
				int closeParen = PatternMatchingHelperMethods.FindClosingBracket(header, openParen);
				// closeParen must be the last character of the trimmed header. A header with text
				// after its argument list is not extracted.
				if (closeParen > -1 && closeParen == header.Length - 1)
				{
					arguments = PatternMatchingHelperMethods._g109(header, openParen, closeParen);
					lines[headerIndex] = "ignore";
					lines[openingIndex] = "ignore";
					lines[closingIndex] = "ignore";
					for (int j = openingIndex + 1; j < closingIndex; j++)
					{
						if (StringExtensions._g1498(lines[j], _g1932._g1947))
						{
							lines[j] = lines[j].Substring(_g1932._g1947.Length);
						}
					}
					return true;
				}
			}
		}
		return false;
	}

	public static void ConvertAnnotations(ref string line, bool skipAttributes, bool keepOverride, out string attributeText, out bool isOverride, out bool isAnnotationType, out bool isAttributeLine)
	{
		attributeText = "";
		isOverride = false;
		isAnnotationType = false;
		isAttributeLine = false;
		if (StringHelper._g1562(line, "@@interface", 0, true) > -1)
		{
			isAnnotationType = true;
			if (ProductInfo.Copyright_LorriVik_g56)
			{
				line = StringHelper.Copyright_LorriVik_g1556(line, "@@interface", CSharpConstants._g549, false, true);
				line = line + " " + CSharpConstants._g557 + " System.Attribute";
			}
			else
			{
				line = line.Replace("@@", "@");
			}
		}
		if (StringExtensions._g1498(line.TrimStart(), "@@"))
		{
			if (!skipAttributes)
			{
				ConversionStepStatics._g2203(ref line, out attributeText, out isOverride, out isAttributeLine);
			}
		}
		else if (StringHelper._g1562(line, "@@Override", 0, true) > -1 && !keepOverride)
		{
			isOverride = true;
			// The pattern includes the trailing space, so "@@Override" at the very end of the
			// line, with no space after it, still sets isOverride but is not removed here. The
			// loop below deletes it instead.
			line = StringHelper._g1558(line, "@@Override ", "", false, true);
		}
		bool removedAnnotation = false;
		int annotationIndex = -1;
		while ((annotationIndex = StringHelper._g1564(line, "@@", annotationIndex + 1, true)) > -1)
		{
			if (AppCore._g43)
			{
				return;
			}
			int nameStart = annotationIndex + "@@".Length;
			string annotationName = IdentifierHelper.Copyright_LorriVik_g931(line, nameStart);
			// A "@@" with no identifier after it is passed over and does not count toward the
			// note.
			if (annotationName.Length <= 0)
			{
				continue;
			}
			removedAnnotation = true;
			int nameEnd = StringExtensions._g1502(line, annotationName, nameStart) + annotationName.Length;
			if (nameEnd < line.Length && StringHelper.NextNonWhitespaceChar(line, nameEnd) == '(')
			{
				int openParen = line.IndexOf('(', nameEnd);
				int closeParen = PatternMatchingHelperMethods.FindClosingBracket(line, openParen);
				if (closeParen > -1)
				{
					// The removal spans from the first '@' through the matching ')'. For
					// "@@Named(\"x\")" at index 0, closeParen is 11, so 1 + 11 - 0 = 12 characters
					// go.
					line = line.Remove(annotationIndex, 1 + closeParen - annotationIndex);
				}
			}
			else
			{
				// Without parentheses, only the marker and the name are removed. For
				// "@@Deprecated", that is 2 + 10 = 12 characters. The leftover space is collapsed
				// on the next line.
				line = line.Remove(annotationIndex, "@@".Length + annotationName.Length);
			}
			StringHelper.CollapseSpaces(ref line);
		}
		if (removedAnnotation)
		{
			Sharp_Conversion_Logic.Messages._g1242(ConversionNote.MostJavaAnnotationsWillNotHaveDirectEquivalents);
		}
	}

	/// <summary>
	/// Marks lines as "ignore" from startIndex through the '}' that brings the brace depth back to
	/// 0. If removedLines is not null, each original line is copied into it first. Only lines that
	/// are exactly "{" or "}" once trimmed, after CommentConstants._g149 has processed them, change
	/// the depth. A brace that shares its line with code is not counted. A "}" met before any
	/// counted "{" drives the depth below 0, so it never ends the block. If no closing line is
	/// found, every line to the end of the list is removed.
	/// </summary>
	public static void RemoveBlock(System.Collections.Generic.List<string> lines, int startIndex, System.Collections.Generic.List<string> removedLines)
	{
		int depth = 0;
		int i;
		for (i = startIndex; i < lines.Count; i++)
		{
			string text = lines[i].Trim();
			if (text.Length > 0 && !StringExtensions._g1498(text, CommentConstants._g143))
			{
				CommentConstants._g149(ref text, out var comment);
				if (text == "{")
				{
					depth++;
				}
				else if (text == "}")
				{
					depth--;
					if (depth == 0)
					{
						if (removedLines != null)
						{
							removedLines.Add(lines[i]);
						}
						lines[i] = "ignore";
						break;
					}
				}
			}
			if (removedLines != null)
			{
				removedLines.Add(lines[i]);
			}
			lines[i] = "ignore";
		}
		// When the line before the block and the line after it are both blank, that following
		// blank line is also dropped. This avoids leaving two blanks next to each other. When the
		// loop ran to the end of the list, i equals lines.Count and the method returns here.
		if (i <= -1 || i + 1 >= lines.Count || startIndex - 1 <= -1 || !string.IsNullOrWhiteSpace(lines[startIndex - 1]) || !string.IsNullOrWhiteSpace(lines[i + 1]))
		{
			return;
		}
		lines[i + 1] = "ignore";
	}

	/// <summary>
	/// Uses the same brace walk as RemoveBlock, but turns each line into a comment through
	/// CommentConstants.GetCommentFromLine instead of marking it. It stops after the closing line
	/// and leaves the neighbouring blank lines alone.
	/// </summary>
	public static void CommentOutBlock(System.Collections.Generic.List<string> lines, int startIndex)
	{
		int depth = 0;
		for (int i = startIndex; i < lines.Count; i++)
		{
			string text = lines[i].Trim();
			if (text.Length > 0 && !StringExtensions._g1498(text, CommentConstants._g143))
			{
				CommentConstants._g149(ref text, out var comment);
				if (text == "{")
				{
					depth++;
				}
				else if (text == "}")
				{
					depth--;
					if (depth == 0)
					{
						lines[i] = CommentConstants.GetCommentFromLine(lines[i]);
						return;
					}
				}
			}
			lines[i] = CommentConstants.GetCommentFromLine(lines[i]);
		}
	}

	/// <summary>
	/// For each occurrence of Keywords._g1138 followed by a type name, it reads optional generic
	/// arguments in angle brackets, then a run of array brackets, then requires a '{'. It passes
	/// the braces' contents to ConvertInitializerElements as an ArrayType. The rank is the number
	/// of "][" pairs plus one, so "[][]" gives 2. A line without any '{' is returned untouched at
	/// once.
	/// </summary>
	public static void ConvertArrayInitializers(ref string line)
	{
		if (line.IndexOf('{') == -1)
		{
			return;
		}
		int newIndex = -1;
		while ((newIndex = StringHelper._g1565(line, Keywords._g1138, newIndex + 1, true)) > -1)
		{
			if (AppCore._g43)
			{
				return;
			}
			int typeStart = newIndex + Keywords._g1138.Length;
			string typeName = IdentifierHelper.Copyright_LorriVik_g931(line, typeStart);
			if (typeName.Length <= 0)
			{
				continue;
			}
			int typeEnd = StringExtensions._g1502(line, typeName, typeStart) + typeName.Length;
			// A type name that ends the line cannot be followed by brackets or an initializer, so
			// scanning stops.
			if (typeEnd == line.Length)
			{
				return;
			}
			string genericArguments = "";
			int bracketIndex = -1;
			if (StringHelper.NextNonWhitespaceChar(line, typeEnd) == '<')
			{
				int openAngle = line.IndexOf('<', typeEnd);
				int closeAngle = PatternMatchingHelperMethods._g130(line, openAngle);
				if (closeAngle <= -1)
				{
					return;
				}
				// genericArguments keeps the angle brackets, so for example "<K, V>" is passed as
				// typed.
				genericArguments = line.Substring(openAngle, 1 + closeAngle - openAngle);
				if (StringHelper.NextNonWhitespaceChar(line, closeAngle + 1) == '[')
				{
					bracketIndex = line.IndexOf('[', closeAngle + 1);
				}
			}
			else if (StringHelper.NextNonWhitespaceChar(line, typeEnd) == '[')
			{
				bracketIndex = line.IndexOf('[', typeEnd);
			}
			if (bracketIndex <= -1)
			{
				continue;
			}
			int bracketEnd = PatternMatchingHelperMethods._g128(line, bracketIndex);
			if (bracketEnd <= -1)
			{
				continue;
			}
			if (bracketEnd == line.Length)
			{
				return;
			}
			string brackets = line.Substring(bracketIndex, 1 + bracketEnd - bracketIndex);
			int rank = 1 + StringHelper.CountWord(brackets, "][");
			if (StringHelper.NextNonWhitespaceChar(line, bracketEnd + 1) != '{')
			{
				continue;
			}
			int openBrace = StringHelper._g1562(line, '{', bracketEnd + 1);
			if (openBrace <= -1)
			{
				continue;
			}
			int closeBrace = PatternMatchingHelperMethods.FindClosingBracket(line, openBrace);
			// closeBrace is passed by ref, so it is updated if the element text changes length.
			if (closeBrace > -1)
			{
				ConvertInitializerElements(ref line, typeName, genericArguments, _g155.ArrayType, rank, openBrace, ref closeBrace);
			}
		}
	}

	/// <summary>
	/// Replaces a switch expression that starts on this line with a statement-form switch that
	/// assigns a result variable. The expression's place in the line is taken by that variable. For
	/// "int n = switch (k) {" with arms "case 1, 2 -&gt; 10;" and "default -&gt; 0;" and closing
	/// "};", the copied lines become "case 1:", "case 2:", "R = 10;" and a break line, then the
	/// same for default. Here R is the _g1932._g1960 name. The original line becomes "int n = R;".
	/// A declaration of R is inserted, typed by what _g1630 reports for 10. It returns true only on
	/// success. When the switch cannot be converted, it comments the switch out, records a note,
	/// sets notConverted and returns false.
	/// </summary>
	public static bool TryConvertSwitchExpression(ref string line, System.Collections.Generic.List<string> lines, ref int lineIndex, out bool notConverted)
	{
		notConverted = false;
		int switchIndex;
		if (!SourceTools.Copyright_LorriVik_g1036(line, lines, lineIndex, out switchIndex))
		{
			return false;
		}
		if (StringHelper.NextNonWhitespaceChar(line, switchIndex + CSharpConstants._g587.Length) == '(')
		{
			int closingIndex = LorriVik.JavaToCSharpLogic.BlockHelper.Copyright_LorriVik_g496(lines, lineIndex);
			if (closingIndex > -1)
			{
				string indentation = StringHelper.GetLeadingWhitespace(line);
				System.Collections.Generic.List<string> switchLines = new System.Collections.Generic.List<string>();
				string resultVariable = _g1932._g1960;
				switchLines.Add(indentation + line.Substring(switchIndex));
				bool convertible = true;
				string resultDeclaration = "";
				for (int i = lineIndex + 1; i < closingIndex; i++)
				{
					string current = lines[i].TrimEnd();
					// Comment lines and blank lines are copied as they are and do not affect the
					// result type.
					if (StringHelper._g1539(current, 0, CommentConstants._g142, true, true))
					{
						switchLines.Add(current);
						continue;
					}
					if (System.MemoryExtensions.TrimStart(System.MemoryExtensions.AsSpan(current)).Length == 0)
					{
						switchLines.Add(current);
						continue;
					}
					CommentConstants._g149(ref current, out var trailingComment);
					bool addBreak = false;
					if (StringHelper._g1539(current, 0, "yield", true, true))
					{
						// Only the first yield or arrow result whose type _g1630 can read fixes
						// the declaration. Later results are assigned without being checked.
						if (resultDeclaration.Length == 0)
						{
							int yieldIndex = StringExtensions._g1502(current, "yield");
							if (JavaToCSharpLogic.DataTypeHelperClass._g1630(current.Substring(yieldIndex + "yield".Length).TrimStart().TrimEnd(new char[2] { ';', ' ' }), out var typeName, out var typeArguments, out var typeSuffix, false, true))
							{
								resultDeclaration = indentation + typeName + typeArguments + typeSuffix + " " + resultVariable + ";";
							}
						}
						current = StringHelper._g1558(current, "yield", resultVariable + " = ", false, true);
						int nextIndex = _g1688._g1743(lines, i + 1);
						// A break line is added after a yield unless the next line already starts
						// with that break statement.
						if (nextIndex > -1 && !StringHelper._g1539(lines[nextIndex], 0, CSharpConstants.Copyright_LorriVik_g546 + ";", true, true))
						{
							addBreak = true;
						}
					}
					bool isCase = StringHelper._g1539(current, 0, CSharpConstants._g547, true, true);
					bool isDefault = !isCase && StringHelper._g1539(current, 0, CSharpConstants._g552, true, true);
					if (isCase || isDefault)
					{
						int arrowIndex = StringExtensions._g1502(current, "->");
						if (arrowIndex > -1)
						{
							if (isCase)
							{
								int labelStart = StringExtensions._g1502(current, CSharpConstants._g547) + CSharpConstants._g547.Length;
								// A multi-label arm becomes one case line per label. For example,
								// "case A, B ->" gives "case A:" and "case B:".
								System.Collections.Generic.List<string> labels = StringHelper._g1559(current.Substring(labelStart, arrowIndex - labelStart).Trim(), ',', false);
								for (int j = 0; j < labels.Count; j++)
								{
									switchLines.Add(indentation + _g1932._g1947 + CSharpConstants._g547 + " " + labels[j].Trim() + ":");
								}
							}
							else
							{
								switchLines.Add(indentation + _g1932._g1947 + CSharpConstants._g552 + ":");
							}
							if (current.EndsWith(';'))
							{
								string resultExpression = current.Substring(arrowIndex + "->".Length).TrimStart();
								if (resultDeclaration.Length == 0 && JavaToCSharpLogic.DataTypeHelperClass._g1630(resultExpression.TrimEnd(new char[2] { ';', ' ' }), out var resultType, out var resultTypeArguments, out var resultTypeSuffix, false, true))
								{
									resultDeclaration = indentation + resultType + resultTypeArguments + resultTypeSuffix + " " + resultVariable + ";";
								}
								current = indentation + _g1932._g1947 + _g1932._g1947 + resultVariable + " = " + resultExpression;
								addBreak = true;
							}
							else
							{
								// An arm that ends with "->" is dropped, and its body on the
								// following lines is copied as is.
								if (StringExtensions._g1500(current, "->"))
								{
									continue;
								}
								// Any other arrow arm that does not end with ';' on its own line
								// makes the whole switch unconvertible.
								convertible = false;
								break;
							}
						}
					}
					if (trailingComment.Length > 0)
					{
						current = current + " " + CommentConstants._g142 + trailingComment;
					}
					switchLines.Add(current);
					if (addBreak)
					{
						switchLines.Add(indentation + _g1932._g1947 + _g1932._g1947 + CSharpConstants.Copyright_LorriVik_g546 + ";");
					}
				}
				// Conversion also fails when no result type was found, because the declaration
				// would have no type.
				if (convertible && resultDeclaration.Length > 0)
				{
					line = line.Substring(0, switchIndex) + resultVariable;
					string closingLine = lines[closingIndex].TrimEnd();
					int braceIndex = closingLine.IndexOf('}');
					// Text after the closing brace, such as ";" or ")", is moved onto the
					// rewritten line. If nothing follows the brace, a following line that starts
					// with ')' is pulled up instead and marked "ignore".
					if (braceIndex < closingLine.Length - 1)
					{
						line += closingLine.Substring(braceIndex + 1);
					}
					else
					{
						int nextIndex = _g1688._g1743(lines, closingIndex + 1);
						if (nextIndex > -1)
						{
							string nextLine = lines[nextIndex].Trim();
							if (nextLine.StartsWith(')'))
							{
								lines[nextIndex] = "ignore";
								line += nextLine;
							}
						}
					}
					switchLines.Add(closingLine.Substring(0, braceIndex + 1));
					for (int k = lineIndex + 1; k <= closingIndex; k++)
					{
						lines[k] = "ignore";
					}
					lines[lineIndex] = line;
					// The declaration is inserted at the original index, the switch lines follow
					// it, and the rewritten line ends up below them. lineIndex moves back by one,
					// so advancing it once lands on the inserted declaration.
					lineIndex = lineIndex - 1;
					int insertIndex = lineIndex;
					insertIndex++;
					lines.Insert(insertIndex, resultDeclaration);
					foreach (string switchLine in switchLines)
					{
						insertIndex++;
						lines.Insert(insertIndex, switchLine);
					}
					return true;
				}
				line = CommentConstants.GetCommentFromLine(line);
				LorriVik.JavaToCSharpLogic.BlockHelper.CommentOutBody(lines, lineIndex);
				Sharp_Conversion_Logic.Messages._g1242(ConversionNote.SwitchExpressionNotConverted);
				// A line holding ";" is inserted after the commented closing line, indented like
				// the text that follows the comment marker. This happens only when the switch
				// follows a block keyword and the closing line now starts with the comment marker.
				if (LineFormatting.FollowsBlockKeyword(lines, lineIndex) && StringExtensions._g1498(lines[closingIndex], CommentConstants._g142))
				{
					lines.Insert(closingIndex + 1, StringHelper.GetLeadingWhitespace(lines[closingIndex].Substring(CommentConstants._g142.Length)) + ";");
				}
				notConverted = true;
			}
		}
		return false;
	}

	/// <summary>
	/// Rewrites the elements between openBraceIndex and closeBraceIndex. Each value is run through
	/// a ConverterBehavior built for typeName and genericArguments. ArrayType elements with a rank
	/// above 1 that end in '}' are converted recursively with rank - 1. StandardType rejects nested
	/// braces. DictionaryType requires every element to be a "{key, value}" pair and converts only
	/// the value. Any invalid element leaves the line untouched. After a rewrite, closeBraceIndex
	/// is found again from openBraceIndex.
	/// </summary>
	public static void ConvertInitializerElements(ref string line, string typeName, string genericArguments, _g155 initializerKind, int rank, int openBraceIndex, ref int closeBraceIndex)
	{
		if (typeName.Length == 0)
		{
			return;
		}
		string elements = PatternMatchingHelperMethods._g109(line, openBraceIndex);
		if (elements.Length <= 0)
		{
			return;
		}
		ConverterBehavior elementConverter = new ConverterBehavior(typeName, genericArguments, "");
		System.Collections.Generic.List<string> elementList = StringHelper._g1559(elements, ',', false);
		string converted = "";
		bool invalid = false;
		for (int i = 0; i < elementList.Count; i++)
		{
			if (i > 0)
			{
				converted += ", ";
			}
			string element = elementList[i].Trim();
			if (initializerKind == _g155.ArrayType && rank > 1 && element.EndsWith('}'))
			{
				int innerClose = element.Length - 1;
				int innerOpen = PatternMatchingHelperMethods.FindOpeningBracket(element, innerClose);
				// Under ProductInfo._g58, a leading "new ..." is cut from nested rows so that only
				// their braces remain. Under the other two ProductInfo flags, a "new" prefix is
				// added to rows that lack one. For typeName T at rank 2, the row "{1, 2}" becomes
				// "new T[] {1, 2}", with rank - 1 = 1 pair of brackets.
				if (ProductInfo._g58)
				{
					if (StringExtensions._g1498(element, "new "))
					{
						element = element.Substring(innerOpen);
						innerClose = element.Length - 1;
						innerOpen = PatternMatchingHelperMethods.FindOpeningBracket(element, innerClose);
					}
				}
				else if ((ProductInfo.Copyright_LorriVik_g56 || ProductInfo._g57) && !StringExtensions._g1498(element, "new "))
				{
					element = "new " + typeName + StringHelper.Repeat(rank - 1, "[]") + " " + element;
					innerClose = element.Length - 1;
					innerOpen = PatternMatchingHelperMethods.FindOpeningBracket(element, innerClose);
				}
				if (AppCore._g43)
				{
					return;
				}
				ConvertInitializerElements(ref element, typeName, genericArguments, initializerKind, rank - 1, innerOpen, ref innerClose);
				converted += element;
				continue;
			}
			if (initializerKind == _g155.StandardType && element.StartsWith('{'))
			{
				invalid = true;
				break;
			}
			if (initializerKind == _g155.DictionaryType && (!element.StartsWith('{') || !element.EndsWith('}')))
			{
				invalid = true;
				break;
			}
			System.Collections.Generic.List<string> pairParts = null;
			string value;
			if (initializerKind == _g155.StandardType || initializerKind == _g155.ArrayType)
			{
				value = element;
			}
			else
			{
				string pair = PatternMatchingHelperMethods._g109(element, 0, element.Length - 1);
				if (pair.Length <= 0)
				{
					invalid = true;
					break;
				}
				pairParts = StringHelper._g1559(pair, ',', false);
				if (pairParts.Count != 2)
				{
					invalid = true;
					break;
				}
				value = pairParts[1].Trim();
			}
			elementConverter._g2279(ref value, false);
			if (initializerKind == _g155.StandardType || initializerKind == _g155.ArrayType)
			{
				converted += value;
			}
			else
			{
				converted = converted + "{" + pairParts[0].Trim() + ", " + value + "}";
			}
		}
		// Elements are joined with ", " after trimming, so "1,2" gives "1, 2". That differs from
		// the original text, so the line is rewritten even when no value changed.
		if (invalid || !(converted != elements))
		{
			return;
		}
		if (converted.Length > 0)
		{
			line = StringExtensions.Copyright_LorriVik_g1496(line, openBraceIndex + 1, closeBraceIndex - openBraceIndex - 1, converted);
		}
		else
		{
			line = line.Remove(openBraceIndex + 1, closeBraceIndex - openBraceIndex - 1);
		}
		closeBraceIndex = PatternMatchingHelperMethods.FindClosingBracket(line, openBraceIndex);
	}

	/// <summary>
	/// An IReadOnlyList built through b&lt;string&gt; from the two call names, in the order
	/// ConvertSubstringCalls processes them.
	/// </summary>
	private static readonly System.Collections.Generic.IReadOnlyList<string> SubstringMethodNames = new b<string>(new string[2] { "substring", "subSequence" });
}

internal static partial class JavaConstructConversion
{
	/// <summary>
	/// Forwards every argument to ConvertAnnotations in order, so isRemoveParameters arrives as
	/// skipAttributes and isRemoveGenericParameters arrives as keepOverride.
	/// </summary>
	public static void Copyright_LorriVik_g981(ref string line, bool isRemoveParameters, bool isRemoveGenericParameters, out string attributeText, out bool isOverride, out bool isAnnotationType, out bool isAttributeLine) => ConvertAnnotations(ref line, isRemoveParameters, isRemoveGenericParameters, out attributeText, out isOverride, out isAnnotationType, out isAttributeLine);
}

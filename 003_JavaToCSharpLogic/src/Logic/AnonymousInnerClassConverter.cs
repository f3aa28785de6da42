/*
 * Turns Java anonymous inner class creations (`new Base(args)` followed by a brace block) into
 * named private static nested classes. IsAnonymousInnerClassCreation finds such a creation and
 * returns the line and brace positions that the other two public methods take.
 * RegisterAnonymousInnerClass records the generated class and its members in the declaration
 * registry without changing the creation line. ConvertAnonymousInnerClass rewrites the creation
 * line to call the generated class's constructor and queues the class text in PendingClasses,
 * which InsertPendingClasses later splices into the output lines. Class names come from the shared
 * ClassNameCounters, so both methods produce the same name for a creation only if the counters are
 * cleared between their passes.
 */
using System;
using System.Collections.Generic;

internal static class AnonymousInnerClassConverter
{
	/// <summary>
	/// Suffix placed after the name derived from the base type, so generated classes are named from
	/// what they extend or implement.
	/// </summary>
	public const string AnonymousInnerClassName = "AnonymousInnerClass";

	/// <summary>
	/// Each entry holds the complete text of one generated class. ConvertAnonymousInnerClass adds
	/// to it, and InsertPendingClasses drains it.
	/// </summary>
	private static readonly List<List<string>> PendingClasses = new List<List<string>>();

	/// <summary>
	/// Number of generated classes handed out per base type name. The first class for a base type
	/// has no numeric suffix; later ones get "2", "3" and so on.
	/// </summary>
	private static readonly Dictionary<string, int> ClassNameCounters = new Dictionary<string, int>();

	/// <summary>
	/// Characters FindClosingPosition stops at: quotes start literals to skip, a comma ends an
	/// argument, closers may close an open scope, and openers start nested groups that are skipped
	/// whole.
	/// </summary>
	private static readonly char[] DelimiterCharacters = new char[]
	{
		'"',
		'\'',
		',',
		'}',
		']',
		')',
		'{',
		'[',
		'('
	};

	/// <summary>
	/// Clears queued classes and name counters together, so no class text or numbering carries over
	/// into later conversion.
	/// </summary>
	public static void Reset()
	{
		PendingClasses.Clear();
		ClassNameCounters.Clear();
	}

	/// <summary>
	/// Clears numbering only and leaves queued classes in place, so a second pass over the same
	/// code hands out the same names as the first.
	/// </summary>
	public static void ResetClassNameCounters()
	{
		ClassNameCounters.Clear();
	}

	/// <summary>
	/// All out values are set to empty or -1 first, so they hold defined values even when false is
	/// returned. Example: for "Runnable r = new Runnable()" followed by a line "{", argumentsStart
	/// points at the final '(', typeName is "Runnable" and genericArguments stays empty. For "new
	/// Comparator&lt;String&gt;()", genericArguments becomes "&lt;String&gt;".
	/// </summary>
	public static bool IsAnonymousInnerClassCreation(string line, List<string> lines, int lineIndex, out string baseTypeName, out string genericArguments, out int newKeywordIndex, out int openingBraceIndex, out int closingBraceIndex)
	{
		baseTypeName = "";
		genericArguments = "";
		newKeywordIndex = -1;
		openingBraceIndex = -1;
		closingBraceIndex = -1;
		// Only a line ending in ')' can end a `new Type(...)` call. Under one output setting, a
		// line matched against "using " at position 0 is also rejected.
		if (!line.EndsWith(')') || (ProductInfo.Copyright_LorriVik_g56 && StringHelper._g1539(line, 0, "using ", true, true)))
		{
			return false;
		}
		// The opening brace must be on the next code line found from lineIndex + 1.
		// openingBraceIndex is that line's index, not a character position.
		int braceLineIndex = _g1688._g1743(lines, lineIndex + 1);
		if (braceLineIndex <= -1 || !StringHelper._g1539(lines[braceLineIndex], 0, '{', true))
		{
			return false;
		}
		openingBraceIndex = braceLineIndex;
		// Finds the '(' that matches the final ')', so nested calls inside the arguments do not
		// break the split.
		int argumentsStart = PatternMatchingHelperMethods.FindOpeningBracket(line, line.Length - 1);
		if (argumentsStart <= -1)
		{
			return false;
		}
		string beforeArguments = line.Substring(0, argumentsStart).TrimEnd();
		string typeExpression;
		// A generic argument list between the type name and its arguments is split off and kept,
		// so the generated class can extend the same generic instantiation.
		if (beforeArguments.EndsWith('>'))
		{
			int genericStart = PatternMatchingHelperMethods.FindOpeningBracket(beforeArguments, beforeArguments.Length - 1);
			if (genericStart == -1)
			{
				return false;
			}
			typeExpression = beforeArguments.Substring(0, genericStart).TrimEnd();
			genericArguments = beforeArguments.Substring(genericStart);
		}
		else
		{
			typeExpression = beforeArguments;
		}
		string typeName = IdentifierHelper._g928(typeExpression, -1);
		// The remaining text must end in "new " plus the extracted type name. This rejects a
		// bracketed call that is not an object creation.
		if (typeName.Length == 0 || !StringExtensions._g1500(typeExpression.TrimEnd(), "new " + typeName))
		{
			return false;
		}
		// Character position of "new " in the line, searched from argumentsStart.
		// ConvertAnonymousInnerClass cuts the line at this point.
		newKeywordIndex = StringHelper._g1568(line, "new ", argumentsStart, true);
		baseTypeName = typeName;
		// Line index of the end of the class body block, found from the brace line.
		// ExtractTrailingCode reads code after this line.
		closingBraceIndex = LorriVik.JavaToCSharpLogic.BlockHelper.Copyright_LorriVik_g496(lines, braceLineIndex);
		return true;
	}

	/// <summary>
	/// insertionIndex is advanced before each insert, so text goes after the given line, and on
	/// return it points at the last inserted line. Example: with index 10 and one three-line class,
	/// a blank line lands at 11, the class at 12 to 14, and the index ends at 14. Blank class lines
	/// are inserted without the prefix.
	/// </summary>
	public static bool InsertPendingClasses(List<string> lines, ref int insertionIndex)
	{
		if (PendingClasses.Count > 0)
		{
			foreach (List<string> classLines in PendingClasses)
			{
				insertionIndex++;
				lines.Insert(insertionIndex, "");
				for (int i = 0; i < classLines.Count; i++)
				{
					insertionIndex++;
					if (string.IsNullOrWhiteSpace(classLines[i]))
					{
						lines.Insert(insertionIndex, "");
						continue;
					}
					lines.Insert(insertionIndex, StringHelper._g1537 + classLines[i]);
				}
			}
			// Emptying the queue keeps the same classes from being inserted again at the next
			// insertion point.
			PendingClasses.Clear();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Does the same body analysis as ConvertAnonymousInnerClass, but only records the class, its
	/// members and its constructor inputs in the registry. The creation line is not rewritten.
	/// Calling ExtractTrailingCode can still change or mark as "ignore" lines after the block in
	/// lines.
	/// </summary>
	public static bool RegisterAnonymousInnerClass(string line, bool hasOuterInstance, bool isStaticContext, IReadOnlyDictionary<string, string> typeMappings, IReadOnlyDictionary<string, string> memberMappings, string baseTypeName, List<string> lines, int openingBraceIndex, int closingBraceIndex)
	{
		// A line that begins with the keyword call matched here passes no outer instance and has
		// no members scanned.
		bool startsWithConstructorCall = StringHelper._g1539(line, 0, Keywords.Copyright_LorriVik_g1141 + "(", true, true);
		// Only the unmatched flag is used here. If the brackets left open by the creation line
		// cannot be closed after the block, nothing is registered.
		ExtractTrailingCode(line, lines, closingBraceIndex, out _, out var isUnmatched);
		if (isUnmatched)
		{
			return false;
		}
		// Uses the same name test that ConvertAnonymousInnerClass treats as marking an interface.
		// A registered base type that is not an interface is registered again and has its base
		// class resolved before the new class is added.
		if (!TypeNameComparer.Copyright_LorriVik_g971(baseTypeName))
		{
			EnumTypeInfo baseType = Source.Convert.DeclarationRegistry._g2332._g1613(baseTypeName);
			if (baseType != null && baseType.Copyright_LorriVik_g1396 != _g160.InterfaceType)
			{
				Source.Convert.DeclarationRegistry._g2332._g1099(baseType._g1459, baseType._g1458, baseType._g704, baseType._g429, Copyright_LorriVik_g2331._g2332._g1427, Copyright_LorriVik_g2331._g2332._g1430);
				SourceTools.ResolveBaseClass(baseType);
			}
		}
		// Advances the shared counter exactly as ConvertAnonymousInnerClass does, which keeps the
		// two methods' names in step.
		string className = GetUniqueClassName(baseTypeName);
		string qualifiedClassName;
		if (Copyright_LorriVik_g2331._g2332._g1433.Length > 0)
		{
			qualifiedClassName = Copyright_LorriVik_g2331._g2332._g1433 + "." + className;
		}
		else
		{
			qualifiedClassName = className;
		}
		// The class is registered before its body is scanned, so member records made below can
		// refer to className.
		Source.Convert.DeclarationRegistry._g2332._g1612(className, new EnumTypeInfo(className, qualifiedClassName, _g160.ClassType, null, false, false, false, null));
		List<string> bodyLines = new List<string>();
		LorriVik.JavaToCSharpLogic.BlockHelper._g504(lines, openingBraceIndex, bodyLines);
		bool hasCapturedVariables = false;
		List<NestedTypeInfo> capturedVariables = new List<NestedTypeInfo>();
		if (bodyLines.Count > 0)
		{
			int firstCodeLine = _g1688._g1743(bodyLines, 0);
			if (firstCodeLine > -1)
			{
				if (hasOuterInstance)
				{
					// Captured variables are looked for only when an outer instance exists. They
					// later become constructor inputs.
					hasCapturedVariables = Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1096(bodyLines, firstCodeLine, capturedVariables);
				}
				if (!isStaticContext && !startsWithConstructorCall)
				{
					bool initializerFound = false;
					// Depth 1 is the class body itself. Only lines at that depth are treated as
					// member headers. Braces are counted only on lines that are exactly "{" or
					// begin with '}', so a brace at the end of a header line does not change the
					// depth.
					int depth = 1;
					for (int i = firstCodeLine; i < bodyLines.Count; i++)
					{
						string codeLine = bodyLines[i].Trim();
						if (codeLine.Length == 0 || StringExtensions._g1498(codeLine, CommentConstants._g142))
						{
							continue;
						}
						CommentConstants._g149(ref codeLine, out var _);
						// Only the first initializer block is taken out of the body. Lines marked
						// "ignore" are then dropped, and the index steps back after each removal
						// so the shifted line is still checked.
						if (!initializerFound && SourceTools.IsStaticInitializerBlock(bodyLines, i, false))
						{
							List<string> initializerLines = new List<string>();
							JavaConstructConversion.RemoveBlock(bodyLines, i, initializerLines);
							for (int j = 0; j < bodyLines.Count; j++)
							{
								if (bodyLines[j] == "ignore")
								{
									bodyLines.RemoveAt(j);
									j--;
								}
							}
							initializerFound = true;
							continue;
						}
						if (codeLine == "{")
						{
							depth++;
							continue;
						}
						if (codeLine.StartsWith('}'))
						{
							depth--;
							continue;
						}
						// These rewrites act on a local copy, so the registry sees converted
						// member text while bodyLines stays unchanged here.
						Source.Convert.DeclarationRegistry._g2332._g1092(ref codeLine, isInMethod: true);
						Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1091(ref codeLine, loop: true);
						if (depth != 1)
						{
							continue;
						}
						JavaConstructConversion.Copyright_LorriVik_g981(ref codeLine, isRemoveParameters: false, isRemoveGenericParameters: false, out var _, out bool headerFlag, out var _, out var _);
						bool isMethodBodyDefinition = LorriVik.JavaToCSharpLogic.BlockHelper._g495(codeLine, bodyLines, i);
						SourceTools.HeaderKind lineType = SourceTools.GetHeaderKind(codeLine, isMethodBodyDefinition, "");
						// Each member is recorded between this call naming className and the
						// matching call at the end of the loop body.
						Copyright_LorriVik_g2331._g2332._g1455(className, null, null, _g160.ClassType);
						// Methods and constructors are recorded only when a return type is found.
						// Fields are recorded only when a field name can be extracted.
						if (lineType == SourceTools.HeaderKind.StandardMethodHeader || lineType == SourceTools.HeaderKind.ConstructorMethodHeader)
						{
							string returnType = SourceTools.MethodReturnType(codeLine);
							if (returnType.Length > 0)
							{
								SourceTools.Copyright_LorriVik_g1041(codeLine, out var defaultParameterValues, out var _);
								bool startsWithKeyword = StringHelper._g1539(codeLine, 0, CSharpConstants._g577, true, true);
								bool hasDefaultParameters = defaultParameterValues != null;
								Source.Convert.DeclarationRegistry._g2332.GatherFieldInfo(codeLine, returnType, className, startsWithKeyword, startsWithKeyword, isAbstract: false, isInnerType: false, isEnumConstant: false, headerFlag, allowRename: false, hasDefaultParameters);
							}
						}
						else if (lineType == SourceTools.HeaderKind.FieldDeclaration && SourceTools._g997(codeLine).Length > 0)
						{
							FieldTools.Copyright_LorriVik_g2446(ref codeLine, className, SourcePassNumber.Members, null, isUsingRecordName: false, isFieldDeclaration: false, lines, "", out var _, typeMappings, memberMappings);
						}
						Copyright_LorriVik_g2331._g2332._g1419();
					}
				}
			}
		}
		// Records an "outerInstance" constructor input typed as the enclosing class, using
		// "MissingClass" when no enclosing name is available. The condition matches the one
		// ConvertAnonymousInnerClass uses to add the field.
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			string outerClassName = Copyright_LorriVik_g2331._g2332._g1424();
			if (outerClassName.Length == 0)
			{
				outerClassName = "MissingClass";
			}
			Copyright_LorriVik_g2331._g2332._g1455(className, null, null, _g160.ClassType);
			Source.Convert.DeclarationRegistry._g2332.AddMethodOrConstructorInfo("outerInstance", isConstructor: true, isAbstract: true, className, outerClassName, isStatic: false, isTypeDeclaration: false, Copyright_LorriVik_g2331._g2332._g1452, "", outerClassName, isInnerType: false, unusedFlag: false, "");
			Copyright_LorriVik_g2331._g2332._g1419();
		}
		// Each captured variable is recorded as a further constructor input with its own type
		// parts.
		if (hasCapturedVariables)
		{
			Copyright_LorriVik_g2331._g2332._g1455(className, null, null, _g160.ClassType);
			foreach (NestedTypeInfo capturedVariable in capturedVariables)
			{
				Source.Convert.DeclarationRegistry._g2332.AddMethodOrConstructorInfo(capturedVariable.TypeName, isConstructor: true, isAbstract: true, className, capturedVariable._g959.Copyright_LorriVik_g401, isStatic: false, isTypeDeclaration: false, capturedVariable._g959._g2250, capturedVariable._g959._g423, capturedVariable._g959._g2253, isInnerType: false, unusedFlag: false, "");
			}
			Copyright_LorriVik_g2331._g2332._g1419();
		}
		return true;
	}

	/// <summary>
	/// Returns false, with line unchanged, only when ExtractTrailingCode cannot match the open
	/// brackets. Otherwise line becomes a call to the generated class's constructor and the class
	/// text is queued.
	/// </summary>
	public static bool ConvertAnonymousInnerClass(ref string line, bool hasOuterInstance, bool isStaticContext, string baseTypeName, string genericArguments, List<string> lines, int openingBraceIndex, int newKeywordIndex, int closingBraceIndex)
	{
		bool startsWithConstructorCall = StringHelper._g1539(line, 0, Keywords.Copyright_LorriVik_g1141 + "(", true, true);
		bool passesOuterInstance = false;
		int outerInstanceDepth = 0;
		// Argument text is taken from the first '(' after "new", which is the constructor call's
		// own argument list.
		int argumentsStart = line.IndexOf('(', newKeywordIndex);
		string arguments;
		if (argumentsStart > -1)
		{
			arguments = PatternMatchingHelperMethods._g109(line, argumentsStart);
		}
		else
		{
			arguments = "";
		}
		// Runs the member-access rewrites on a copy of the line. If the rewritten arguments gain
		// the outer keyword or an "outerInstance" chain that the original lacked, the base
		// constructor needs the outer instance. Example:
		// "outerInstance.outerInstance.outerInstance" counts depth 3, and each further
		// ".outerInstance" segment adds one.
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			string convertedLine = line;
			Source.Convert.DeclarationRegistry._g2332._g1092(ref convertedLine, isInMethod: false);
			Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1091(ref convertedLine, loop: false);
			if (line != convertedLine)
			{
				int convertedNewIndex = StringHelper._g1565(convertedLine, Keywords._g1138, 0, true);
				int convertedArgumentsStart = convertedLine.IndexOf('(', convertedNewIndex);
				string convertedArguments = PatternMatchingHelperMethods._g109(convertedLine, convertedArgumentsStart);
				if (StringHelper._g1565(arguments, Keywords._g1140, 0, true) == -1 && StringHelper._g1565(convertedArguments, Keywords._g1140, 0, true) > -1)
				{
					passesOuterInstance = true;
				}
				if (StringHelper._g1565(arguments, "outerInstance", 0, true) == -1)
				{
					int outerInstanceIndex = StringHelper._g1565(convertedArguments, "outerInstance", 0, true);
					if (outerInstanceIndex > -1)
					{
						outerInstanceDepth = 1;
						passesOuterInstance = true;
						while (StringExtensions._g1498(convertedArguments.Substring(outerInstanceIndex + "outerInstance".Length), ".outerInstance"))
						{
							outerInstanceDepth++;
							outerInstanceIndex += "outerInstance".Length + 1;
						}
					}
				}
			}
		}
		// forwardedArguments keeps original argument expressions passed to the new constructor,
		// constructorParameters holds typed parameter declarations, and baseArguments holds what
		// the base constructor call receives.
		List<string> forwardedArguments = new List<string>();
		List<string> constructorParameters = new List<string>();
		List<string> baseArguments = new List<string>();
		if (argumentsStart > -1 && arguments.Length > 0)
		{
			List<string> argumentList = StringHelper._g1559(arguments, ',', false);
			for (int i = 0; i < argumentList.Count; i++)
			{
				string argument = argumentList[i].Trim();
				// The outer keyword passed as an argument becomes the stored outerInstance inside
				// the generated class.
				if (argument == Keywords._g1140)
				{
					baseArguments.Add("outerInstance");
					continue;
				}
				// Arguments this helper accepts go straight to the base call and are not
				// forwarded.
				if (_g1688._g1719(argument))
				{
					baseArguments.Add(argument);
					continue;
				}
				string argumentName = _g1688._g1764(argument);
				// Trailing indexers and calls are stripped to find a name. For example, "items[0]"
				// gives "items" and "a.b()" gives "a.b", which after the last dot gives the
				// parameter name "b".
				if (argumentName.EndsWith(']'))
				{
					int indexerStart = PatternMatchingHelperMethods.FindStartOfGroupChain(argumentName, argumentName.Length - 1);
					argumentName = argumentName.Substring(0, indexerStart).TrimEnd();
				}
				if (argumentName.EndsWith(')'))
				{
					int callStart = PatternMatchingHelperMethods.FindOpeningBracket(argumentName, argumentName.Length - 1);
					argumentName = argumentName.Substring(0, callStart).TrimEnd();
				}
				if (IdentifierHelper.Copyright_LorriVik_g926(argumentName))
				{
					forwardedArguments.Add(argument);
					int lastDot = StringHelper._g1567(argumentName, '.', argumentName.Length - 1);
					if (lastDot > -1)
					{
						argumentName = argumentName.Substring(lastDot + 1);
					}
					baseArguments.Add(argumentName);
					if (JavaToCSharpLogic.DataTypeHelperClass._g1630(argument, out var output, out var output2, out var output3, isTranslateDataType: false, isApplicationType: false))
					{
						constructorParameters.Add(output + output2 + output3 + " " + argumentName);
					}
					else
					{
						// When no type can be read from the argument, the parameter is declared
						// with the placeholder type "UnknownType".
						constructorParameters.Add("UnknownType " + argumentName);
					}
				}
				else
				{
					baseArguments.Add(argument);
				}
			}
		}
		// Closing text after the block, such as ");" that ends an enclosing call, is collected
		// here and appended to the rewritten call.
		ExtractTrailingCode(line, lines, closingBraceIndex, out var trailingCode, out var isUnmatched);
		if (isUnmatched)
		{
			return false;
		}
		// An interface base is declared with "implements" and any other base with "extends". The
		// header is written in Java syntax.
		bool isInterface = TypeNameComparer.Copyright_LorriVik_g971(baseTypeName);
		if (!isInterface)
		{
			EnumTypeInfo baseType = Source.Convert.DeclarationRegistry._g2332._g1613(baseTypeName);
			if (baseType != null && baseType.Copyright_LorriVik_g1396 == _g160.InterfaceType)
			{
				isInterface = true;
			}
		}
		List<string> classLines = new List<string>();
		string className = GetUniqueClassName(baseTypeName);
		if (isInterface)
		{
			classLines.Add("private static class " + className + " implements " + baseTypeName + genericArguments);
		}
		else
		{
			classLines.Add("private static class " + className + " extends " + baseTypeName + genericArguments);
		}
		classLines.Add("{");
		List<string> bodyLines = new List<string>();
		LorriVik.JavaToCSharpLogic.BlockHelper._g504(lines, openingBraceIndex, bodyLines);
		int firstCodeLine = -1;
		List<string> fieldInitializers = null;
		bool hasCapturedVariables = false;
		List<NestedTypeInfo> capturedVariables = new List<NestedTypeInfo>();
		List<string> initializerLines = null;
		if (bodyLines.Count > 0)
		{
			firstCodeLine = _g1688._g1743(bodyLines, 0);
			if (firstCodeLine > -1)
			{
				if (hasOuterInstance)
				{
					hasCapturedVariables = Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1096(bodyLines, firstCodeLine, capturedVariables);
				}
				if (!isStaticContext && !startsWithConstructorCall)
				{
					bool initializerFound = false;
					int depth = 1;
					for (int j = firstCodeLine; j < bodyLines.Count; j++)
					{
						string codeLine = bodyLines[j].Trim();
						if (codeLine.Length == 0 || StringExtensions._g1498(codeLine, CommentConstants._g142))
						{
							continue;
						}
						CommentConstants._g149(ref codeLine, out var _);
						// The initializer block's inner lines are kept without its first and last
						// lines, which are its braces, and are replayed inside the generated
						// constructor.
						if (!initializerFound && SourceTools.IsStaticInitializerBlock(bodyLines, j, false))
						{
							initializerLines = new List<string>();
							JavaConstructConversion.RemoveBlock(bodyLines, j, initializerLines);
							initializerLines.RemoveAt(0);
							initializerLines.RemoveAt(initializerLines.Count - 1);
							for (int k = 0; k < bodyLines.Count; k++)
							{
								if (bodyLines[k] == "ignore")
								{
									bodyLines.RemoveAt(k);
									k--;
								}
							}
							initializerFound = true;
							continue;
						}
						if (codeLine == "{")
						{
							depth++;
							continue;
						}
						if (codeLine.StartsWith('}'))
						{
							depth--;
							continue;
						}
						// Rewritten lines are written back with their original indentation, unlike
						// the read-only pass in RegisterAnonymousInnerClass.
						string originalCodeLine = codeLine;
						Source.Convert.DeclarationRegistry._g2332._g1092(ref codeLine, isInMethod: true);
						Source.Convert.DeclarationRegistry._g2332.Copyright_LorriVik_g1091(ref codeLine, loop: true);
						if (codeLine != originalCodeLine)
						{
							bodyLines[j] = StringHelper.GetLeadingWhitespace(bodyLines[j]) + codeLine;
						}
						if (depth != 1)
						{
							continue;
						}
						JavaConstructConversion.Copyright_LorriVik_g981(ref codeLine, isRemoveParameters: false, isRemoveGenericParameters: false, out var _, out var _, out var _, out var _);
						bool isMethodBodyDefinition = LorriVik.JavaToCSharpLogic.BlockHelper._g495(codeLine, bodyLines, j);
						// A field with an initializer keeps only its declaration, and the
						// assignment moves into the constructor. Example: "int count = 5;" becomes
						// "int count;" plus the constructor line "count = 5;".
						if (SourceTools.GetHeaderKind(codeLine, isMethodBodyDefinition, "") == SourceTools.HeaderKind.FieldDeclaration)
						{
							string fieldName = SourceTools._g997(codeLine);
							if (fieldName.Length > 0)
							{
								int equalsIndex = codeLine.IndexOf('=');
								if (equalsIndex > -1)
								{
									if (fieldInitializers == null)
									{
										fieldInitializers = new List<string>();
									}
									fieldInitializers.Add(fieldName + " " + codeLine.Substring(equalsIndex));
									codeLine = codeLine.Substring(0, equalsIndex).TrimEnd() + ";";
									bodyLines[j] = StringHelper.GetLeadingWhitespace(bodyLines[j]) + codeLine;
								}
							}
						}
					}
				}
			}
		}
		// Everything from "new" on is replaced by a call to the generated class. The outer keyword
		// comes first, then forwarded arguments, then captured variables not already forwarded.
		line = line.Substring(0, newKeywordIndex) + Keywords._g1138 + " " + className + "(";
		string callArguments = "";
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			callArguments = Keywords._g1140;
		}
		foreach (string forwardedArgument in forwardedArguments)
		{
			if (callArguments.Length > 0)
			{
				callArguments += ", ";
			}
			callArguments += forwardedArgument;
		}
		if (hasCapturedVariables)
		{
			foreach (NestedTypeInfo capturedVariable in capturedVariables)
			{
				if (!forwardedArguments.Contains(capturedVariable.TypeName))
				{
					if (callArguments.Length > 0)
					{
						callArguments += ", ";
					}
					callArguments += capturedVariable.TypeName;
				}
			}
		}
		// Trailing code closes any bracket the original line left open, for example ");" after the
		// block.
		line = line + callArguments + ")" + trailingCode;
		string constructorParameterList = "";
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			string outerClassName = Copyright_LorriVik_g2331._g2332._g1424();
			if (outerClassName.Length == 0)
			{
				outerClassName = "MissingClass";
			}
			string outerGenericParameters = Copyright_LorriVik_g2331._g2332._g1452;
			// One output setting leaves "final" off the outerInstance field.
			if (ProductInfo._g57)
			{
				classLines.Add(_g1932._g1947 + "private " + outerClassName + outerGenericParameters + " outerInstance;");
			}
			else
			{
				classLines.Add(_g1932._g1947 + "private final " + outerClassName + outerGenericParameters + " outerInstance;");
			}
			classLines.Add("");
			constructorParameterList = outerClassName + outerGenericParameters + " outerInstance";
		}
		foreach (string constructorParameter in constructorParameters)
		{
			if (constructorParameterList.Length > 0)
			{
				constructorParameterList += ", ";
			}
			constructorParameterList += constructorParameter;
		}
		// Captured variables become private fields. They are added as constructor parameters
		// unless the same declaration text is already present.
		if (hasCapturedVariables)
		{
			foreach (NestedTypeInfo capturedVariable in capturedVariables)
			{
				string declaration = capturedVariable._g959.Copyright_LorriVik_g401 + capturedVariable._g959._g2250 + capturedVariable._g959._g423 + " " + capturedVariable.TypeName;
				classLines.Add(_g1932._g1947 + "private " + declaration + ";");
				if (!constructorParameters.Contains(declaration))
				{
					if (constructorParameterList.Length > 0)
					{
						constructorParameterList += ", ";
					}
					constructorParameterList += declaration;
				}
			}
			classLines.Add("");
		}
		// A constructor is written only when something must be passed or initialized. Its order is
		// base call, then outerInstance, captured fields, field initializers and the initializer
		// block, so initializers can use the stored values.
		if (arguments.Length > 0 || passesOuterInstance || (hasOuterInstance && !isStaticContext && !startsWithConstructorCall) || capturedVariables.Count > 0 || fieldInitializers != null || initializerLines != null)
		{
			classLines.Add(_g1932._g1947 + "public " + className + "(" + constructorParameterList + ")");
			classLines.Add(_g1932._g1947 + "{");
			if (arguments.Length > 0 || passesOuterInstance)
			{
				string baseCallArguments;
				if (passesOuterInstance)
				{
					baseCallArguments = StringHelper.Repeat(outerInstanceDepth, "outerInstance.") + "outerInstance";
				}
				else
				{
					baseCallArguments = "";
				}
				foreach (string baseArgument in baseArguments)
				{
					if (baseCallArguments.Length > 0)
					{
						baseCallArguments += ", ";
					}
					baseCallArguments += baseArgument;
				}
				// The base call is written as "super" or "base" depending on the output settings.
				// When neither setting applies, no base call line is written.
				if (ProductInfo._g58)
				{
					classLines.Add(_g1932._g1947 + _g1932._g1947 + "super(" + baseCallArguments + ");");
				}
				else if (ProductInfo.Copyright_LorriVik_g56 || ProductInfo._g57)
				{
					classLines.Add(_g1932._g1947 + _g1932._g1947 + "base(" + baseCallArguments + ");");
				}
			}
			if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
			{
				classLines.Add(_g1932._g1947 + _g1932._g1947 + "this.outerInstance = outerInstance;");
			}
			foreach (NestedTypeInfo capturedVariable in capturedVariables)
			{
				classLines.Add(_g1932._g1947 + _g1932._g1947 + "this." + capturedVariable.TypeName + " = " + capturedVariable.TypeName + ";");
			}
			if (fieldInitializers != null)
			{
				foreach (string fieldInitializer in fieldInitializers)
				{
					classLines.Add(_g1932._g1947 + _g1932._g1947 + fieldInitializer);
				}
			}
			if (initializerLines != null)
			{
				classLines.Add("");
				foreach (string initializerLine in initializerLines)
				{
					classLines.Add(_g1932._g1947 + _g1932._g1947 + initializerLine.TrimStart());
				}
			}
			classLines.Add(_g1932._g1947 + "}");
			classLines.Add("");
		}
		if (bodyLines.Count > 0)
		{
			if (firstCodeLine > -1)
			{
				// Removes indentation beyond one indent unit, measured on the first code line. For
				// example, 12 leading spaces against a 4-space unit removes 8 from every line. For
				// interface bases, lines beginning with "@@Override " lose that marker only in
				// this branch.
				int indentationExcess = StringHelper.GetLeadingWhitespace(bodyLines[firstCodeLine]).Length - _g1932._g1947.Length;
				if (indentationExcess > 0)
				{
					for (int l = firstCodeLine; l < bodyLines.Count; l++)
					{
						string bodyLine = bodyLines[l];
						if (isInterface && StringHelper._g1539(bodyLine, 0, "@@Override ", true, true))
						{
							bodyLine = StringHelper._g1558(bodyLine, "@@Override ", "", false, true);
						}
						bodyLine = StringHelper.RemoveLeadingWhitespace(bodyLine, indentationExcess);
						bodyLines[l] = bodyLine;
					}
				}
			}
			classLines.AddRange(bodyLines);
		}
		classLines.Add("}");
		// The class text is not placed in lines here. InsertPendingClasses inserts it later.
		PendingClasses.Add(classLines);
		return true;
	}

	/// <summary>
	/// Example: the first class for a base type gets the derived name plus "AnonymousInnerClass",
	/// the second the same with "2".
	/// </summary>
	private static string GetUniqueClassName(string baseTypeName)
	{
		string suffix;
		if (ClassNameCounters.ContainsKey(baseTypeName))
		{
			ClassNameCounters[baseTypeName]++;
			suffix = ClassNameCounters[baseTypeName].ToString();
		}
		else
		{
			ClassNameCounters.Add(baseTypeName, 1);
			suffix = "";
		}
		return _g1688._g1739(baseTypeName) + AnonymousInnerClassName + suffix;
	}

	/// <summary>
	/// When the creation line leaves brackets open, the next code line after the block is scanned
	/// for their closers. The text up to the closer, plus an optional ';', becomes trailingCode,
	/// and what remains stays on that line or the line is marked "ignore". Example: for "foo(new
	/// Bar()" and a next line ");", trailingCode is ");". If the result does not end in ';',
	/// following lines are appended and marked "ignore" until one ends it.
	/// </summary>
	private static void ExtractTrailingCode(string line, List<string> lines, int closingBraceIndex, out string trailingCode, out bool isUnmatched)
	{
		trailingCode = "";
		isUnmatched = false;
		Stack<BracketType> openBrackets = PatternMatchingHelperMethods.GetOpenScopes(line, line.Length);
		if (openBrackets.Count > 0)
		{
			int nextLineIndex = _g1688._g1743(lines, closingBraceIndex + 1);
			if (nextLineIndex <= -1)
			{
				return;
			}
			string nextLine = lines[nextLineIndex].TrimEnd();
			int endPosition = FindClosingPosition(nextLine, openBrackets);
			if (endPosition == -1)
			{
				isUnmatched = true;
				return;
			}
			if (endPosition + 1 < nextLine.Length && nextLine[endPosition + 1] == ';')
			{
				endPosition++;
			}
			trailingCode = nextLine.Substring(0, endPosition + 1).TrimStart();
			nextLine = StringHelper.GetLeadingWhitespace(nextLine) + nextLine.Substring(endPosition + 1);
			if (string.IsNullOrWhiteSpace(nextLine))
			{
				lines[nextLineIndex] = "ignore";
			}
			else
			{
				lines[nextLineIndex] = nextLine;
			}
			if (!(trailingCode.Length > 0) || trailingCode.EndsWith(';'))
			{
				return;
			}
			for (int i = nextLineIndex; i < lines.Count; i++)
			{
				if (!(lines[i] == "ignore"))
				{
					trailingCode += lines[i].Trim();
					lines[i] = "ignore";
					if (trailingCode.EndsWith(';'))
					{
						break;
					}
				}
			}
		}
		else
		{
			// With no open brackets, trailingCode is the rest of the closing brace line: "};"
			// gives ";". A following "};", ");" or a line starting with '.' (a chained call) is
			// appended and that line marked "ignore".
			trailingCode = lines[closingBraceIndex].TrimStart().TrimStart('}', ' ').TrimEnd();
			int nextLineIndex = _g1688._g1743(lines, closingBraceIndex + 1);
			if (nextLineIndex > -1)
			{
				string nextLine = lines[nextLineIndex].Trim();
				if (nextLine == "};" || nextLine == ");" || nextLine.StartsWith('.'))
				{
					trailingCode = trailingCode + nextLine;
					lines[nextLineIndex] = "ignore";
				}
			}
		}
	}

	/// <summary>
	/// The caller must pass a non-empty stack, because Peek is called before any check, and the
	/// stack is popped in place. Returns the index of the character that closes the last open
	/// scope. At a comma it returns the position just before it, and it returns -1 for an
	/// unterminated literal or group, when AppCore._g43 is set, or when no delimiter remains.
	/// </summary>
	private static int FindClosingPosition(string text, Stack<BracketType> openBrackets)
	{
		int position = -1;
		while (position < text.Length - 1 && (position = text.IndexOfAny(DelimiterCharacters, position + 1)) > -1)
		{
			if (AppCore._g43)
			{
				return -1;
			}
			char current = text[position];
			if ((current == ')' && openBrackets.Peek() == BracketType.Round) || (current == ']' && openBrackets.Peek() == BracketType.Square) || (current == '}' && openBrackets.Peek() == BracketType.Curly))
			{
				openBrackets.Pop();
				if (openBrackets.Count == 0)
				{
					return position;
				}
			}
			else if (current == '"')
			{
				position = StringHelper.FindStringEnd(text, position);
				if (position == -1)
				{
					return -1;
				}
			}
			else if (current == '\'')
			{
				position = StringHelper.FindCharLiteralEnd(text, position);
				if (position == -1)
				{
					return -1;
				}
			}
			else if (current == ',')
			{
				return position - 1;
			}
			else if (current == '(' || current == '{')
			{
				// Nested groups opened inside the scanned text are skipped whole, so their closers
				// never pop the open scopes from the creation line.
				position = PatternMatchingHelperMethods.FindClosingBracket(text, position);
				if (position == -1)
				{
					return -1;
				}
			}
			else if (current == '[')
			{
				position = PatternMatchingHelperMethods._g128(text, position);
				if (position == -1)
				{
					return -1;
				}
			}
		}
		return position;
	}
}

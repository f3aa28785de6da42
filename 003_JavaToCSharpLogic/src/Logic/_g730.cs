using System;
using System.Collections.Generic;

internal static class AnonymousInnerClassConverter
{
	public const string AnonymousInnerClassName = "AnonymousInnerClass";

	private static readonly List<List<string>> PendingClasses = new List<List<string>>();

	private static readonly Dictionary<string, int> ClassNameCounters = new Dictionary<string, int>();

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

	public static void Reset()
	{
		PendingClasses.Clear();
		ClassNameCounters.Clear();
	}

	public static void ResetClassNameCounters()
	{
		ClassNameCounters.Clear();
	}

	public static bool IsAnonymousInnerClassCreation(string line, List<string> lines, int lineIndex, out string baseTypeName, out string genericArguments, out int newKeywordIndex, out int openingBraceIndex, out int closingBraceIndex)
	{
		baseTypeName = "";
		genericArguments = "";
		newKeywordIndex = -1;
		openingBraceIndex = -1;
		closingBraceIndex = -1;
		if (!line.EndsWith(')') || (_g53.Copyright_LorriVik_g56 && _g1523._g1539(line, 0, "using ", true, true)))
		{
			return false;
		}
		int braceLineIndex = _g1688._g1743(lines, lineIndex + 1);
		if (braceLineIndex <= -1 || !_g1523._g1539(lines[braceLineIndex], 0, '{', true))
		{
			return false;
		}
		openingBraceIndex = braceLineIndex;
		int argumentsStart = _g107._g113(line, line.Length - 1);
		if (argumentsStart <= -1)
		{
			return false;
		}
		string beforeArguments = line.Substring(0, argumentsStart).TrimEnd();
		string typeExpression;
		if (beforeArguments.EndsWith('>'))
		{
			int genericStart = _g107._g113(beforeArguments, beforeArguments.Length - 1);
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
		string typeName = Copyright_LorriVik_g921._g928(typeExpression, -1);
		if (typeName.Length == 0 || !Copyright_LorriVik_g1491._g1500(typeExpression.TrimEnd(), "new " + typeName))
		{
			return false;
		}
		newKeywordIndex = _g1523._g1568(line, "new ", argumentsStart, true);
		baseTypeName = typeName;
		closingBraceIndex = _g490.Copyright_LorriVik_g496(lines, braceLineIndex);
		return true;
	}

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
					lines.Insert(insertionIndex, _g1523._g1537 + classLines[i]);
				}
			}
			PendingClasses.Clear();
			return true;
		}
		return false;
	}

	public static bool RegisterAnonymousInnerClass(string line, bool hasOuterInstance, bool isStaticContext, IReadOnlyDictionary<string, string> typeMappings, IReadOnlyDictionary<string, string> memberMappings, string baseTypeName, List<string> lines, int openingBraceIndex, int closingBraceIndex)
	{
		bool startsWithConstructorCall = _g1523._g1539(line, 0, Copyright_LorriVik_g1101.Copyright_LorriVik_g1141 + "(", true, true);
		ExtractTrailingCode(line, lines, closingBraceIndex, out _, out var isUnmatched);
		if (isUnmatched)
		{
			return false;
		}
		if (!_g954.Copyright_LorriVik_g971(baseTypeName))
		{
			_g2420 baseType = Copyright_LorriVik_g2361._g2332._g1613(baseTypeName);
			if (baseType != null && baseType.Copyright_LorriVik_g1396 != _g160.InterfaceType)
			{
				Copyright_LorriVik_g2361._g2332._g1099(baseType._g1459, baseType._g1458, baseType._g704, baseType._g429, Copyright_LorriVik_g2331._g2332._g1427, Copyright_LorriVik_g2331._g2332._g1430);
				_g990._g1037(baseType);
			}
		}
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
		Copyright_LorriVik_g2361._g2332._g1612(className, new _g2420(className, qualifiedClassName, _g160.ClassType, null, false, false, false, null));
		List<string> bodyLines = new List<string>();
		_g490._g504(lines, openingBraceIndex, bodyLines);
		bool hasCapturedVariables = false;
		List<_g2433> capturedVariables = new List<_g2433>();
		if (bodyLines.Count > 0)
		{
			int firstCodeLine = _g1688._g1743(bodyLines, 0);
			if (firstCodeLine > -1)
			{
				if (hasOuterInstance)
				{
					hasCapturedVariables = Copyright_LorriVik_g2361._g2332.Copyright_LorriVik_g1096(bodyLines, firstCodeLine, capturedVariables);
				}
				if (!isStaticContext && !startsWithConstructorCall)
				{
					bool initializerFound = false;
					int depth = 1;
					for (int i = firstCodeLine; i < bodyLines.Count; i++)
					{
						string codeLine = bodyLines[i].Trim();
						if (codeLine.Length == 0 || Copyright_LorriVik_g1491._g1498(codeLine, _g140._g142))
						{
							continue;
						}
						_g140._g149(ref codeLine, out var _);
						if (!initializerFound && _g990._g1015(bodyLines, i, false))
						{
							List<string> initializerLines = new List<string>();
							_g973._g982(bodyLines, i, initializerLines);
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
						Copyright_LorriVik_g2361._g2332._g1092(ref codeLine, isInMethod: true);
						Copyright_LorriVik_g2361._g2332.Copyright_LorriVik_g1091(ref codeLine, loop: true);
						if (depth != 1)
						{
							continue;
						}
						_g973.Copyright_LorriVik_g981(ref codeLine, isRemoveParameters: false, isRemoveGenericParameters: false, out var _, out bool headerFlag, out var _, out var _);
						bool isMethodBodyDefinition = _g490._g495(codeLine, bodyLines, i);
						_g987 lineType = _g990._g1005(codeLine, isMethodBodyDefinition, "");
						Copyright_LorriVik_g2331._g2332._g1455(className, null, null, _g160.ClassType);
						if (lineType == _g987.StandardMethodHeader || lineType == _g987.ConstructorMethodHeader)
						{
							string returnType = _g990._g1027(codeLine);
							if (returnType.Length > 0)
							{
								_g990.Copyright_LorriVik_g1041(codeLine, out var defaultParameterValues, out var _);
								bool startsWithKeyword = _g1523._g1539(codeLine, 0, _g542._g577, true, true);
								bool hasDefaultParameters = defaultParameterValues != null;
								Copyright_LorriVik_g2361._g2332.GatherFieldInfo(codeLine, returnType, className, startsWithKeyword, startsWithKeyword, isAbstract: false, isInnerType: false, isEnumConstant: false, headerFlag, allowRename: false, hasDefaultParameters);
							}
						}
						else if (lineType == _g987.FieldDeclaration && _g990._g997(codeLine).Length > 0)
						{
							_g2443.Copyright_LorriVik_g2446(ref codeLine, className, _g0.Members, null, isUsingRecordName: false, isFieldDeclaration: false, lines, "", out var _, typeMappings, memberMappings);
						}
						Copyright_LorriVik_g2331._g2332._g1419();
					}
				}
			}
		}
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			string outerClassName = Copyright_LorriVik_g2331._g2332._g1424();
			if (outerClassName.Length == 0)
			{
				outerClassName = "MissingClass";
			}
			Copyright_LorriVik_g2331._g2332._g1455(className, null, null, _g160.ClassType);
			Copyright_LorriVik_g2361._g2332.AddMethodOrConstructorInfo("outerInstance", isConstructor: true, isAbstract: true, className, outerClassName, isStatic: false, isTypeDeclaration: false, Copyright_LorriVik_g2331._g2332._g1452, "", outerClassName, isInnerType: false, unusedFlag: false, "");
			Copyright_LorriVik_g2331._g2332._g1419();
		}
		if (hasCapturedVariables)
		{
			Copyright_LorriVik_g2331._g2332._g1455(className, null, null, _g160.ClassType);
			foreach (_g2433 capturedVariable in capturedVariables)
			{
				Copyright_LorriVik_g2361._g2332.AddMethodOrConstructorInfo(capturedVariable.TypeName, isConstructor: true, isAbstract: true, className, capturedVariable._g959.Copyright_LorriVik_g401, isStatic: false, isTypeDeclaration: false, capturedVariable._g959._g2250, capturedVariable._g959._g423, capturedVariable._g959._g2253, isInnerType: false, unusedFlag: false, "");
			}
			Copyright_LorriVik_g2331._g2332._g1419();
		}
		return true;
	}

	public static bool ConvertAnonymousInnerClass(ref string line, bool hasOuterInstance, bool isStaticContext, string baseTypeName, string genericArguments, List<string> lines, int openingBraceIndex, int newKeywordIndex, int closingBraceIndex)
	{
		bool startsWithConstructorCall = _g1523._g1539(line, 0, Copyright_LorriVik_g1101.Copyright_LorriVik_g1141 + "(", true, true);
		bool passesOuterInstance = false;
		int outerInstanceDepth = 0;
		int argumentsStart = line.IndexOf('(', newKeywordIndex);
		string arguments;
		if (argumentsStart > -1)
		{
			arguments = _g107._g109(line, argumentsStart);
		}
		else
		{
			arguments = "";
		}
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			string convertedLine = line;
			Copyright_LorriVik_g2361._g2332._g1092(ref convertedLine, isInMethod: false);
			Copyright_LorriVik_g2361._g2332.Copyright_LorriVik_g1091(ref convertedLine, loop: false);
			if (line != convertedLine)
			{
				int convertedNewIndex = _g1523._g1565(convertedLine, Copyright_LorriVik_g1101._g1138, 0, true);
				int convertedArgumentsStart = convertedLine.IndexOf('(', convertedNewIndex);
				string convertedArguments = _g107._g109(convertedLine, convertedArgumentsStart);
				if (_g1523._g1565(arguments, Copyright_LorriVik_g1101._g1140, 0, true) == -1 && _g1523._g1565(convertedArguments, Copyright_LorriVik_g1101._g1140, 0, true) > -1)
				{
					passesOuterInstance = true;
				}
				if (_g1523._g1565(arguments, "outerInstance", 0, true) == -1)
				{
					int outerInstanceIndex = _g1523._g1565(convertedArguments, "outerInstance", 0, true);
					if (outerInstanceIndex > -1)
					{
						outerInstanceDepth = 1;
						passesOuterInstance = true;
						while (Copyright_LorriVik_g1491._g1498(convertedArguments.Substring(outerInstanceIndex + "outerInstance".Length), ".outerInstance"))
						{
							outerInstanceDepth++;
							outerInstanceIndex += "outerInstance".Length + 1;
						}
					}
				}
			}
		}
		List<string> forwardedArguments = new List<string>();
		List<string> constructorParameters = new List<string>();
		List<string> baseArguments = new List<string>();
		if (argumentsStart > -1 && arguments.Length > 0)
		{
			List<string> argumentList = _g1523._g1559(arguments, ',', false);
			for (int i = 0; i < argumentList.Count; i++)
			{
				string argument = argumentList[i].Trim();
				if (argument == Copyright_LorriVik_g1101._g1140)
				{
					baseArguments.Add("outerInstance");
					continue;
				}
				if (_g1688._g1719(argument))
				{
					baseArguments.Add(argument);
					continue;
				}
				string argumentName = _g1688._g1764(argument);
				if (argumentName.EndsWith(']'))
				{
					int indexerStart = _g107._g118(argumentName, argumentName.Length - 1);
					argumentName = argumentName.Substring(0, indexerStart).TrimEnd();
				}
				if (argumentName.EndsWith(')'))
				{
					int callStart = _g107._g113(argumentName, argumentName.Length - 1);
					argumentName = argumentName.Substring(0, callStart).TrimEnd();
				}
				if (Copyright_LorriVik_g921.Copyright_LorriVik_g926(argumentName))
				{
					forwardedArguments.Add(argument);
					int lastDot = _g1523._g1567(argumentName, '.', argumentName.Length - 1);
					if (lastDot > -1)
					{
						argumentName = argumentName.Substring(lastDot + 1);
					}
					baseArguments.Add(argumentName);
					if (_g1808._g1630(argument, out var output, out var output2, out var output3, isTranslateDataType: false, isApplicationType: false))
					{
						constructorParameters.Add(output + output2 + output3 + " " + argumentName);
					}
					else
					{
						constructorParameters.Add("UnknownType " + argumentName);
					}
				}
				else
				{
					baseArguments.Add(argument);
				}
			}
		}
		ExtractTrailingCode(line, lines, closingBraceIndex, out var trailingCode, out var isUnmatched);
		if (isUnmatched)
		{
			return false;
		}
		bool isInterface = _g954.Copyright_LorriVik_g971(baseTypeName);
		if (!isInterface)
		{
			_g2420 baseType = Copyright_LorriVik_g2361._g2332._g1613(baseTypeName);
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
		_g490._g504(lines, openingBraceIndex, bodyLines);
		int firstCodeLine = -1;
		List<string> fieldInitializers = null;
		bool hasCapturedVariables = false;
		List<_g2433> capturedVariables = new List<_g2433>();
		List<string> initializerLines = null;
		if (bodyLines.Count > 0)
		{
			firstCodeLine = _g1688._g1743(bodyLines, 0);
			if (firstCodeLine > -1)
			{
				if (hasOuterInstance)
				{
					hasCapturedVariables = Copyright_LorriVik_g2361._g2332.Copyright_LorriVik_g1096(bodyLines, firstCodeLine, capturedVariables);
				}
				if (!isStaticContext && !startsWithConstructorCall)
				{
					bool initializerFound = false;
					int depth = 1;
					for (int j = firstCodeLine; j < bodyLines.Count; j++)
					{
						string codeLine = bodyLines[j].Trim();
						if (codeLine.Length == 0 || Copyright_LorriVik_g1491._g1498(codeLine, _g140._g142))
						{
							continue;
						}
						_g140._g149(ref codeLine, out var _);
						if (!initializerFound && _g990._g1015(bodyLines, j, false))
						{
							initializerLines = new List<string>();
							_g973._g982(bodyLines, j, initializerLines);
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
						string originalCodeLine = codeLine;
						Copyright_LorriVik_g2361._g2332._g1092(ref codeLine, isInMethod: true);
						Copyright_LorriVik_g2361._g2332.Copyright_LorriVik_g1091(ref codeLine, loop: true);
						if (codeLine != originalCodeLine)
						{
							bodyLines[j] = _g1523._g1534(bodyLines[j]) + codeLine;
						}
						if (depth != 1)
						{
							continue;
						}
						_g973.Copyright_LorriVik_g981(ref codeLine, isRemoveParameters: false, isRemoveGenericParameters: false, out var _, out var _, out var _, out var _);
						bool isMethodBodyDefinition = _g490._g495(codeLine, bodyLines, j);
						if (_g990._g1005(codeLine, isMethodBodyDefinition, "") == _g987.FieldDeclaration)
						{
							string fieldName = _g990._g997(codeLine);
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
									string declarationLine = _g1523._g1534(bodyLines[j]) + codeLine;
									bodyLines[j] = declarationLine;
								}
							}
						}
					}
				}
			}
		}
		line = line.Substring(0, newKeywordIndex) + Copyright_LorriVik_g1101._g1138 + " " + className + "(";
		string callArguments = "";
		if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
		{
			callArguments = Copyright_LorriVik_g1101._g1140;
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
			foreach (_g2433 capturedVariable in capturedVariables)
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
			if (_g53._g57)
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
		if (hasCapturedVariables)
		{
			foreach (_g2433 capturedVariable in capturedVariables)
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
		if (arguments.Length > 0 || passesOuterInstance || (hasOuterInstance && !isStaticContext && !startsWithConstructorCall) || capturedVariables.Count > 0 || fieldInitializers != null || initializerLines != null)
		{
			classLines.Add(_g1932._g1947 + "public " + className + "(" + constructorParameterList + ")");
			classLines.Add(_g1932._g1947 + "{");
			if (arguments.Length > 0 || passesOuterInstance)
			{
				string baseCallArguments;
				if (passesOuterInstance)
				{
					baseCallArguments = _g1523._g1584(outerInstanceDepth, "outerInstance.") + "outerInstance";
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
				if (_g53._g58)
				{
					classLines.Add(_g1932._g1947 + _g1932._g1947 + "super(" + baseCallArguments + ");");
				}
				else if (_g53.Copyright_LorriVik_g56 || _g53._g57)
				{
					classLines.Add(_g1932._g1947 + _g1932._g1947 + "base(" + baseCallArguments + ");");
				}
			}
			if (hasOuterInstance && !isStaticContext && !startsWithConstructorCall)
			{
				classLines.Add(_g1932._g1947 + _g1932._g1947 + "this.outerInstance = outerInstance;");
			}
			foreach (_g2433 capturedVariable in capturedVariables)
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
				int indentationExcess = _g1523._g1534(bodyLines[firstCodeLine]).Length - _g1932._g1947.Length;
				if (indentationExcess > 0)
				{
					for (int l = firstCodeLine; l < bodyLines.Count; l++)
					{
						string bodyLine = bodyLines[l];
						if (isInterface && _g1523._g1539(bodyLine, 0, "@@Override ", true, true))
						{
							bodyLine = _g1523._g1558(bodyLine, "@@Override ", "", false, true);
						}
						bodyLine = _g1523._g1590(bodyLine, indentationExcess);
						bodyLines[l] = bodyLine;
					}
				}
			}
			classLines.AddRange(bodyLines);
		}
		classLines.Add("}");
		PendingClasses.Add(classLines);
		return true;
	}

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

	private static void ExtractTrailingCode(string line, List<string> lines, int closingBraceIndex, out string trailingCode, out bool isUnmatched)
	{
		trailingCode = "";
		isUnmatched = false;
		Stack<_g105> openBrackets = _g107._g122(line, line.Length);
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
			nextLine = _g1523._g1534(nextLine) + nextLine.Substring(endPosition + 1);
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

	private static int FindClosingPosition(string text, Stack<_g105> openBrackets)
	{
		int position = -1;
		while (position < text.Length - 1 && (position = text.IndexOfAny(DelimiterCharacters, position + 1)) > -1)
		{
			if (AppCore._g43)
			{
				return -1;
			}
			char current = text[position];
			if ((current == ')' && openBrackets.Peek() == _g105.Round) || (current == ']' && openBrackets.Peek() == _g105.Square) || (current == '}' && openBrackets.Peek() == _g105.Curly))
			{
				openBrackets.Pop();
				if (openBrackets.Count == 0)
				{
					return position;
				}
			}
			else if (current == '"')
			{
				position = _g1523._g1554(text, position);
				if (position == -1)
				{
					return -1;
				}
			}
			else if (current == '\'')
			{
				position = _g1523._g1574(text, position);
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
				position = _g107._g112(text, position);
				if (position == -1)
				{
					return -1;
				}
			}
			else if (current == '[')
			{
				position = _g107._g128(text, position);
				if (position == -1)
				{
					return -1;
				}
			}
		}
		return position;
	}
}

/*
 * Converts Java field and variable declarations, held as single strings, into C# declarations.
 * ProcessFieldOrPropertyShared parses a declaration into modifiers, type parts, names and one
 * initializer per name, rewriting array, list and map literals on the way. The Static variant,
 * which parses with isField false and registers each name as a local variable, and the NonStatic
 * variant for fields both first map final to const or readonly. Each then calls the shared parser
 * and rebuilds memberStr from its indentation and the parsed pieces. The field path depends on the
 * process type: the Members pass registers fields in TypeMemberData.Current. Other passes may move
 * initializers into constructors, turn private fields with trivial getters and setters into
 * auto-properties, and apply renames. All of it reads TypeMemberData.Current, TypeData.Current and
 * Options.Current.
 */
using System.Collections.Generic;
using static JavaToCSharpLogic.BracketUtil;
using static JavaToCSharpLogic.CodeParsing;
using static JavaToCSharpLogic.CodeStringUtil;
using static JavaToCSharpLogic.DeclarationParser;
using static JavaToCSharpLogic.JavaKeyword;
using static JavaToCSharpLogic.StringUtil;

namespace JavaToCSharpLogic;

internal static class JavaTypeMember
{
	/// <summary>
	/// Returns false when the thread is cancelled or a declarator yields no identifier; otherwise
	/// true. names, afterEqualsPartsC and, outside var declarations, leftOverPartsC hold one entry
	/// per declarator, in the same order. For "int a[] = {1, 2}, b;" names is [a, b],
	/// leftOverPartsC is ["[]", ""], and afterEqualsPartsC is ["new int[] {1, 2}", ""] only when
	/// '{' directly follows '='.
	/// </summary>
	public static bool ProcessFieldOrPropertyShared(string memberStr, bool isField, out string modifiersStrC, out string typeStr, out string arrayDims, out List<string> names, out bool hasAssignmentOperator, out List<string> afterEqualsPartsC, out string genericArgs, out bool hasTransientKeyword, out List<string> leftOverPartsC, out bool hasLeftOverArrayDims, out string fullTypeStr, out bool isVarDeclaration)
	{
		modifiersStrC = "";
		typeStr = "";
		arrayDims = "";
		names = new List<string>();
		afterEqualsPartsC = new List<string>();
		leftOverPartsC = new List<string>();
		hasLeftOverArrayDims = false;
		hasAssignmentOperator = false;
		genericArgs = "";
		hasTransientKeyword = false;
		fullTypeStr = "";
		isVarDeclaration = false;
		memberStr = memberStr.Trim();
		bool isConst = false;
		// For fields, leading C# modifiers are peeled off one word at a time until a word is not
		// one. A word containing '<' is never taken as a modifier, since it is a generic type.
		// transient is removed and reported through a flag, not kept.
		if (isField)
		{
			int spaceIndex;
			while ((spaceIndex = IndexOfCodeChar(memberStr, ' ', 0)) > -1)
			{
				if (AppCore.ThreadHasCanceled)
					return false;
				string str = memberStr.Substring(0, spaceIndex);
				bool validModifier = false;
				if (str.IndexOf('<') == -1)
				{
					if (str == PUBLIC_KEYWORD || str == PRIVATE_KEYWORD || str == INTERNAL_KEYWORD || str == PROTECTED_KEYWORD || str == STATIC_KEYWORD || str == READONLY_KEYWORD || str == "volatile")
					{
						validModifier = true;
					}
					else if (str == CONST_KEYWORD)
					{
						validModifier = true;
						isConst = true;
					}
				}
				if (validModifier)
				{
					if (modifiersStrC.Length == 0)
					{
						modifiersStrC = str;
					}
					else
					{
						modifiersStrC += " " + str;
					}
					memberStr = memberStr.Substring(str.Length + 1);
				}
				else if (str == "transient")
				{
					hasTransientKeyword = true;
					memberStr = memberStr.Substring(str.Length + 1);
				}
				else
				{
					break;
				}
			}
		}
		else
		{
			int spaceIndex;
			// For non-fields only leading const words count as modifiers; any other first word
			// ends the scan.
			while ((spaceIndex = IndexOfCodeChar(memberStr, ' ', 0)) > -1)
			{
				if (AppCore.ThreadHasCanceled)
					return false;
				string str = memberStr.Substring(0, spaceIndex);
				if (str != "const")
				{
					break;
				}
				isConst = true;
				if (modifiersStrC.Length == 0)
				{
					modifiersStrC = str;
				}
				else
				{
					modifiersStrC += " " + str;
				}
				memberStr = memberStr.Substring(str.Length + 1);
			}
		}
		// The rest is split into the type parts and the name text; the name text may hold several
		// comma-separated declarators, each with its own initializer.
		ParseDeclaration(memberStr, out fullTypeStr, out typeStr, out genericArgs, out arrayDims, out string nameStr);
		if (!isField && fullTypeStr == "var")
		{
			isVarDeclaration = true;
		}
		List<string> nameParts;
		// A var declaration keeps its whole name text as one declarator, so commas in its
		// initializer are not treated as separators.
		if (isVarDeclaration)
		{
			nameParts = new List<string> { nameStr };
		}
		else
		{
			nameParts = Split(nameStr, ',', false);
		}
		for (int namePartsIndex = 0; namePartsIndex < nameParts.Count; namePartsIndex++)
		{
			string nameStrTrimmed = nameParts[namePartsIndex].Trim();
			string name = Identifiers.GetVarName(nameStrTrimmed, 0);
			if (name.Length == 0)
			{
				return false;
			}
			names.Add(name);
			// leftOverOriginal is the text after the identifier; for "a[] = {1, 2}" it is "[] =
			// {1, 2}".
			string leftOverOriginal = nameStrTrimmed.Trim().Substring(name.Length);
			if (isVarDeclaration && !isField)
			{
				if (StartsWithCode(leftOverOriginal, 0, '=', true))
				{
					int equalsIndex = leftOverOriginal.IndexOf('=');
					string initializer = leftOverOriginal.Substring(equalsIndex + 1).TrimStart().TrimEnd(';');
					// A successful inference replaces all type outputs. Otherwise typeStr stays
					// "var". In both cases hasAssignmentOperator becomes true, even when there is
					// no initializer.
					if (TypeInference.TryInferType(initializer, out string inferredType, out string inferredGenericArgs, out string inferredArrayDims, false, true))
					{
						fullTypeStr = inferredType;
						typeStr = GetFirstType(inferredType);
						genericArgs = inferredGenericArgs;
						arrayDims = inferredArrayDims;
					}
					else
					{
						typeStr = "var";
					}
					afterEqualsPartsC.Add(initializer);
				}
				else
				{
					typeStr = "var";
					afterEqualsPartsC.Add("");
				}
				hasAssignmentOperator = true;
			}
			else
			{
				// Java-style dimensions after the name ("int a[]") are moved into leftOverPartsC
				// and also overwrite arrayDims, so the last such declarator decides arrayDims.
				if (StartsWithCode(leftOverOriginal, 0, '[', true))
				{
					leftOverOriginal = leftOverOriginal.TrimStart();
					int arrayDimsEndIndex = GetArrayDimensionsEndIndex(leftOverOriginal, 0);
					if (arrayDimsEndIndex > -1)
					{
						string leftOverC = leftOverOriginal.Substring(0, arrayDimsEndIndex + 1);
						leftOverOriginal = leftOverOriginal.Substring(arrayDimsEndIndex + 1);
						leftOverPartsC.Add(leftOverC);
						hasLeftOverArrayDims = true;
						arrayDims = leftOverC;
					}
					else
					{
						leftOverPartsC.Add("");
					}
				}
				else
				{
					leftOverPartsC.Add("");
				}
				if (StartsWithCode(leftOverOriginal, 0, '=', true))
				{
					// A diamond in the initializer takes the declared generic arguments: with
					// genericArgs "<String>", "= new ArrayList<>()" becomes "= new
					// ArrayList<String>()".
					if (genericArgs.Length > 0)
					{
						leftOverOriginal = ReplaceOutsideStrings(leftOverOriginal, "<>", genericArgs, false, true);
						leftOverOriginal = ReplaceOutsideStrings(leftOverOriginal, "< >", genericArgs, false, true);
					}
					int leftOverOriginalEqualsLoc = leftOverOriginal.IndexOf('=');
					if (arrayDims.Length > 0)
					{
						// Only when '{' directly follows '=' is an array creation inserted: with
						// typeStr "int" and arrayDims "[]", "={1,2}" becomes "=new int[] {1,2}".
						if (CharAt(leftOverOriginal, leftOverOriginalEqualsLoc + 1) == '{')
						{
							int openingBracketIndex = leftOverOriginal.IndexOf('{', leftOverOriginalEqualsLoc + 1);
							leftOverOriginal = leftOverOriginal.Insert(openingBracketIndex, JavaOperator.NEW_OPERATOR + " " + typeStr + genericArgs + arrayDims + " ");
						}
					}
					else
					{
						char assignmentValueChar = CharAt(leftOverOriginal, leftOverOriginalEqualsLoc + 1);
						// A '[' literal right after '=' becomes a list initializer: "=[1, 2]"
						// turns into "=new System.Collections.Generic.List<T>() {1, 2}". The
						// brackets are swapped before the insert, because inserting first would
						// shift the saved indexes.
						if (assignmentValueChar == '[')
						{
							int indexOfOpenSquareBracket = leftOverOriginal.IndexOf('[');
							int indexOfCloseSquareBracket = GetClosingBracketIndex(leftOverOriginal, indexOfOpenSquareBracket);
							if (indexOfCloseSquareBracket > -1)
							{
								leftOverOriginal = ReplaceCharAtIndex(leftOverOriginal, indexOfOpenSquareBracket, '{');
								leftOverOriginal = ReplaceCharAtIndex(leftOverOriginal, indexOfCloseSquareBracket, '}');
								leftOverOriginal = leftOverOriginal.Insert(indexOfOpenSquareBracket, "new System.Collections.Generic.List" + genericArgs + "() ");
							}
						}
						else if (assignmentValueChar == '{')
						{
							int indexOfOpenCurlyBracket = leftOverOriginal.IndexOf('{');
							int indexOfCloseCurlyBracket = GetClosingBracketIndex(leftOverOriginal, indexOfOpenCurlyBracket);
							if (indexOfCloseCurlyBracket > -1)
							{
								// A brace literal is rebuilt as dictionary pairs, splitting each
								// comma part at its last colon: "{a: 1, b: 2}" becomes "new
								// Dictionary<K,V>() {{a, 1}, {b, 2}}". The Dictionary prefix is
								// inserted only when every part has a colon.
								string everythingInBrackets = GetSubstringInBrackets(leftOverOriginal, indexOfOpenCurlyBracket, indexOfCloseCurlyBracket);
								if (everythingInBrackets.Length > 0)
								{
									string dictionaryPairInitializer = "";
									List<string> everythingInBracketsParts = Split(everythingInBrackets, ',', false);
									bool nonKeyValuePair = false;
									foreach (string keyValuePair in everythingInBracketsParts)
									{
										int colonIndex = keyValuePair.LastIndexOf(':');
										if (colonIndex == -1)
										{
											nonKeyValuePair = true;
											break;
										}

										if (dictionaryPairInitializer.Length > 0)
										{
											dictionaryPairInitializer += ", ";
										}
										dictionaryPairInitializer += "{" + keyValuePair.Substring(0, colonIndex).Trim() + ", " + keyValuePair.Substring(colonIndex + 1).Trim() + "}";
									}
									leftOverOriginal = ReplaceSubstringAtIndex(leftOverOriginal, indexOfOpenCurlyBracket + 1, indexOfCloseCurlyBracket - indexOfOpenCurlyBracket - 1, dictionaryPairInitializer);
									if (!nonKeyValuePair)
									{
										leftOverOriginal = leftOverOriginal.Insert(indexOfOpenCurlyBracket, "new Dictionary" + genericArgs + "() ");
									}
								}
							}
						}
					}
					// Each stored initializer has no leading whitespace and no trailing
					// semicolons.
					afterEqualsPartsC.Add(leftOverOriginal.Substring(leftOverOriginalEqualsLoc + 1).TrimStart().TrimEnd(';'));
					hasAssignmentOperator = true;
				}
				else
				{
					afterEqualsPartsC.Add("");
				}
			}
		}
		// C# const cannot have a nullable type, so "System.Nullable" with "<int>" is unwrapped to
		// plain "int".
		if (isConst && typeStr == "System.Nullable" && genericArgs.Length > 0)
		{
			fullTypeStr = GenericsHelper.StripAngleBrackets(genericArgs);
			typeStr = fullTypeStr;
			genericArgs = "";
		}
		return true;
	}

	/// <summary>
	/// With final and a single-part initializer that is a constant expression, final becomes const.
	/// With no initializer, or a non-constant one, final is removed and a warning is added. When
	/// the inferred type is disallowed for const, final is also removed but the warning is
	/// suppressed.
	/// </summary>
	public static void ProcessFieldOrPropertyStatic(ref string memberStr, int lineIndex, List<string> lines, ref int statementIndex)
	{
		bool hasFinalModifier;
		if (ContainsCodeTerm(memberStr, FINAL_KEYWORD, 0, true) > -1)
		{
			hasFinalModifier = true;
			bool suppressFinalWarning = false;
			int loc = IndexOfCodeChar(memberStr, '=', 0);
			if (loc > -1)
			{
				string afterEquals = memberStr.Substring(loc + 1).Trim().TrimEnd(';', ' ');
				if (Split(afterEquals, ',', false).Count == 1)
				{
					if (!IsConstantExpression(afterEquals))
					{
						hasFinalModifier = false;
					}
					else if (TypeInference.TryInferType(afterEquals, out string inferredType, out string inferredGenericArgs, out string inferredArrayDims, false, false) && inferredGenericArgs.Length == 0 && inferredArrayDims.Length == 0 && TypeMemberData.Current.IsTypeDisallowedForConst(inferredType))
					{
						hasFinalModifier = false;
						suppressFinalWarning = true;
					}
				}
			}
			else
			{
				hasFinalModifier = false;
			}
			if (!hasFinalModifier)
			{
				memberStr = ReplaceDelimitedSubstring(memberStr, FINAL_KEYWORD + " ", "", false, true);
				if (!suppressFinalWarning)
					Warnings.Add(WarningMessages.OriginalVariableMarkedFinal);
			}
		}
		else
		{
			hasFinalModifier = false;
		}
		if (hasFinalModifier)
		{
			memberStr = ReplaceDelimitedSubstring(memberStr, FINAL_KEYWORD, CONST_KEYWORD, false, true);
		}
		if (ProcessFieldOrPropertyShared(memberStr, false, out string modifiersStrC, out string typeStr, out string arrayDims, out List<string> names, out bool hasAssignmentOperator, out List<string> afterEqualsPartsC, out string genericArgs, out bool hasTransientKeyword, out List<string> leftOverPartsC, out bool hasLeftOverArrayDims, out string fullTypeStr, out bool isVarDeclaration))
		{
			// The semicolon is checked before memberStr is reset to just its indentation.
			bool hasSemicolon = memberStr.EndsWith(';');
			// When any declarator carries its own dimensions, the types differ per name, so each
			// name gets its own declaration joined by "; ". "int a[], b;" becomes "int[] a; int
			// b;"; otherwise one type prefix is followed by comma-separated names.
			bool hasMultipleVariablesDeclared = hasLeftOverArrayDims && names.Count > 1;
			memberStr = GetIndentation(memberStr);
			for (int nameIndex = 0; nameIndex < names.Count; nameIndex++)
			{
				string leftOverC;
				if (hasLeftOverArrayDims)
				{
					leftOverC = leftOverPartsC[nameIndex];
				}
				else
				{
					leftOverC = arrayDims;
				}
				// A System.Type with generic arguments and no dimensions is written without the
				// arguments. A missing initializer is then filled with typeof: "<Foo>" gives
				// "System.Type c = typeof(Foo)".
				bool isClassTypeType = typeStr == "System.Type" && genericArgs.Length > 0 && leftOverC.Length == 0;
				if (nameIndex == 0 || hasMultipleVariablesDeclared)
				{
					bool isNullInitializer = afterEqualsPartsC[nameIndex] == "null";
					int assignmentLineIndex = -1;
					string initializer;
					// With no initializer, or only null, later lines from statementIndex + 1 are
					// searched for "name =" so that the assigned value can correct the type. The
					// found line is rewritten with normalized spacing as "name = value".
					if (afterEqualsPartsC[nameIndex].Length > 0 && !isNullInitializer)
					{
						initializer = afterEqualsPartsC[nameIndex];
					}
					else
					{
						List<string> assignmentStarts = new List<string> { names[nameIndex] + "=", names[nameIndex] + " =" };
						if (LineSearch.TryFindLine(lines, assignmentStarts, statementIndex + 1, false, true, out assignmentLineIndex, false))
						{
							int equalsIndex = lines[assignmentLineIndex].IndexOf('=');
							initializer = lines[assignmentLineIndex].Substring(equalsIndex + 1).Trim();
						}
						else if (isNullInitializer)
						{
							initializer = "null";
						}
						else
						{
							initializer = "";
						}
					}
					TypeAdjuster.CorrectTypeFromInitializer(ref typeStr, ref genericArgs, initializer);
					if (assignmentLineIndex > -1)
					{
						int equalsIndex = lines[assignmentLineIndex].IndexOf('=');
						lines[assignmentLineIndex] = lines[assignmentLineIndex].Substring(0, equalsIndex).TrimEnd() + " = " + initializer;
					}
					if (isVarDeclaration)
					{
						memberStr += (nameIndex == 0 ? "" : "; ") + modifiersStrC + (modifiersStrC.Length > 0 ? " " : "") + VAR_KEYWORD;
					}
					else if (isClassTypeType)
					{
						memberStr += (nameIndex == 0 ? "" : "; ") + modifiersStrC + (modifiersStrC.Length > 0 ? " " : "") + typeStr;
					}
					else
					{
						memberStr += (nameIndex == 0 ? "" : "; ") + modifiersStrC + (modifiersStrC.Length > 0 ? " " : "") + typeStr + genericArgs + leftOverC;
					}
				}
				memberStr += " " + names[nameIndex];
				if (hasAssignmentOperator && afterEqualsPartsC[nameIndex].Length > 0)
				{
					memberStr += " = " + afterEqualsPartsC[nameIndex];
				}
				else if (isClassTypeType)
				{
					memberStr += " = typeof(" + GenericsHelper.StripAngleBrackets(genericArgs) + ")";
				}
				if (nameIndex < names.Count - 1 && !hasMultipleVariablesDeclared)
				{
					memberStr += ",";
				}

				// Every declared name is registered as a local variable with its type parts and
				// final flag.
				TypeMemberData.Current.RegisterLocalVariable(names[nameIndex], typeStr, lineIndex, hasFinalModifier, genericArgs, leftOverC, fullTypeStr);
			}
			if (hasSemicolon && !memberStr.EndsWith(';'))
			{
				memberStr += ";";
			}
		}
	}

	/// <summary>
	/// Converts modifiers, maps static final with an initializer to const and a lone final to
	/// readonly, then rebuilds each declarator. Along the way it may add new for hidden inherited
	/// fields, downgrade const to static readonly, move dependent initializers into constructor
	/// code, or replace the field with an auto-property.
	/// </summary>
	public static void ProcessFieldOrPropertyNonStatic(ref string memberStr, string className, JavaTypeMemberProcessType processType, IReadOnlyList<InheritedMember> inheritedMembers, bool applyRenames, bool isImplicitlyStatic, List<string> lines, string namespaceName, out bool hasTransientKeyword, IReadOnlyDictionary<string, string> outerStaticInstanceNames, IReadOnlyDictionary<string, string> innerStaticInstanceNames)
	{
		ModifierConversion.ConvertModifiers(ref memberStr, true, TypeData.Current.Kind == TypeCategory.InterfaceType);
		bool hadPrivateModifier = ContainsCodeTerm(memberStr, PRIVATE_KEYWORD + " ", 0, true) > -1;
		// On nested types, when the option is set, private becomes internal in the Unknown pass
		// and is removed in other passes. This is skipped when the member mentions outerInstance
		// or the class is an anonymous inner class.
		if (hadPrivateModifier && Options.Current.PrivateNestedMembersToInternal && TypeData.Current.OuterTypeName.Length > 0 && ContainsCodeTerm(memberStr, "outerInstance", 0, true) == -1 && ContainsSubstring(className, "AnonymousInnerClass") == -1)
		{
			if (processType != JavaTypeMemberProcessType.Unknown)
			{
				memberStr = ReplaceDelimitedSubstring(memberStr, PRIVATE_KEYWORD + " ", "", false, true);
			}
			else
			{
				memberStr = ReplaceDelimitedSubstring(memberStr, PRIVATE_KEYWORD, INTERNAL_KEYWORD, false, true);
			}
		}
		bool hasStatic = ContainsCodeTerm(memberStr, STATIC_KEYWORD, 0, true) > -1;
		bool hasFinal = ContainsCodeTerm(memberStr, FINAL_KEYWORD, 0, true) > -1;
		// const is chosen only for static final fields that also contain '='.
		bool hasConstAndFinalModifiers = hasStatic && hasFinal && memberStr.IndexOf('=') > -1;
		if (hasStatic && hasFinal)
		{
			// "final static" is reordered to "static final" so that the following replacement,
			// which matches only "static final", also finds it.
			memberStr = ReplaceDelimitedSubstring(memberStr, FINAL_KEYWORD + " " + STATIC_KEYWORD, STATIC_KEYWORD + " " + FINAL_KEYWORD, false, true);
		}
		if (hasConstAndFinalModifiers)
		{
			memberStr = ReplaceDelimitedSubstring(memberStr, STATIC_KEYWORD + " " + FINAL_KEYWORD, CONST_KEYWORD, false, true);
		}
		else if (hasFinal)
		{
			memberStr = ReplaceDelimitedSubstring(memberStr, FINAL_KEYWORD, READONLY_KEYWORD, false, true);
		}
		if (ProcessFieldOrPropertyShared(memberStr, true, out string modifiersStrC, out string typeStr, out string arrayDims, out List<string> names, out bool hasAssignmentOperator, out List<string> afterEqualsPartsC, out string genericArgs, out hasTransientKeyword, out List<string> leftOverPartsC, out bool hasLeftOverArrayDims, out string fullTypeStr, out bool isVarDeclaration))
		{
			bool hasSemicolon = memberStr.EndsWith(';');
			bool hasMultipleVariablesDeclared = hasLeftOverArrayDims && names.Count > 1;
			memberStr = GetIndentation(memberStr);
			for (int nameIndex = 0; nameIndex < names.Count; nameIndex++)
			{
				bool isConst = hasConstAndFinalModifiers;
				string leftOverC;
				if (hasLeftOverArrayDims)
				{
					leftOverC = leftOverPartsC[nameIndex];
				}
				else
				{
					leftOverC = arrayDims;
				}
				bool isClassTypeType = typeStr == "System.Type" && genericArgs.Length > 0 && leftOverC.Length == 0;
				if (nameIndex == 0 || hasMultipleVariablesDeclared)
				{
					TypeAdjuster.CorrectTypeFromInitializer(ref typeStr, ref genericArgs, afterEqualsPartsC[nameIndex]);
					bool hidesInheritedMember = false;
					// Hiding is checked only in the Unknown pass; new is placed before const, or
					// appended to the other modifiers.
					if (inheritedMembers != null && processType == JavaTypeMemberProcessType.Unknown)
					{
						foreach (InheritedMember inheritedMember in inheritedMembers)
						{
							if (!inheritedMember.IsMethod && inheritedMember.Name == names[nameIndex])
							{
								hidesInheritedMember = true;
							}
						}
					}
					if (hidesInheritedMember)
					{
						if (isConst)
						{
							modifiersStrC = ReplaceDelimitedSubstring(modifiersStrC, CONST_KEYWORD, NEW_KEYWORD + " " + CONST_KEYWORD, false, true);
						}
						else
						{
							modifiersStrC += " " + NEW_KEYWORD;
						}
					}
					if (isClassTypeType)
					{
						memberStr += (nameIndex == 0 ? "" : "; ") + modifiersStrC + (modifiersStrC.Length > 0 ? " " : "") + typeStr;
					}
					else
					{
						memberStr += (nameIndex == 0 ? "" : "; ") + modifiersStrC + (modifiersStrC.Length > 0 ? " " : "") + typeStr + genericArgs + leftOverC;
					}
					if (isConst)
					{
						// const falls back to static readonly when the field has array dimensions
						// or a non-constant initializer. It also does so when the inferred plain
						// type is disallowed for const.
						if (leftOverC.Length > 0 || !IsConstantExpression(afterEqualsPartsC[nameIndex]))
						{
							memberStr = ReplaceDelimitedSubstring(memberStr, CONST_KEYWORD, STATIC_KEYWORD + " " + READONLY_KEYWORD, false, true);
							isConst = false;
						}
						else if (TypeInference.TryInferType(afterEqualsPartsC[nameIndex], out string inferredType, out string inferredGenericArgs, out string inferredArrayDims, false, false) && inferredGenericArgs.Length == 0 && inferredArrayDims.Length == 0 && TypeMemberData.Current.IsTypeDisallowedForConst(inferredType))
						{
							memberStr = ReplaceDelimitedSubstring(memberStr, CONST_KEYWORD, STATIC_KEYWORD + " " + READONLY_KEYWORD, false, true);
							isConst = false;
						}
					}
				}
				memberStr += " " + names[nameIndex];
				// Initializers are written only in the FieldInitializers and Unknown passes; the
				// Members pass emits declarations without them.
				if (processType == JavaTypeMemberProcessType.FieldInitializers || processType == JavaTypeMemberProcessType.Unknown)
				{
					if (hasAssignmentOperator && afterEqualsPartsC[nameIndex].Length > 0)
					{
						bool initValueMovedToConstructor = false;
						// A non-static field in a named class has an instance dependency when its
						// initializer uses this or base, including the ".this." and ".base."
						// forms. A called method name, instance or static, of this type or any
						// base type, also counts unless it appears after "new ". So "= compute()"
						// counts, "= new compute()" does not.
						if (!hasStatic && className.Length > 0)
						{
							bool hasInstanceMemberReference = TypeMemberData.Current.ContainsInstanceMemberReference(afterEqualsPartsC[nameIndex]);
							bool hasInstanceDependency = ContainsCodeTerm(afterEqualsPartsC[nameIndex], THIS_KEYWORD, 0, true) > -1 || ContainsCodeTerm(afterEqualsPartsC[nameIndex], BASE_KEYWORD, 0, true) > -1;
							if (!hasInstanceDependency)
							{
								hasInstanceDependency = ContainsSubstring(afterEqualsPartsC[nameIndex], ".this.") > -1 || ContainsSubstring(afterEqualsPartsC[nameIndex], ".base.") > -1;
							}
							if (!hasInstanceDependency)
							{
								IReadOnlyList<string> calledMethodNames = TypeMemberData.Current.CalledMethodNames();
								if (calledMethodNames != null)
								{
									foreach (string calledMethodName in calledMethodNames)
									{
										if (ContainsCodeTerm(afterEqualsPartsC[nameIndex], calledMethodName, 0, true) > -1 && ContainsCodeTerm(afterEqualsPartsC[nameIndex], NEW_KEYWORD + " " + calledMethodName, 0, true) == -1)
										{
											hasInstanceDependency = true;
											break;
										}
									}
								}
								if (!hasInstanceDependency)
								{
									IReadOnlyList<string> calledStaticMethodNames = TypeMemberData.Current.CalledStaticMethodNames();
									if (calledStaticMethodNames != null)
									{
										foreach (string calledStaticMethodName in calledStaticMethodNames)
										{
											if (ContainsCodeTerm(afterEqualsPartsC[nameIndex], calledStaticMethodName, 0, true) > -1 && ContainsCodeTerm(afterEqualsPartsC[nameIndex], NEW_KEYWORD + " " + calledStaticMethodName, 0, true) == -1)
											{
												hasInstanceDependency = true;
												break;
											}
										}
									}
								}
							}
							if (!hasInstanceDependency)
							{
								foreach (string baseTypeName in TypeData.Current.BaseTypeNames)
								{
									IReadOnlyList<string> calledMethodNames2 = TypeMemberData.Current.CalledMethodNamesOf(baseTypeName);
									if (calledMethodNames2 != null)
									{
										foreach (string calledMethodName2 in calledMethodNames2)
										{
											if (ContainsCodeTerm(afterEqualsPartsC[nameIndex], calledMethodName2, 0, true) > -1 && ContainsCodeTerm(afterEqualsPartsC[nameIndex], NEW_KEYWORD + " " + calledMethodName2, 0, true) == -1)
											{
												hasInstanceDependency = true;
												break;
											}
										}
										if (hasInstanceDependency)
										{
											break;
										}
									}
									IReadOnlyList<string> calledStaticMethodNames2 = TypeMemberData.Current.CalledStaticMethodNamesOf(baseTypeName);
									if (calledStaticMethodNames2 != null)
									{
										foreach (string calledStaticMethodName2 in calledStaticMethodNames2)
										{
											if (ContainsCodeTerm(afterEqualsPartsC[nameIndex], calledStaticMethodName2, 0, true) > -1 && ContainsCodeTerm(afterEqualsPartsC[nameIndex], NEW_KEYWORD + " " + calledStaticMethodName2, 0, true) == -1)
											{
												hasInstanceDependency = true;
												break;
											}
										}
										if (hasInstanceDependency)
										{
											break;
										}
									}
								}
							}
							// A dependent final field loses readonly because its value is then
							// assigned in a constructor. The statement "name = value;" is always
							// added in the FieldInitializers pass, but in the Unknown pass only if
							// TryAddInitializationCode accepts it. Once moved, the declaration
							// carries no initializer.
							if (!hasFinal || hasInstanceMemberReference || hasInstanceDependency)
							{
								if (hasFinal)
								{
									hasFinal = false;
									memberStr = ReplaceDelimitedSubstring(memberStr, READONLY_KEYWORD + " ", "", false, true);
								}
								if (hasInstanceMemberReference || hasInstanceDependency)
								{
									TypeMemberCodeData fieldInitCode = TypeMemberData.Current.InitializationCode;
									if (fieldInitCode != null)
									{
										string assignmentStatement = names[nameIndex] + " = " + afterEqualsPartsC[nameIndex] + ";";
										if (processType == JavaTypeMemberProcessType.FieldInitializers)
										{
											fieldInitCode.AddToInitializationCodeInConstructor(assignmentStatement);
											initValueMovedToConstructor = true;
										}
										else if (processType == JavaTypeMemberProcessType.Unknown && fieldInitCode.TryAddInitializationCode(assignmentStatement))
										{
											initValueMovedToConstructor = true;
										}
									}
								}
							}
						}
						if (!initValueMovedToConstructor && afterEqualsPartsC[nameIndex].Length > 0)
						{
							memberStr += " = " + afterEqualsPartsC[nameIndex];
						}
					}
					else if (isClassTypeType)
					{
						memberStr += " = typeof(" + GenericsHelper.StripAngleBrackets(genericArgs) + ")";
					}
				}
				if (nameIndex < names.Count - 1 && !hasMultipleVariablesDeclared)
				{
					memberStr += ",";
				}

				bool isPrivateField = ContainsCodeTerm(memberStr, PRIVATE_KEYWORD + " ", 0, true) > -1;
				string propertyName = "";
				bool hasSetter = false;
				string propertyAccess = "";
				bool isVirtual = false;
				// Only a private field with a single declarator is checked for a getter. The
				// getter must be a block whose only line is "return name", with a "{" line before
				// and a "}" line after, and a signature before the brace.
				if (Options.Current.ConvertGettersToProperties && isPrivateField && afterEqualsPartsC.Count == 1)
				{
					string accessorSuffix = "";
					string convertedPropertyName = "";
					for (int getterLineIndex = 0; getterLineIndex < lines.Count; getterLineIndex++)
					{
						if (ContainsSubstring(lines[getterLineIndex], names[nameIndex]) > -1 && lines[getterLineIndex].Trim().TrimEnd(';', ' ') == RETURN_KEYWORD + " " + names[nameIndex])
						{
							int closeLineIndex = NextCodeLineIndex(lines, getterLineIndex + 1);
							if (closeLineIndex > -1 && StartsWithCode(lines[closeLineIndex], 0, '}', true))
							{
								int openLineIndex = PreviousCodeLineIndex(lines, getterLineIndex - 1);
								if (openLineIndex > -1 && StartsWithCode(lines[openLineIndex], 0, '{', true))
								{
									int signatureLineIndex = PreviousCodeLineIndex(lines, openLineIndex - 1);
									if (signatureLineIndex > -1)
									{
										bool isBooleanGetter = false;
										string getterSignature = lines[signatureLineIndex];
										if (outerStaticInstanceNames != null)
										{
											TypeMemberData.Current.ReplaceStaticInstanceNames(ref getterSignature, outerStaticInstanceNames);
										}
										if (innerStaticInstanceNames != null)
										{
											TypeMemberData.Current.ReplaceStaticInstanceNames(ref getterSignature, innerStaticInstanceNames);
										}
										// The signature must contain fullTypeStr followed by "
										// get", or " is" when that option is on, and end with
										// "()". In "public int getCount()" the suffix is "Count".
										// A bare "get", or a lowercase suffix, ends the search
										// without a property.
										int getterIndex = ContainsSubstring(getterSignature, fullTypeStr + " get");
										if (getterIndex == -1 && Options.Current.ConvertIsGettersToProperties)
										{
											isBooleanGetter = true;
											getterIndex = ContainsSubstring(getterSignature, fullTypeStr + " is");
										}
										if (getterIndex > -1 && EndsWithOrdinal(getterSignature.TrimEnd(), "()"))
										{
											int getterNameStart = getterIndex + fullTypeStr.Length;
											int openParenIndex = getterSignature.IndexOf('(', getterNameStart);
											string getterName = getterSignature.Substring(getterNameStart, openParenIndex - getterNameStart).Trim();
											string accessorPrefix = isBooleanGetter ? "is" : "get";
											if (getterName.Length <= accessorPrefix.Length)
											{
												break;
											}
											accessorSuffix = getterName.Substring(accessorPrefix.Length);
											if (!char.IsUpper(accessorSuffix[0]))
											{
												break;
											}
											// The property starts from the getter's access level,
											// and is virtual unless the getter is final. Its name
											// is registered only in the Unknown pass.
											propertyAccess = GetWidestAccess(getterSignature, propertyAccess);
											convertedPropertyName = PropertyNaming.GetPropertyName(getterName, isBooleanGetter ? AccessorPrefix.Is : AccessorPrefix.Get);
											isVirtual = ContainsCodeTerm(getterSignature, FINAL_KEYWORD, 0, true) == -1;
											if (processType != JavaTypeMemberProcessType.Unknown)
											{
												break;
											}
											PropertyNaming.RegisterPropertyName(convertedPropertyName, namespaceName);
											break;
										}
									}
								}
							}
						}
					}
					// The first line containing "void set" plus the suffix decides the setter.
					// Only a body of exactly one "name = ..." line between braces counts as
					// simple. A setter that is found but not simple cancels the property; no
					// setter at all gives a get-only property.
					if (convertedPropertyName.Length > 0)
					{
						bool setterFound = false;
						bool setterIsSimple = true;
						for (int setterLineIndex = 0; setterLineIndex < lines.Count; setterLineIndex++)
						{
							if (ContainsSubstring(lines[setterLineIndex], "void set" + accessorSuffix) > -1)
							{
								setterFound = true;
								int openLineIndex = NextCodeLineIndex(lines, setterLineIndex + 1);
								if (openLineIndex > -1 && StartsWithCode(lines[openLineIndex], 0, '{', true))
								{
									int bodyLineIndex = NextCodeLineIndex(lines, openLineIndex + 1);
									if (bodyLineIndex > -1)
									{
										if (StartsWithCode(lines[bodyLineIndex], 0, names[nameIndex] + " =", true, true) || StartsWithCode(lines[bodyLineIndex], 0, names[nameIndex] + "=", true, true))
										{
											int closeLineIndex = NextCodeLineIndex(lines, bodyLineIndex + 1);
											if (closeLineIndex > -1 && StartsWithCode(lines[closeLineIndex], 0, '}', true))
											{
												hasSetter = true;
												propertyAccess = GetWidestAccess(lines[setterLineIndex], propertyAccess);
												if (!isVirtual)
												{
													isVirtual = ContainsCodeTerm(lines[setterLineIndex], FINAL_KEYWORD, 0, true) == -1;
												}
												break;
											}
										}
									}
								}
								setterIsSimple = false;
								break;
							}
						}
						if (!setterFound || setterIsSimple)
						{
							propertyName = convertedPropertyName;
						}
					}
				}
				// The Members pass records the field, forcing static for implicitly static
				// members, and also registers static fields with the initialization code.
				if (processType == JavaTypeMemberProcessType.Members)
				{
					if (isImplicitlyStatic)
					{
						hasStatic = true;
					}
					TypeMemberData.Current.AddField(names[nameIndex], isPrivateField, hadPrivateModifier, className, typeStr, isConst, hasStatic, genericArgs, leftOverC, fullTypeStr, applyRenames, isImplicitlyStatic, propertyName);
					if (hasStatic)
					{
						TypeMemberCodeData fieldInitCode = TypeMemberData.Current.InitializationCode;
						if (fieldInitCode != null)
						{
							fieldInitCode.RegisterStaticField(names[nameIndex], leftOverC.Length > 0, CodeOrigin.UserCode, isPrivateField);
						}
					}
				}
				else
				{
					if (propertyName.Length > 0)
					{
						// The property replaces the whole declaration and returns at once,
						// skipping the final semicolon check. This is safe only because a property
						// needs a single declarator; its initializer, if any, is appended after
						// the braces.
						memberStr = GetIndentation(memberStr) + propertyAccess + " " + (isVirtual ? VIRTUAL_KEYWORD + " " : "") + (isClassTypeType ? typeStr : typeStr + genericArgs + leftOverC) + " " + propertyName + " {get;" + (hasSetter ? "set;" : "") + "}";
						if (afterEqualsPartsC[nameIndex].Length > 0)
						{
							memberStr += " = " + afterEqualsPartsC[nameIndex] + ";";
						}
						return;
					}
					// A recorded rename is marked on the member and replaces the name in the text
					// only when applyRenames is set.
					if (TypeMemberData.Current.TryGetRenamedMember(names[nameIndex], out string newName, out MemberRenameKind renameKind) && renameKind != MemberRenameKind.None)
					{
						TypeMemberData.Current.SetRenameKind(names[nameIndex], renameKind);
						if (applyRenames)
						{
							memberStr = ReplaceDelimitedSubstring(memberStr, names[nameIndex], newName, false, true);
						}
					}
				}
			}
			if (hasSemicolon && !memberStr.EndsWith(';'))
			{
				memberStr += ";";
			}
		}
	}

	/// <summary>
	/// Merges a getter's or setter's access into the current access. public absorbs everything, and
	/// a signature without a modifier yields internal. protected widens to "protected internal".
	/// private applies only when the current access is neither internal nor "protected internal".
	/// For example, a protected getter gives "protected internal", and a public setter then makes
	/// it "public".
	/// </summary>
	private static string GetWidestAccess(string methodSignature, string currentAccess)
	{
		if (currentAccess == PUBLIC_KEYWORD)
		{
			return currentAccess;
		}
		string access = MethodSignature.GetAccessModifier(methodSignature);
		if (access.Length == 0)
		{
			return INTERNAL_KEYWORD;
		}
		if (access == PUBLIC_KEYWORD)
		{
			return PUBLIC_KEYWORD;
		}
		if (currentAccess != PROTECTED_KEYWORD + " " + INTERNAL_KEYWORD)
		{
			if (access == PROTECTED_KEYWORD)
			{
				return PROTECTED_KEYWORD + " " + INTERNAL_KEYWORD;
			}
			if (currentAccess != INTERNAL_KEYWORD && access == PRIVATE_KEYWORD)
			{
				return PRIVATE_KEYWORD;
			}
		}
		return currentAccess;
	}
}

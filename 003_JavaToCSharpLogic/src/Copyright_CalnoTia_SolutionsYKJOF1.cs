/// <summary>
/// Walks the lines of one source file and records type, member and local information into shared
/// registries. The same walk is run once for each SourcePassNumber, and the pass number decides
/// what gets stored: type objects and static methods, base-class names, scope type names, inherited
/// interface members (through FeatureSwap), members and locals, or static initializers. Shared
/// state in Inheritance.Instance, OuterAcknowledgement.Instance, LocalDeclarations, TypeRegistry
/// and ScopeTypeNames is reset or updated as braces open and close, so each pass relies on those
/// singletons describing the file being scanned. Local counters track whether the scan is inside a
/// method body and how deep its blocks go; header lines outside bodies go to a switch on the header
/// kind. NoAccessCode separately classifies a snippet by its first decisive line.
/// </summary>
public static class SourceInfoAcquirer
{
/// <summary>
/// This method acquires and stores source information that is required elsewhere.
/// </summary>
/// <param name="input">Source code</param>
/// <param name="passNumber">Pass</param>
/// <param name="isInterface">True when an interface</param>
/// <param name="errorFileName">File path to report errors</param>
public static void AcquireSourceInfoPass(string input, SourcePassNumber passNumber, bool isInterface, string errorFileName)
{
	// Read once so the per-line debug check and the timing report in the finally block use the
	// same setting.
	bool isDebugMode = Options.IsDebugMode;
	// Start tick for the elapsed-time figure printed in debug mode when the scan ends.
	int beginTime = System.Environment.TickCount;

	// src is changed while it is scanned: some lines are removed from it, and srcIndex is moved
	// forward past bodies and multi-line declarations.
	System.Collections.Generic.List<string> src = gUtil.SplitLines(input);

	// Clears the package and type-nesting state in Inheritance so type names from a previous file
	// or pass do not leak into this one.
	Inheritance.Instance.ResetPackage(true, errorFileName);

	// leadPart counts open blocks. When EndBlock brings Count back to 0, the current type is
	// treated as closed.
	LeadingPart leadPart = new LeadingPart();
	// Alias maps are filled from import statements and from declarations on each line. Both are
	// cleared when a package statement is met.
	System.Collections.Generic.Dictionary<string, string> decTypeOuterAliases = new System.Collections.Generic.Dictionary<string, string>();
	System.Collections.Generic.Dictionary<string, string> decTypeInnerAliases = new System.Collections.Generic.Dictionary<string, string>();

	// For interface input the scan starts as if it were already one block deep inside a body.
	// Lines are only registered as body content until a closing brace brings bodyBlockDepth down
	// to 0.
	bool inMethodBody = isInterface;
	bool methodIsStatic = false;
	int bodyBlockDepth = isInterface ? 1 : 0;

	// Collects the lines of import static statements met during the scan.
	ImplicitStaticState implicitStaticState = new ImplicitStaticState();

	// Set by a record header. After that, a type-level line that ends with recordName and is
	// followed by a block has its body skipped. For a record Point, a line such as public Point
	// followed by a brace is skipped this way.
	bool recordInProgress = false;
	string recordName = "";
	// Used only in the ScopeNames pass: one list is pushed per class header and filled with its
	// implemented type names. It is popped and removed from OuterAcknowledgement when that type's
	// closing brace brings leadPart to 0.
	System.Collections.Generic.Stack<System.Collections.Generic.List<string>> typeNamesInScopeStack = new System.Collections.Generic.Stack<System.Collections.Generic.List<string>>();

	LocalDeclarations.Reset();
	// Method entries and locals are only registered in the Members pass, so the registry is only
	// reset there.
	if (passNumber == SourcePassNumber.Members) // the locals of this file are recorded afresh
		TypeRegistry.Reset(errorFileName);
	// Owner name for methods declared inside an interface body. It is reset when a type closes,
	// and set again if the enclosing type is an interface.
	string currInterfaceName = "";
	ScopeTypeNames.Reset();

	try
	{
		// Jumps made by setting srcIndex to an end index rely on the loop's increment to resume at
		// the line after that end.
		for (int srcIndex = 0; srcIndex < src.Count; srcIndex++)
		{
			// Checked before every line so a fatal error elsewhere stops the scan. The finally
			// block still runs.
			if (AppCore.IsErrorAbort)
				return;

			try
			{
				string line = src[srcIndex];
				if (line == "ignore")
					continue;
				// Kept for reporting while this line is processed; cleared in the finally block.
				gCurrentInputLine.FullLine = line;

				if (isDebugMode)
					Options.DisplayDebugOutput(line, "AcquireSourceInfoPass(" + passNumber.ToString() + ")", errorFileName, false);

				// Blank lines and lines starting with the directive marker carry nothing to
				// record.
				if (string.IsNullOrWhiteSpace(line) || gUtil.StartsWithAt(line, 0, CommentTools.DirectiveStart, true, true))
					continue;

				int directiveEndIndex;
				// Block-level preprocessor directives are deleted from src instead of being
				// parsed.
				if (SourceTools.IsBlockLevelPreprocessorDirective(line, src, srcIndex, out directiveEndIndex))
				{
					LineTools.Remove(src, srcIndex);
					continue;
				}

				// Per-line data must be cleared before the comment is split off, so nothing from
				// the previous line remains.
				MiscTools.ClearLineData();
				string comment;
				// Moves any trailing comment out of line into comment, so all later checks see
				// code only.
				CommentTools.PrepareForUse(ref line, out comment);
				gCurrentInputLine.ExcludingComments = line;
				string trimmedLine = line.Trim();

				bool isPotentialAnonClassDec = false;
				bool hasTypeAnnotation = false;

				// Lines starting with @@ carry annotations. They are stripped first so the
				// remainder, if any, can still be classified as a header.
				if (Extensions.StartsWith(trimmedLine, "@@"))
				{
					// Annotation type declarations are only recorded in the TypesAndStaticMembers
					// pass. The name following @@interface is stored and the line is dropped.
					if (passNumber == SourcePassNumber.TypesAndStaticMembers)
					{
						int intIdx = gUtil.FindText(line, "@@interface", 0, true);
						if (intIdx > -1)
						{
							string intName = AliasTools.GetNextName(line, intIdx + "@@interface".Length);
							OuterAcknowledgement.Instance.AddAnnotationInterfaceName(intName);
							continue;
						}
					}

					string jstnAnnoVals;
					bool isAnnotationDeclaration;
					// Removes the annotation parts from line. It also reports whether an anonymous
					// class may follow and whether the line is a type annotation; the interface
					// header case and method registration use those flags.
					AnnotationTools.RemoveHeaderElements(ref line, false, false, out jstnAnnoVals, out isPotentialAnonClassDec, out isAnnotationDeclaration, out hasTypeAnnotation);

					if (isAnnotationDeclaration)
						continue;

					// Handles cases like "} @@Annotation("a") String s;":
					trimmedLine = line.Trim();
					// A line that held only annotations has nothing left to classify.
					if (trimmedLine.Length == 0)
						continue;
				}

				// Handle static initializer '{':
				if (trimmedLine == "{")
				{
					// In the FieldInitializers pass a lone brace may start a static initializer;
					// the current class is told where it begins. Only a brace that is not such an
					// initializer is counted as a new block.
					bool isStaticInitializer = false;
					if (passNumber == SourcePassNumber.FieldInitializers)
					{
						if (SourceTools.IsStaticInitializerBlock(src, srcIndex, inMethodBody || Inheritance.Instance.TargetProgBaseClassType == ClassType.InterfaceType))
						{
							isStaticInitializer = true;
							OuterAcknowledgement.Instance.CurrentClass?.StaticInitializerCommenceParagraph(src, srcIndex);
						}
					}

					if (!isStaticInitializer)
					{
						// Counted in leadPart always, and in bodyBlockDepth only while inside a
						// method body.
						leadPart.StartBlock();
						if (inMethodBody)
							bodyBlockDepth++;
					}
					continue;
				}

				if (trimmedLine.StartsWith('}')) // this handles '}' and '};'
				{
					// Each closing line, including "};", ends one leadPart block. Type-close
					// handling runs only when no leadPart blocks are left open.
					leadPart.EndBlock();
					if (leadPart.Count == 0)
					{
						if (passNumber == SourcePassNumber.ScopeNames && typeNamesInScopeStack.Count > 0)
						{
							System.Collections.Generic.List<string> namesInScope = typeNamesInScopeStack.Pop();
							OuterAcknowledgement.Instance.RemoveTypeNames(namesInScope);
						}
						if (passNumber == SourcePassNumber.Members)
						{
							// Local declarations of anonymous inner classes are not closed here;
							// every other type ends its class scope in LocalDeclarations.
							if (Extensions.IndexOf(Inheritance.Instance.CurrentTypeName(), "AnonymousInnerClass") == -1)
								LocalDeclarations.EndClass();
							OuterAcknowledgement.Instance.CurrentClass?.HandleClassExitInMembersPass();
						}
						leadPart.EndInterfaceClass();
						Inheritance.Instance.EndType();
						// After a nested type closes, currInterfaceName is restored if the
						// enclosing type is an interface, so later methods get the right owner.
						if (Inheritance.Instance.TargetProgBaseClassType == ClassType.InterfaceType)
							currInterfaceName = Inheritance.Instance.CurrentTypeName();
						else
							currInterfaceName = "";
					}

					// Leaves the method body when its last block closes. For example, a method
					// header sets depth 0, its "{" makes it 1, and the matching "}" returns it to
					// 0.
					if (inMethodBody)
					{
						bodyBlockDepth--;
						if (bodyBlockDepth == 0)
						{
							inMethodBody = false;
							methodIsStatic = false;
						}
					}
					continue;
				}

				if (inMethodBody)
				{
					// A body line whose last brace has no matching close on the same line opens a
					// nested block. "if (x) {" raises the depth; "int[] a = {1, 2};" does not.
					int blockStartIndex = gUtil.LastIndexOf(line, '{', -1);
					if (blockStartIndex > -1 && AngleBracket.FindClosing(line, blockStartIndex) == -1)
						bodyBlockDepth++;
				}

				// Both alias maps are updated from the line and may rewrite it in place, so later
				// steps see the rewritten text.
				OuterAcknowledgement.Instance.AddDeclarationsAliasesFromString(ref line, decTypeOuterAliases);
				OuterAcknowledgement.Instance.AddDeclarationsAliasesFromString(ref line, decTypeInnerAliases);

				// A bare static line followed by a block at type level is a static initializer.
				// Its whole body is skipped so its lines are not taken as member headers.
				if (!inMethodBody && line.Trim() == gLanguage.StaticModifier && LineTools.IsFollowedByBlock(line, src, srcIndex))
				{
					int endLineIndex = LineTools.FindEndBrace(src, srcIndex);
					if (endLineIndex > -1)
						srcIndex = endLineIndex;
					continue;
				}

				// Inside an interface, every line that is not a nested type header is handled here
				// and never reaches the switch below.
				if (Inheritance.Instance.TargetProgBaseClassType == ClassType.InterfaceType)
				{
					SourceTools.HeaderKind interfaceLineKind = SourceTools.GetHeaderKind(line, LineTools.IsFollowedByBlock(line, src, srcIndex), Inheritance.Instance.CurrentTypeName());
					if (!SourceTools.IsTypeDeclarationHeader(line, interfaceLineKind, out _))
					{
						bool isBaseClassTypeDeclaration;
						if (SourceTools.GetTypeDeclarationClassOrInterfaceHeader(line, "", out isBaseClassTypeDeclaration))
						{
							// When CommenceType returns false for a line that is not a base-class
							// declaration, the abstract keyword is dropped from the working copy
							// and the line is removed from src.
							if (!isBaseClassTypeDeclaration && !OuterAcknowledgement.Instance.CurrentClass.CommenceType(line, src, srcIndex))
							{
								line = gUtil.Replace(line, gLanguage.AbstractKeyword + " ", "", false, true);
								LineTools.Remove(src, srcIndex);
							}
							// In the Members pass the method is registered under currInterfaceName
							// with the current block count, then the paragraph is closed.
							if (passNumber == SourcePassNumber.Members)
							{
								string interfaceMethodName = SourceTools.MethodName(line);
								FieldModifiersTools.StandardType(ref line);
								if (interfaceMethodName.Length > 0)
								{
									Inheritance.Instance.CheckLineExcludingComments(line);
									OuterAcknowledgement.Instance.AddMethod(line, interfaceMethodName, currInterfaceName, false, false, false, false, false, isPotentialAnonClassDec, true, Inheritance.Instance.BlockNetCount);
									Inheritance.Instance.CloseParagraph();
								}
							}
						}
						else
						if (interfaceLineKind == SourceTools.HeaderKind.FieldDeclaration)
						{
							// An interface field whose initializer is a lambda ending in "->": if
							// the next code line starts with a brace, the whole lambda body is
							// skipped.
							if (Extensions.EndsWith(line, "->")) // lambda expression
							{
								int lambdaBodyIndex = TypeTools.GetNextCodeLineIndex(src, srcIndex + 1);
								if (lambdaBodyIndex > -1 && gUtil.StartsWithAt(src[lambdaBodyIndex], 0, '{', true)) // '{' can only be the lambda body start
								{
									int lambdaBodyEndIndex = LineTools.FindEndBrace(src, lambdaBodyIndex);
									if (lambdaBodyEndIndex > -1)
										srcIndex = lambdaBodyEndIndex;
								}
							}
							else
							if (passNumber == SourcePassNumber.Members)
							{
								bool interfaceFieldHandled;
								// Other interface fields are passed to the property handler only
								// in the Members pass.
								FieldTools.AutoImplementedExplicitProperty(ref line, Inheritance.Instance.CurrentTypeName(), SourcePassNumber.Members, null, false, true, src, errorFileName, out interfaceFieldHandled, null, null);
							}
						}
						continue;
					}
				}

				bool isTruncatedDeclaration = false;
				string declaredType, declaredName;
				int declarationStart, declarationEnd, declarationEndIndex;
				// Declarations that span several lines are found first, because their continuation
				// lines would otherwise be classified on their own.
				if (LocalDeclarations.IsMultiLineDeclaration(line, src, srcIndex, out declaredType, out declaredName, out declarationStart, out declarationEnd, out declarationEndIndex))
				{
					// Only when the Members pass registers the declaration is the first line kept.
					// Inside a body the rest of the declaration is skipped at once.
					if (passNumber == SourcePassNumber.Members && LocalDeclarations.Register(line, inMethodBody, methodIsStatic, decTypeOuterAliases, decTypeInnerAliases, declaredType, src, srcIndex, declarationEndIndex))
					{
						if (inMethodBody)
						{
							srcIndex = declarationEndIndex;
							continue;
						}
						// A type-level declaration is cut before its initializer: "List<String>
						// names = Arrays.asList(" becomes "List<String> names;". The
						// FieldDeclaration case then sees only the declaration and jumps to
						// declarationEndIndex.
						isTruncatedDeclaration = true;
						int equalsIndex = line.IndexOf('=');
						if (equalsIndex > -1)
							line = line.Substring(0, equalsIndex).TrimEnd() + ";";
					}
					else
					{
						// In every other pass, or when registration fails, the whole declaration
						// is skipped.
						srcIndex = declarationEndIndex;
						continue;
					}
				}
				else if (inMethodBody && passNumber == SourcePassNumber.Members && declaredType.Length > 0) // a local declared on one line
					LocalDeclarations.Register(line, true, methodIsStatic, decTypeOuterAliases, decTypeInnerAliases, declaredType, src, srcIndex, srcIndex);
				else if (inMethodBody && passNumber == SourcePassNumber.Members) // the variable of a for-each loop or a try-with-resources
					LocalDeclarations.RegisterHeaderVariable(line, methodIsStatic, decTypeOuterAliases, decTypeInnerAliases, src, srcIndex);

				// Lines inside method bodies have been used for locals only; member headers are
				// only looked for at type level.
				if (inMethodBody)
					continue;

				// Lines that start with a bracket or a comma continue an earlier statement and are
				// not headers.
				if (trimmedLine.StartsWith('(') || trimmedLine.StartsWith(')') || trimmedLine.StartsWith('{') || trimmedLine.StartsWith('}') || trimmedLine.StartsWith(','))
					continue;

				bool followedByBlock = LineTools.IsFollowedByBlock(line, src, srcIndex);
				if (recordInProgress && followedByBlock && gUtil.EndsWithAt(line, line.Length - 1, recordName, false, true))
				{
					LineTools.SkipBody(ref line, src, srcIndex);
					continue;
				}

				SourceTools.HeaderKind typeDecHeaderElement;
				// A type-level line ending in "->" that is followed by a block is a field whose
				// value is a lambda. The body is entered at depth 0 so its braces are counted and
				// its locals registered like a method's.
				if (followedByBlock && Extensions.EndsWith(line, "->"))
				{
					typeDecHeaderElement = SourceTools.HeaderKind.FieldDeclaration;
					inMethodBody = true;
					bodyBlockDepth = 0;
				}
				else
					typeDecHeaderElement = SourceTools.GetHeaderKind(line, followedByBlock, Inheritance.Instance.CurrentTypeName());

				switch (typeDecHeaderElement)
				{
					case SourceTools.HeaderKind.ConstructorMethodHeader:
					case SourceTools.HeaderKind.StandardMethodHeader:

						Inheritance.Instance.CheckLineExcludingComments(line);
						bool isAbstractMethod = SourceTools.IsAbstractMethod(line);
						// Abstract methods are never counted as static, even if the word appears
						// on the line.
						bool isStaticMethod = !isAbstractMethod && gUtil.Find(line, gLanguage.StaticModifier, 0, true) > -1;
						if (passNumber == SourcePassNumber.Members)
						{
							// The default modifier is checked before and after it may be stripped.
							// AddMethod gets both values, so it knows whether the source had it
							// and whether the output keeps it.
							bool hadDefaultModifier = gUtil.StartsWithAt(line, 0, gLanguage.DefaultModifier, true, true);
							if (hadDefaultModifier && Options.Current.StripDefaultModifier && Inheritance.Instance.OuterTypeName.Length > 0)
								line = gUtil.Replace(line, gLanguage.DefaultModifier + " ", "", false, true);

							bool hasDefaultModifier = gUtil.StartsWithAt(line, 0, gLanguage.DefaultModifier, true, true);

							string methodName = SourceTools.MethodName(line);
							string typeName = Inheritance.Instance.CurrentTypeName();
							FieldModifiersTools.StandardType(ref line);
							if (methodName.Length > 0)
							{
								if (typeDecHeaderElement == SourceTools.HeaderKind.ConstructorMethodHeader)
									OuterAcknowledgement.Instance.AddConstructor(line, typeName, hasDefaultModifier);
								else
									OuterAcknowledgement.Instance.AddMethod(line, methodName, typeName, hasDefaultModifier, hadDefaultModifier, isStaticMethod, false, false, isPotentialAnonClassDec, false, Inheritance.Instance.BlockNetCount);
							}
						}
						else
						if (passNumber == SourcePassNumber.TypesAndStaticMembers)
						{
							// In the TypesAndStaticMembers pass only static methods are added,
							// with the parameter count taken from comma splitting. "(int a, String
							// b)" gives 2 and "()" gives 0.
							if (isStaticMethod)
							{
								UserDefinedType udType = OuterAcknowledgement.Instance.CurrentClass;
								if (udType != null)
								{
									string returnType = SourceTools.MethodReturnType(line);
									string parameterString = SourceTools.ParameterString(line);
									int parameterCount = 0;
									if (parameterString.Length == 0)
										parameterCount = 0;
									else
										parameterCount = gUtil.Split(parameterString, ',', false).Count;
									udType.AddMethod(SourceTools.MethodName(line), returnType.Length > 0, parameterCount, parameterCount, returnType.EndsWith(']'), Field.OriginKind.UserCode,
										gUtil.StartsWithAt(line, 0, gLanguage.DefaultModifier, true, true), Inheritance.Instance.BlockNetCount);
								}
							}
						}
						// Abstract methods have no body, so only other methods switch the scan
						// into body mode. In the Members pass, the locals that follow are then
						// recorded under this method.
						if (!isAbstractMethod)
						{
							inMethodBody = true;
							methodIsStatic = isStaticMethod;
							bodyBlockDepth = 0;
							if (passNumber == SourcePassNumber.Members) // the locals that follow are this method's
								TypeRegistry.Current.EnterMethod(Inheritance.Instance.CurrentTypeName(), SourceTools.MethodName(line));
						}
						// Runs for every method header in every pass, whether or not it was
						// registered.
						Inheritance.Instance.CloseParagraph();
						break;
					case SourceTools.HeaderKind.RecordHeader:
						{
							// recordName is kept for the compact-constructor check made on later
							// lines.
							recordInProgress = true;
							recordName = SourceTools.GetTypeName(line);
							System.Collections.Generic.List<string> jstnInterfaces;
							System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> jstnPermittedClassAccesses;
							SourceTools.SetInterfaceBaseTypes(line, out jstnInterfaces, out jstnPermittedClassAccesses);
							leadPart.EndClassHeader();
							if (passNumber == SourcePassNumber.TypesAndStaticMembers)
								OuterAcknowledgement.Instance.CurrentClass?.FoundProgClassOrStructOrInterface(recordName);

							Inheritance.Instance.RecordHeader(recordName, jstnInterfaces, jstnPermittedClassAccesses, ClassType.RecordType);

							if (recordName.Length > 0)
							{
								System.Collections.Generic.List<string> implementedTypes = new System.Collections.Generic.List<string>();
								int implementsIndex = gUtil.Find(line, gLanguage.ImplementsKeyword, 0, true);
								// An implements keyword inside angle brackets belongs to a type
								// argument and is ignored.
								if (AngleBracket.IsInside(line, implementsIndex, BracketKind.Angle))
									implementsIndex = -1;
								if (implementsIndex > -1)
								{
									System.Collections.Generic.List<string> typeParamsList = gUtil.Split(line.Substring(implementsIndex + gLanguage.ImplementsKeyword.Length).Trim(), ',', false);
									for (int t = 0; t < typeParamsList.Count; t++)
										implementedTypes.Add(typeParamsList[t].Trim());
								}

								Inheritance.Instance.RecordParameters(implementedTypes);

								if (passNumber == SourcePassNumber.TypesAndStaticMembers)
								{
									// The TypesAndStaticMembers pass creates the record's type
									// object and registers its name. A nested record is added to
									// its parent's NestedTypes whether or not it is static.
									UserDefinedType recordType = new UserDefinedType(recordName, Inheritance.Instance.FullName, ClassType.RecordType, Inheritance.Instance.ParentType, false, false, false, null);
									OuterAcknowledgement.Instance.LinkTypeToReport(recordName, recordType);
									ScopeTypeNames.Register(Inheritance.Instance.PackageName, recordName);
									if (Inheritance.Instance.TypeCount > 1)
									{
										UserDefinedType parentType = OuterAcknowledgement.Instance.GetParent(Inheritance.Instance.ParentFullName);
										parentType?.NestedTypes.Add(recordName);
									}
								}
								else
								if (passNumber == SourcePassNumber.BaseClasses)
								{
									OuterAcknowledgement.Instance.CurrentClass?.AddName(line, "", "");
								}
								else
								if (passNumber == SourcePassNumber.Members)
								{
									// Members pass: the record gets a This member, then one
									// accessor method per component in its header.
									OuterAcknowledgement.Instance.AddFieldMethodEtc(SpecialMembers.This, true, true, recordName, recordName, false, false, "", "", recordName, false, false, "");

									int parenthesisIndex = line.IndexOf('(');
									if (parenthesisIndex > 0)
									{
										int rightParenthesisIndex = AngleBracket.FindClosing(line, parenthesisIndex);
										if (rightParenthesisIndex > -1)
										{
											string parameters = AngleBracket.GetContent(line, parenthesisIndex, rightParenthesisIndex);
											if (parameters.Length > 0)
											{
												foreach (string str in gUtil.Split(parameters, ',', false))
												{
													string parameter = str.Trim();
													string paramName = SourceTools.GetDeclarationVariableName(parameter);
													// The type is the text before the last occurrence of
													// the name. A trailing array suffix such as names[]
													// is appended to it, so String names[] yields the
													// header public String[] names().
													int paramTypeIndex = Extensions.LastIndexOf(parameter, paramName);
													string paramType = parameter.Substring(0, paramTypeIndex).TrimEnd();
													if (parameter.EndsWith(']'))
													{
														int arrayDimIndex = AngleBracket.FindOpening(parameter, parameter.Length - 1);
														if (arrayDimIndex > -1)
															paramType += parameter.Substring(arrayDimIndex);
													}
													string accessorHeader = "public " + paramType + " " + paramName + "()";
													OuterAcknowledgement.Instance.AddMethod(accessorHeader, paramName, recordName, false, false, false, false, true, false, false, false);
												}
											}
										}
									}
								}
							}
						}
						break;
					case SourceTools.HeaderKind.ClassHeader:
						{
							string jstnClassName = SourceTools.GetClassName(line);
							System.Collections.Generic.List<string> jstnInterfaces;
							System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> jstnPermittedClassAccesses;
							SourceTools.SetInterfaceBaseTypes(line, out jstnInterfaces, out jstnPermittedClassAccesses);
							leadPart.EndClassHeader();

							if (passNumber == SourcePassNumber.TypesAndStaticMembers)
								OuterAcknowledgement.Instance.CurrentClass?.FoundProgClassOrStructOrInterface(jstnClassName);

							Inheritance.Instance.RecordHeader(jstnClassName, jstnInterfaces, jstnPermittedClassAccesses, ClassType.ClassType);

							if (passNumber == SourcePassNumber.ScopeNames)
								typeNamesInScopeStack.Push(new System.Collections.Generic.List<string>());

							if (jstnClassName.Length > 0)
							{
								string baseClassTypeWithArgs = "";
								string baseClassTypeName = "";
								int extendsIndex = -1;
								// Uses the first extends keyword outside angle brackets. In "class
								// A<T extends B> extends C<T>" the first match lies inside <> and
								// is passed over, so C<T> is taken.
								while ((extendsIndex = gUtil.Find(line, gLanguage.ExtendsKeyword, extendsIndex + 1, true)) > -1)
								{
									if (!AngleBracket.IsInside(line, extendsIndex, BracketKind.Angle))
									{
										// Parameters are stripped before splitting, giving the
										// base type with its type arguments and its bare name
										// separately.
										TypeTools.SplitAngledPart(TypeTools.StripParameters(line.Substring(extendsIndex + gLanguage.ExtendsKeyword.Length).Trim(), -1, PossibleTernary.StashReason.None), out baseClassTypeWithArgs, out baseClassTypeName);
										break;
									}
								}

								System.Collections.Generic.List<string> implementedTypes = new System.Collections.Generic.List<string>();
								int implementsIndex = gUtil.Find(line, gLanguage.ImplementsKeyword, 0, true);
								if (AngleBracket.IsInside(line, implementsIndex, BracketKind.Angle))
									implementsIndex = -1;

								int baseClassTypeId;
								if (implementsIndex > -1)
								{
									System.Collections.Generic.List<string> typeParamsList = gUtil.Split(line.Substring(implementsIndex + gLanguage.ImplementsKeyword.Length).Trim(), ',', false);
									for (int t = 0; t < typeParamsList.Count; t++)
									{
										implementedTypes.Add(typeParamsList[t].Trim());
										// In the ScopeNames pass, each implemented type's leading
										// name is added to the list pushed for this class.
										if (passNumber == SourcePassNumber.ScopeNames)
										{
											string localTypeParam = AliasTools.GetNextName(typeParamsList[t].Trim(), 0);
											typeNamesInScopeStack.Peek().Add(localTypeParam);
										}
									}
								}

								Inheritance.Instance.RecordBaseClass(baseClassTypeWithArgs, baseClassTypeName);

								// KeyToIdWithAdd gives the base name an id, adding it to
								// TypeNameIDs if it is not there yet.
								baseClassTypeId = TypeNameIDs.KeyToIdWithAdd(baseClassTypeName);
								Inheritance.Instance.RecordBaseClassId(baseClassTypeWithArgs, baseClassTypeId);

								Inheritance.Instance.RecordParameters(implementedTypes);

								if (passNumber == SourcePassNumber.TypesAndStaticMembers)
								{
									bool isStaticNestedClass = gUtil.Find(line, gLanguage.StaticModifier, 0, true) > -1;
									UserDefinedType udType = new UserDefinedType(jstnClassName, Inheritance.Instance.FullName, ClassType.ClassType, Inheritance.Instance.ParentType, isStaticNestedClass, false, false, null);
									OuterAcknowledgement.Instance.LinkTypeToReport(jstnClassName, udType);
									ScopeTypeNames.Register(Inheritance.Instance.PackageName, jstnClassName);
									// In the TypesAndStaticMembers pass only non-static nested
									// classes are listed in their parent's NestedTypes.
									if (Inheritance.Instance.TypeCount > 1 && gUtil.Find(line, gLanguage.StaticModifier, 0, true) == -1)
									{
										UserDefinedType parentType = OuterAcknowledgement.Instance.GetParent(Inheritance.Instance.ParentFullName);
										parentType?.NestedTypes.Add(jstnClassName);
									}
								}
								else
								if (passNumber == SourcePassNumber.BaseClasses)
								{
									UserDefinedType currentType = OuterAcknowledgement.Instance.CurrentClass;
									if (currentType != null)
									{
										currentType.AddName(line, baseClassTypeWithArgs, baseClassTypeName);
										if (baseClassTypeWithArgs.Length > 0)
											currentType.AddPartNames();
									}
								}
								else
								if (passNumber == SourcePassNumber.ScopeNames)
								{
									// ScopeNames pass: the base class is resolved only when one is
									// declared. Exceptions from that step are caught so the scan
									// goes on.
									if (baseClassTypeWithArgs.Length > 0)
									{
										try
										{
											SourceTools.ResolveBaseClass(OuterAcknowledgement.Instance.CurrentClass);
										}
										catch { }
									}
								}
								else
								if (passNumber == SourcePassNumber.Members)
								{
									bool isTopLevelClass = Inheritance.Instance.TypeCount == 1;
									bool isStaticClass = gUtil.Find(line, gLanguage.StaticModifier, 0, true) > -1;
									// Nested non-static classes get an outerInstance member typed
									// as the enclosing class. Every class gets a This member, and
									// a Base member when it extends something.
									if (!isTopLevelClass && !isStaticClass) // program nested non-static class
									{
										string parentClass = Inheritance.Instance.OuterTypeName;
										OuterAcknowledgement.Instance.AddFieldMethodEtc("outerInstance", true, true, jstnClassName, parentClass, false, false, Inheritance.Instance.OuterTypeArguments, "", parentClass, false, false, "");
									}
									OuterAcknowledgement.Instance.AddFieldMethodEtc(SpecialMembers.This, true, true, jstnClassName, jstnClassName, false, false, "", "", jstnClassName, false, false, "");
									if (baseClassTypeWithArgs.Length > 0)
									{
										string baseName = GenericTools.RemoveTypeArguments(baseClassTypeWithArgs);
										OuterAcknowledgement.Instance.AddFieldMethodEtc(SpecialMembers.Base, true, true, jstnClassName, baseName, false, false, "", "", baseClassTypeWithArgs, false, false, "");
									}
								}
							}
						}
						break;
					case SourceTools.HeaderKind.InterfaceHeader:
						{
							currInterfaceName = SourceTools.GetInterfaceName(line, out _);
							leadPart.EndClassHeader();
							if (currInterfaceName.Length > 0)
							{
								System.Collections.Generic.List<string> jstnInterfaces;
								System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> jstnPermittedClassAccesses;
								if (passNumber == SourcePassNumber.TypesAndStaticMembers)
									OuterAcknowledgement.Instance.CurrentClass?.FoundProgClassOrStructOrInterface(currInterfaceName);

								SourceTools.SetInterfaceBaseTypes(line, out jstnInterfaces, out jstnPermittedClassAccesses);
								Inheritance.Instance.RecordHeader(currInterfaceName, jstnInterfaces, jstnPermittedClassAccesses, ClassType.InterfaceType);
								if (passNumber == SourcePassNumber.TypesAndStaticMembers)
								{
									OuterAcknowledgement.Instance.LinkTypeToReport(currInterfaceName, new UserDefinedType(currInterfaceName, Inheritance.Instance.FullName, ClassType.InterfaceType, Inheritance.Instance.ParentType, false,
										hasTypeAnnotation && gUtil.Find(line, gLanguage.ExtendsKeyword, 0, true) == -1, false, null));
									ScopeTypeNames.Register(Inheritance.Instance.PackageName, currInterfaceName);
								}
								else
								if (passNumber == SourcePassNumber.BaseClasses)
								{
									OuterAcknowledgement.Instance.AddInterfaceName(line);
								}
								else
								if (passNumber == SourcePassNumber.BaseInterfaceMembers)
								{
									// BaseInterfaceMembers pass: each interface in the extends
									// list is split into its name with and without type arguments
									// and passed to FeatureSwap. Failures are caught one base at a
									// time.
									System.Collections.Generic.List<string> baseInterfaces = null;
									int extendsIndex = gUtil.Find(line, gLanguage.ExtendsKeyword, 0, true);
									if (extendsIndex > -1 && !AngleBracket.IsInside(line, extendsIndex, BracketKind.Angle))
										baseInterfaces = gUtil.Split(line.Substring(extendsIndex + gLanguage.ExtendsKeyword.Length).Trim(), ',', false);
									if (baseInterfaces != null)
									{
										foreach (string baseInterface in baseInterfaces)
										{
											string trimType = baseInterface.Trim();
											if (trimType.Length > 0)
											{
												string typeWithArgs, typeName;
												TypeTools.SplitAngledPart(trimType, out typeWithArgs, out typeName);
												string baseName = TypeTools.BaseName(typeWithArgs);

												try
												{
													FeatureSwap(typeWithArgs, baseName, typeName);
												}
												catch { }
											}
										}
									}
								}
							}
						}
						break;
					case SourceTools.HeaderKind.EnumHeader:
						{
							// The enum's closing brace is found once. It bounds the scan of the
							// enum body below and is the jump target at the end of this case in
							// every pass.
							int endOfEnumStatementIndex = LineTools.FindEndBrace(src, srcIndex);

							if (passNumber == SourcePassNumber.TypesAndStaticMembers || passNumber == SourcePassNumber.Members)
							{
								string enumName = SourceTools.GetEnumName(line);
								if (enumName.Length > 0)
								{
									string parentPackage = Inheritance.Instance.FullName;
									string enumTypeWithRootNamespace;
									if (parentPackage.Length > 0)
										enumTypeWithRootNamespace = parentPackage + "." + enumName;
									else
										enumTypeWithRootNamespace = enumName;

									UserDefinedType newEnum = null;
									if (passNumber == SourcePassNumber.TypesAndStaticMembers)
									{
										OuterAcknowledgement.Instance.RecordEnumName(enumName);
										ScopeTypeNames.Register(Inheritance.Instance.PackageName, enumName);
									}

									if (endOfEnumStatementIndex > -1)
									{
										bool endStatementHasConstructorOrMethod = false;
										bool endStatementIncludesDeclarations = false;
										bool endStatementHasStaticBlock = false;
										bool endStatementIncludesAbstractMethod = false;

										// Scans the enum body line by line, skipping blank,
										// comment and brace-only lines, to find constants,
										// methods, fields and a static block.
										for (int endIndex = srcIndex + 1; endIndex < endOfEnumStatementIndex; endIndex++)
										{
											string endLine = src[endIndex].TrimEnd();
											if (!string.IsNullOrWhiteSpace(endLine) && !gUtil.StartsWithAt(endLine, 0, CommentTools.CommentStart, true, true)
												&& !gUtil.StartsWithAt(endLine, 0, '{', true) && !gUtil.StartsWithAt(endLine, 0, '}', true))
											{
												string endLineComment;
												CommentTools.PrepareForUse(ref endLine, out endLineComment);
												bool endLineFollowedByBlock = LineTools.IsFollowedByBlock(endLine, src, endIndex);
												SourceTools.HeaderKind kind = SourceTools.GetHeaderKind(endLine, endLineFollowedByBlock, "");

												if (SourceTools.IsClassOrInterfaceOrRecordHeader(kind))
												{
													LineTools.SkipBody(ref line, src, srcIndex);
												}
												else
												{
													string endLineAnnoVals;
													bool endLineIsPotentialAnonClassDec, endLineIsAnnotationDeclaration, endLineHasTypeAnnotation;
													AnnotationTools.RemoveHeaderElements(ref endLine, false, true, out endLineAnnoVals, out endLineIsPotentialAnonClassDec, out endLineIsAnnotationDeclaration, out endLineHasTypeAnnotation);

													// In the TypesAndStaticMembers pass, the first bare
													// static line marks a static block and also counts
													// as a method for processCurly.
													if (passNumber == SourcePassNumber.TypesAndStaticMembers && !endStatementHasStaticBlock && endLine.Trim() == gLanguage.StaticModifier)
													{
														endStatementHasStaticBlock = true;
														endStatementHasConstructorOrMethod = true;
													}
													else
													if (kind == SourceTools.HeaderKind.None)
													{
														// Lines with no header kind hold constant lists.
														// "RED, GREEN;" is split at commas and trimmed of
														// ';', and RED and GREEN are each added as constants
														// of the enum.
														if (passNumber == SourcePassNumber.Members)
														{
															System.Collections.Generic.List<string> constants = gUtil.Split(endLine, ',', false);
															for (int c = 0; c < constants.Count; c++)
															{
																string constant = constants[c].Trim().TrimEnd(new char[] { ';', ' ' });
																if (constant.Length > 0)
																{
																	string constantName = AliasTools.GetNextName(constant, 0);
																	if (constantName.Length > 0)
																		OuterAcknowledgement.Instance.AddEnumConstant(constantName, enumName, enumTypeWithRootNamespace);
																}
															}
														}
													}
													else
													if (kind == SourceTools.HeaderKind.StandardMethodHeader || kind == SourceTools.HeaderKind.ConstructorMethodHeader)
													{
														bool isAbstractMethodHeader = SourceTools.IsAbstractMethod(endLine);
														if (passNumber == SourcePassNumber.TypesAndStaticMembers)
														{
															endStatementHasConstructorOrMethod = true;
															if (isAbstractMethodHeader)
																endStatementIncludesAbstractMethod = true;
														}

														if (passNumber == SourcePassNumber.Members)
														{
															string methodName = SourceTools.MethodName(endLine);
															// A method whose name equals the enum's is its
															// constructor and is not added as a method.
															if (methodName.Length > 0 && methodName != enumName)
															{
																bool lineHasStatic = gUtil.Find(endLine, gLanguage.StaticModifier, 0, true) > -1;
																System.Collections.Generic.List<string> constructorArgs;
																System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> constructorNamedArgs;
																SourceTools.GetConstructorArgumentNames(endLine, out constructorArgs, out constructorNamedArgs);
																bool hasNamedArgs = constructorArgs != null;

																FieldModifiersTools.StandardType(ref endLine);
																bool hasDefaultModifier = gUtil.StartsWithAt(endLine, 0, gLanguage.DefaultModifier, true, true);
																OuterAcknowledgement.Instance.AddMethod(endLine, methodName, enumName, hasDefaultModifier, hasDefaultModifier, lineHasStatic, true, false, isPotentialAnonClassDec, false, hasNamedArgs);
															}
														}

														// Non-abstract methods have bodies. endIndex jumps
														// to the body's closing brace so its lines are not
														// read as enum members.
														if (!isAbstractMethodHeader)
														{
															int bodyEndIndex = LineTools.FindEndBrace(src, endIndex);
															if (bodyEndIndex > -1)
																endIndex = bodyEndIndex;
														}
													}
													else
													if (kind == SourceTools.HeaderKind.FieldDeclaration)
													{
														if (passNumber == SourcePassNumber.TypesAndStaticMembers)
															endStatementIncludesDeclarations = true;
														else
														if (passNumber == SourcePassNumber.Members)
														{
															FieldModifiersTools.StandardType(ref endLine);
															bool enumFieldHandled;
															FieldTools.AutoImplementedExplicitProperty(ref endLine, enumName, SourcePassNumber.Members, null, true, false, src, errorFileName, out enumFieldHandled, null, null);
														}
													}
												}
											}
										}

										if (passNumber == SourcePassNumber.TypesAndStaticMembers)
										{
											// processCurly is true when the enum body has methods,
											// a static block or field declarations. EnumFeatures
											// is created only then; otherwise it is null.
											bool processCurly = endStatementHasConstructorOrMethod | endStatementIncludesDeclarations;
											EnumFeatures enumFeatures;
											if (processCurly)
												enumFeatures = new EnumFeatures(endStatementIncludesAbstractMethod, endStatementHasStaticBlock);
											else
												enumFeatures = null;
											newEnum = new UserDefinedType(enumName, enumTypeWithRootNamespace, ClassType.EnumType, null, false, false, processCurly, enumFeatures);
											OuterAcknowledgement.Instance.LinkTypeToReport(enumName, newEnum);
										}
									}
								}
							}

							if (endOfEnumStatementIndex > -1)
								srcIndex = endOfEnumStatementIndex;
						}
						break;
					case SourceTools.HeaderKind.FieldDeclaration:
						// Fields are only processed in the Members and FieldInitializers passes. A
						// declaration cut at its initializer then skips its continuation lines.
						if (passNumber == SourcePassNumber.Members || passNumber == SourcePassNumber.FieldInitializers)
						{
							FieldModifiersTools.StandardType(ref line);
							bool fieldHandled;
							FieldTools.AutoImplementedExplicitProperty(ref line, Inheritance.Instance.CurrentTypeName(), passNumber, null, false, false, src, errorFileName, out fieldHandled, decTypeOuterAliases, decTypeInnerAliases);
						}

						if (isTruncatedDeclaration)
							srcIndex = declarationEndIndex;
						break;
					case SourceTools.HeaderKind.ImportStatement:
						// Static imports are stored. A wildcard import has ".*" removed and the
						// name before it registered as a package. A dotted single-type import adds
						// aliases.
						if (gUtil.Find(line, gLanguage.StaticModifier, 0, true) > -1) // import static...
						{
							implicitStaticState.AddStaticImport(line);
						}
						else
						if (line.Contains(".*")) // e.g. "import packageA.*;"
						{
							line = gUtil.ReplaceText(line, ".*", "", false, true);
							ScopeTypeNames.AddPackage(AliasTools.GetPreviousName(line.TrimEnd(';'), -1));
						}
						else
						if (line.IndexOf('.') > -1) // e.g. "import packageA.packageB.ClassOrInterfaceName;"
						{
							bool aliasAdded;
							SourceTools.AddImportAliases(line, decTypeOuterAliases, decTypeInnerAliases, out aliasAdded);
						}
						break;
					case SourceTools.HeaderKind.PackageStatement:
						{
							string packageName = SourceTools.GetPackageName(line);
							Inheritance.Instance.SetPackage(packageName);
							// A new package closes the previous one in OuterAcknowledgement and,
							// when a using-namespace action is active, in UsingNamespaceMgr.
							OuterAcknowledgement.Instance.ClosePackage(packageName);
							if (UsingNamespaceMgr.CurrAction != UsingNamespaceMgr.UsingNamespaceActions.None)
								UsingNamespaceMgr.CloseNamespace(packageName);

							// Aliases belong to one package, so both maps start empty for the
							// next.
							decTypeOuterAliases.Clear();
							decTypeInnerAliases.Clear();
						}
						break;
				}
			}
			catch
			{
			}
		}
	}
	finally
	{
		// Runs on normal end, on early return for an abort, and on exceptions, so FullLine never
		// keeps a stale line.
		gCurrentInputLine.FullLine = "";

		if (isDebugMode)
			Options.DisplayDebugOutput(errorFileName, (System.Environment.TickCount - beginTime), "ASIP");
	}
}

private static void FeatureSwap(string typeWithArgs, string baseName, string typeName)
{
	// Acts only while the current type is an interface, and never when the base named in extends
	// is the interface itself. Any failed lookup ends the call without change.
	UserDefinedType currentClass = OuterAcknowledgement.Instance.CurrentClass;
	if (currentClass == null || currentClass.TypeOrigin != ClassType.InterfaceType)
		return;

	if (currentClass.PackageAndTypeName == baseName)
		return;
	// The bare type name is turned into an id, added to TypeNameIDs if new, so the base interface
	// can be looked up by full name and id.
	int tid = TypeNameIDs.KeyToIdWithAdd(typeName);

	UserDefinedType typeInterface = OuterAcknowledgement.Instance.FindChildTypeFromParentFullNameIDAndName(typeWithArgs, tid);
	if (typeInterface == null)
		return;

	string packageName = Inheritance.Instance.PackageName;
	string outerTypeName = Inheritance.Instance.OuterTypeName;
	// Copies the base interface's members into the current interface, using the current package
	// and outer type names.
	OuterAcknowledgement.Instance.DuplicateType(typeInterface.Members, null, currentClass.PackageAndTypeName, currentClass.Name, outerTypeName, packageName);
}

public static bool NoAccessCode(string line)
{
	// Checks the snippet line by line and returns as soon as one line decides the result. Lines of
	// one character or fewer, comment lines and undecided lines are passed over, so empty input
	// returns true.
	System.Collections.Generic.List<string> l = gUtil.SplitLines(line);
	for (int i = 0; i < l.Count; i++)
	{
		string s = l[i].Trim();
		if (s.Length > 1)
		{
			// A line starting with '[' returns false at once.
			if (s[0] == '[')
				return false;
			else
			if (!Extensions.StartsWith(s, CommentTools.CommentStart))
			{
				// Anonymous class declarations return false. Expression statements and lines
				// starting with "var " return true.
				if (SourceTools.IsAnonymousClassDeclaration(s))
					return false;
				else
				if (SourceTools.IsExpressionStatement(s))
					return true;
				else
				if (Extensions.StartsWith(s, "var "))
					return true;
				else
				{
					string comment;
					CommentTools.PrepareForUse(ref s, out comment);
					SourceTools.HeaderKind kind = SourceTools.GetHeaderKind(s, LineTools.IsFollowedByBlock(s, l, i), "");
					// Fields decide the result only when they carry static or volatile, which
					// returns false; any other non-None header kind also returns false.
					if (kind == SourceTools.HeaderKind.FieldDeclaration)
					{
						if (gUtil.Find(s, gLanguage.StaticModifier, 0, true) > -1 || gUtil.Find(s, "volatile", 0, true) > -1)
							return false;
					}
					else
					if (kind != SourceTools.HeaderKind.None)
						return false;
				}
			}
		}
	}

	return true;
}
}

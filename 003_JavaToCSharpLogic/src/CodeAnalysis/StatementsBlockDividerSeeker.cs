/// <summary>
/// Tracks inherited and nested type members for the type currently being converted, and rewrites
/// Java code text for nested types. Lookups read dictionaries held by the base class: _g1597 maps a
/// type name to its GenericTypeInfo members, a second dictionary maps a type name to its
/// NestedTypeInfo members, and _g1598 maps a type name to its constants. _g1099 and _g1100 copy
/// members into the entry for the current top-level type. The lookup methods then read those
/// entries. The text methods do three jobs: they map type names while leaving the class header
/// alone, turn qualified ".this" into outerInstance chains, and turn "x.new T(...)" into "new T(x,
/// ...)". _g1087 fills a namespace set that _g1088 reads, and the reset override clears it.
/// </summary>
internal abstract class Copyright_LorriVik_g1081 : _g1592
{
	/// <summary>
	/// Clears the namespace set before the base reset runs, so names registered for one file are
	/// not seen by _g1088 when the next file is processed.
	/// </summary>
	public override void Copyright_LorriVik_g26()
	{
		_namespaceNamesInUse.Clear();
		base.Copyright_LorriVik_g26();
	}

	/// <summary>
	/// Holds the names registered by _g1087, each prefixed with the top-level type name when one
	/// exists. Being a HashSet, registering the same name twice keeps a single entry.
	/// </summary>
	private readonly System.Collections.Generic.HashSet<string> _namespaceNamesInUse = new System.Collections.Generic.HashSet<string>();

	/// <summary>
	/// Returns the stored list for an exact key match. It returns null, not an empty list, when the
	/// dictionary is empty or the key is absent, so callers must check for null.
	/// </summary>
	public System.Collections.Generic.IReadOnlyList<Copyright_LorriVik_g2351> _g1083(string typeName)
	{
		System.Collections.Generic.List<Copyright_LorriVik_g2351> constants;
		if (_g1598.Count > 0 && _g1598.TryGetValue(typeName, out constants))
		{
			return constants;
		}
		return null;
	}

	/// <summary>
	/// Builds a new list of the non-static members of every _g1597 entry whose key matches the type
	/// name under the DataTypeHelperClass comparison. Several keys can match, so members of more
	/// than one entry may be combined. When nothing matches, the result is an empty list rather
	/// than null.
	/// </summary>
	public System.Collections.Generic.IReadOnlyList<GenericTypeInfo> _g1084(string typeName)
	{
		string parameterString;
		if (typeName.IndexOf('<') > -1)
		{ // typeArgs being included in parameter declarations does occur in code, such as in the case of the return type for a generic method.
			parameterString = IdentifierHelper.Copyright_LorriVik_g931(typeName, 0); // We don't need the typeArgs.
		}
		else
		{
			parameterString = typeName;
		}

		System.Collections.Generic.List<GenericTypeInfo> interfaceMemberList = new System.Collections.Generic.List<GenericTypeInfo>();
		foreach (string interfaceType in _g1597.Keys)
		{
			if (JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(parameterString, interfaceType))
			{
				foreach (GenericTypeInfo member in _g1597[interfaceType])
				{
					if (!member.IsStatic)
					{
						interfaceMemberList.Add(member);
					}
				}
			}
		}
		return interfaceMemberList;
	}

	/// <summary>
	/// Mirrors _g1084, but reads the NestedTypeInfo dictionary. It returns a new list of the
	/// non-static members of every matching key, and an empty list when no key matches.
	/// </summary>
	public System.Collections.Generic.IReadOnlyList<NestedTypeInfo> _g1085(string typeName)
	{
		string parameterString;
		if (typeName.IndexOf('<') > -1)
		{ // typeArgs being included in parameter declarations does occur in code, such as in the case of the return type for a generic method.
			parameterString = IdentifierHelper.Copyright_LorriVik_g931(typeName, 0); // We don't need the typeArgs.
		}
		else
		{
			parameterString = typeName;
		}

		System.Collections.Generic.List<NestedTypeInfo> classMemberList = new System.Collections.Generic.List<NestedTypeInfo>();
		foreach (string classType in Copyright_LorriVik_g1596.Keys)
		{
			if (JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(parameterString, classType))
			{
				foreach (NestedTypeInfo member in Copyright_LorriVik_g1596[classType])
				{
					if (!member.IsStatic)
					{
						classMemberList.Add(member);
					}
				}
			}
		}
		return classMemberList;
	}

	/// <summary>
	/// The order of checks decides the result. If the lookup reports the name in collections from
	/// this file or another file, the answer is false even when a member was found. Otherwise a
	/// found member answers with its IsMarked flag. With no member, the answer falls back to
	/// whether _g1088 treats the name as a nested, qualified type.
	/// </summary>
	public bool Copyright_LorriVik_g1086(string typeName)
	{
		bool collectionsFromCurrentFile, collectionsFromOtherFile;
		NestedTypeInfo member = _g1684(typeName, out collectionsFromCurrentFile, out collectionsFromOtherFile);
		if (collectionsFromCurrentFile || collectionsFromOtherFile)
		{
			return false;
		}
		if (member != null)
		{
			return member.IsMarked;
		}
		if (_g1088(typeName)) // it's a nested class
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Prefixes the namespace name with the current top-level type name when that name is
	/// non-empty. For example, top-level "Outer" and namespace "util" store "Outer.util", while an
	/// empty top-level name stores "util" as given.
	/// </summary>
	public void _g1087(string namespaceName)
	{
		string topLevelType = Copyright_LorriVik_g2331._g2332._g1433;
		if (topLevelType.Length > 0)
		{
			_namespaceNamesInUse.Add(topLevelType + "." + namespaceName);
		}
		else
		{
			_namespaceNamesInUse.Add(namespaceName);
		}
	}

	/// <summary>
	/// Unqualified names and names for which _g1629 is true are rejected first. After that, the
	/// first registered name that qualifies the type by exactly one more segment makes the result
	/// true.
	/// </summary>
	public bool _g1088(string typeName)
	{
		if (typeName.IndexOf('.') == -1)
		{ // the type is not qualified (and therefore can't be nested)
			return false;
		}
		if (_g1629(typeName))
		{
			return false;
		}
		if (IdentifierHelper.Copyright_LorriVik_g926(typeName))
		{
			foreach (string namespaceName in _namespaceNamesInUse)
			{
				string nameSpace = _g1688._g1739(namespaceName);
				int indexOfNameSpace = StringHelper._g1562(typeName, (nameSpace + "."), 0, true);
				// If there is only one '.' after the namespace, all is okay: we haven't carried past the namespace name
				if (indexOfNameSpace > -1 && typeName.LastIndexOf('.') == indexOfNameSpace + nameSpace.Length)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Replaces each key of typeMapping with its value. Code containing "enum" is left untouched.
	/// "class" is searched before "interface", so the first keyword found decides where the
	/// declaration header ends.
	/// </summary>
	public void _g1089(ref string code, System.Collections.Generic.IReadOnlyDictionary<string, string> typeMapping)
	{ // for nested types
		if (typeMapping.Count == 0)
		{ // No type name changes are needed.
			return;
		}

		if (StringHelper._g1565(code, "enum", 0, true) > -1)
		{
			return;
		}

		string classOrInterface = "";
		int indexOfClassOrInterface = StringHelper._g1565(code, "class", 0, true);
		if (indexOfClassOrInterface > -1)
		{
			classOrInterface = "class";
		}
		else
		{
			indexOfClassOrInterface = StringHelper._g1565(code, "interface", 0, true);
			if (indexOfClassOrInterface > -1)
			{
				classOrInterface = "interface";
			}
		}
		if (indexOfClassOrInterface > -1)
		{ // This is in a declaration of a class or interface, which we don't want to modify the type name of.
			// This is the position just past the keyword. The identifier read from here is the
			// declared type name.
			int indexOfFormerType = (indexOfClassOrInterface + classOrInterface.Length);
			if (indexOfFormerType < code.Length)
			{
				string formerType = IdentifierHelper.Copyright_LorriVik_g931(code, indexOfFormerType);
				if (formerType.Length > 0)
				{
					// This marks the split point just after the declared name. If nothing follows
					// the name, the code is returned unchanged and no mapping is applied.
					int indexOfParameterOrBase = StringExtensions._g1502(code, formerType, indexOfFormerType) + formerType.Length;
					if (indexOfParameterOrBase < code.Length)
					{
						// The declaration part is left out of the search and replacement operations.
						string classDeclaration = code.Substring(0, indexOfParameterOrBase);
						string generalCode = code.Substring(indexOfParameterOrBase);

						foreach (string formerTypeKey in typeMapping.Keys)
						{
							// Every key is applied in turn to the text after the header. A later
							// key can therefore match text produced by an earlier replacement.
							generalCode = StringHelper._g1558(generalCode, formerTypeKey, typeMapping[formerTypeKey], true, true);
						}

						code = classDeclaration + generalCode;
					}
				}
			}
		}
		else
		{
			foreach (string formerTypeKey in typeMapping.Keys)
			{
				int indexOfType = -1;
				// Each search resumes one character past the previous match. Replacements are made
				// only where IsUsedAsType returns false for that position.
				while ((indexOfType = StringHelper._g1565(code, formerTypeKey, indexOfType + 1, true)) > -1)
				{
					if (!JavaToCSharpLogic.DataTypeHelperClass.IsUsedAsType(code, indexOfType, formerTypeKey, false))
					{
						code = StringExtensions.Copyright_LorriVik_g1496(code, indexOfType, formerTypeKey.Length, typeMapping[formerTypeKey]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Works in the opposite direction to _g1089: each mapped value is replaced by its key. For
	/// example, key "Node" with value "Outer.Node" turns "Outer.Node" back into "Node". When _g57
	/// is set, "Outer::Node" is turned back as well. The "namespace" early return and the "struct"
	/// header search apply only when _g56 is set.
	/// </summary>
	public void _g1090(ref string code, System.Collections.Generic.IReadOnlyDictionary<string, string> typeMapping)
	{
		if (typeMapping.Count == 0)
		{ // No type name changes are needed.
			return;
		}

		if (ProductInfo.Copyright_LorriVik_g56 && StringHelper._g1565(code, "namespace", 0, true) > -1)
		{
			return;
		}

		if (StringHelper._g1565(code, "enum", 0, true) > -1)
		{
			return;
		}

		string classOrInterface = "";
		int indexOfClassOrInterface = StringHelper._g1565(code, "class", 0, true);
		if (indexOfClassOrInterface > -1)
		{
			classOrInterface = "class";
		}
		else
		{
			indexOfClassOrInterface = StringHelper._g1565(code, "interface", 0, true);
			if (indexOfClassOrInterface > -1)
			{
				classOrInterface = "interface";
			}
			else if (ProductInfo.Copyright_LorriVik_g56)
			{
				indexOfClassOrInterface = StringHelper._g1565(code, "struct", 0, true);
				if (indexOfClassOrInterface > -1)
				{
					classOrInterface = "struct";
				}
			}
		}
		if (indexOfClassOrInterface > -1)
		{ // This is in a declaration of a class or interface, which we don't want to modify the type name of.
			int indexOfFormerType = (indexOfClassOrInterface + classOrInterface.Length);
			if (indexOfFormerType < code.Length)
			{
				string formerType = IdentifierHelper.Copyright_LorriVik_g931(code, indexOfFormerType);
				if (formerType.Length > 0)
				{
					int indexOfParameterOrBase = StringExtensions._g1502(code, formerType, indexOfFormerType) + formerType.Length;
					if (indexOfParameterOrBase < code.Length)
					{
						// The declaration part is left out of the search and replacement operations.
						string classDeclaration = code.Substring(0, indexOfParameterOrBase);
						string generalCode = code.Substring(indexOfParameterOrBase);

						foreach (string formerTypeKey in typeMapping.Keys)
						{
							// The dotted form of the value is replaced first. The "::" form is
							// tried afterwards, only under _g57.
							generalCode = StringHelper._g1558(generalCode, typeMapping[formerTypeKey], formerTypeKey, true, true);
							if (ProductInfo._g57)
							{
								generalCode = StringHelper._g1558(generalCode, typeMapping[formerTypeKey].Replace(".", "::"), formerTypeKey, true, true);
							}
						}

						code = classDeclaration + generalCode;
					}
				}
			}
		}
		else
		{
			foreach (string formerTypeKey in typeMapping.Keys)
			{
				code = StringHelper._g1558(code, typeMapping[formerTypeKey], formerTypeKey, true, true);
				if (ProductInfo._g57)
				{
					code = StringHelper._g1558(code, typeMapping[formerTypeKey].Replace(".", "::"), formerTypeKey, true, true);
				}
			}
		}
	}

	/// <summary>
	/// For each ".this", the word before it is looked up in the current class name (_g1425)
	/// followed by '.'. The number of periods from that match to the end of the class name gives
	/// the depth of the outerInstance chain. With class "A.B.C", "B.this" becomes "outerInstance",
	/// or "outerInstance.outerInstance" when loop is true. "A.this" becomes two links, or three
	/// when loop is true. Words not found in the class name are left as they are.
	/// </summary>
	public void Copyright_LorriVik_g1091(ref string code, bool loop)
	{
		int indexOfThisKeyWord = -1;
		while ((indexOfThisKeyWord = StringHelper._g1562(code, ".this", indexOfThisKeyWord + 1, true)) > -1)
		{
			// When AppCore._g43 is set, the method returns at once and leaves any rewrites already
			// made in place.
			if (AppCore._g43)
			{
				return;
			}

			string instanceName = _g1688._g1753(code, indexOfThisKeyWord, Copyright_LorriVik_g1686.None).Trim();
			int indexOfInstanceName = StringExtensions._g1507(code, instanceName, indexOfThisKeyWord);
			string className = Copyright_LorriVik_g2331._g2332._g1425;
			int indexOfClassName = StringHelper._g1562(className, (instanceName + "."), 0, true);
			if (indexOfClassName > -1)
			{
				// Counts the periods from the start of the matched name to the end of the class
				// name.
				int numberOfPeriods = StringHelper.CountChar(className.Substring(indexOfClassName), '.');
				if (numberOfPeriods > 0)
				{
					int indexAfterThis = (indexOfThisKeyWord + ".this".Length);
					string newOuterReference;
					if (numberOfPeriods == 1)
					{
						if (loop)
						{
							newOuterReference = "outerInstance.outerInstance";
						}
						else
						{
							newOuterReference = "outerInstance";
						}
					}
					else if (loop)
					{
						newOuterReference = StringHelper.Repeat(numberOfPeriods + 1, "outerInstance.").TrimEnd('.');
					}
					else
					{
						newOuterReference = StringHelper.Repeat(numberOfPeriods, "outerInstance.").TrimEnd('.');
					}

					// The replaced span runs from the start of the instance name to just past
					// ".this", so "B.this" is replaced as a whole.
					code = StringExtensions.Copyright_LorriVik_g1496(code, indexOfInstanceName, (indexAfterThis - indexOfInstanceName), newOuterReference);
				}
			}
		}
	}

	/// <summary>
	/// Runs in two phases. The first starts at the current top-level type and walks outward one
	/// segment at a time, adding outer-instance arguments to constructor calls of that type and its
	/// parents, with the depth rising by one per step. The second phase rewrites every "x.new
	/// T(...)" form into "new T(x, ...)".
	/// </summary>
	public void _g1092(ref string code, bool isInMethod)
	{
		string className = Copyright_LorriVik_g2331._g2332._g1433;
		int numPeriods = 1;
		while (className.Length > 0)
		{
			if (AppCore._g43)
			{
				return;
			}

			// A name unknown to _g1613 ends the outward walk. This also ends it when the walk
			// reaches the outermost type.
			EnumTypeInfo innerType = _g1613(className);
			if (innerType == null)
			{
				break;
			}

			AddOuterInstanceArguments(ref code, className, numPeriods, isInMethod);

			foreach (EnumTypeInfo parent in _g1685(innerType))
			{
				AddOuterInstanceArguments(ref code, parent._g1459, numPeriods, isInMethod);
			}

			// The walk continues outward only while _g1469 is true for the type just handled.
			if (innerType._g1469 == false)
			{
				break;
			}

			int indexOfPreviousPeriod = className.LastIndexOf('.');
			if (indexOfPreviousPeriod <= -1)
			{
				break;
			}

			className = className.Substring(0, indexOfPreviousPeriod);
			numPeriods++;
		}

		// Check each instance of typeName.new - new type instances that are created with outerTypeInstance.new
		int indexOfInstance = -1;
		while ((indexOfInstance = StringHelper._g1562(code, ".new", indexOfInstance + 1, true)) > -1)
		{
			if (AppCore._g43)
			{
				return;
			}

			string typeName = _g1688._g1753(code, indexOfInstance, Copyright_LorriVik_g1686.None).Trim();
			string noQualifiersName = JavaToCSharpLogic.DataTypeHelperClass.GetDataType(typeName, false);
			// Outside a method every ".new" is rewritten. Inside a method it is rewritten only
			// when GetDataType yields a non-empty name for the instance expression.
			if (isInMethod == false || noQualifiersName.Length > 0)
			{
				int indexOfTypeName = StringExtensions._g1507(code, typeName, indexOfInstance);
				// Remove the instance typeName and the period before new.
				code = code.Remove(indexOfTypeName, (typeName.Length + 1));

				// Insert the outer object instance name as the first argument.
				int indexOfNewKeyword = StringExtensions._g1502(code, "new", indexOfTypeName);
				string typeNameAfterNew = IdentifierHelper.Copyright_LorriVik_g931(code, (indexOfNewKeyword + "new".Length));
				if (typeNameAfterNew.Length > 0)
				{
					int indexOfTypeAfterNew = StringExtensions._g1502(code, typeNameAfterNew, (indexOfNewKeyword + "new".Length));
					int indexOfParameterList = (indexOfTypeAfterNew + typeNameAfterNew.Length);

					int indexOfOpenParen = -1;
					char charAfterTypeName = StringHelper.NextNonWhitespaceChar(code, indexOfParameterList);
					// Type arguments are skipped using the matching close angle found by _g130.
					// The argument list is used only when '(' follows that close angle.
					if (charAfterTypeName == '<')
					{ // The type name has type arguments
						int indexOfTypeArgs = code.IndexOf('<', indexOfParameterList);
						int indexOfCloseAngle = PatternMatchingHelperMethods._g130(code, indexOfTypeArgs);
						if (indexOfCloseAngle > -1 && StringHelper.NextNonWhitespaceChar(code, (indexOfCloseAngle + 1)) == '(')
						{
							indexOfOpenParen = code.IndexOf('(', indexOfCloseAngle + 1);
						}
					}
					else if (charAfterTypeName == '(')
					{
						indexOfOpenParen = code.IndexOf('(', indexOfParameterList);
					}

					if (indexOfOpenParen > -1)
					{
						int indexOfCloseParen = PatternMatchingHelperMethods.FindClosingBracket(code, indexOfOpenParen);
						if (indexOfCloseParen > -1)
						{
							// _g109 yields the text between the parentheses. An empty list gets
							// the instance alone: "o.new Inner()" becomes "new Inner(o)", while
							// "o.new Inner(5)" becomes "new Inner(o, 5)".
							if (PatternMatchingHelperMethods._g109(code, indexOfOpenParen, indexOfCloseParen).Length == 0)
							{
								code = code.Insert(indexOfOpenParen + 1, typeName);
							}
							else
							{
								code = code.Insert(indexOfOpenParen + 1, typeName + ", ");
							}
						}

						// The qualifier is inserted at indexOfTypeAfterNew. This position is still
						// valid because the argument insertion happened further to the right.
						if (typeNameAfterNew.IndexOf('.') == -1 && StringExtensions._g1498(typeNameAfterNew, noQualifiersName) == false)
						{ // only when it's not a nested type
							if (ProductInfo._g57)
							{
								code = code.Insert(indexOfTypeAfterNew, noQualifiersName + "::");
							}
							else
							{
								code = code.Insert(indexOfTypeAfterNew, noQualifiersName + ".");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// For each name in innerType._g1470, scans every occurrence of Keywords._g1138. Where the
	/// identifier that follows matches typeName + "." + that name and is followed by '(', the outer
	/// reference is inserted as the first argument. A call whose arguments already begin with
	/// "outerInstance" is skipped, so running the method twice does not add the argument twice.
	/// </summary>
	private void AddOuterInstanceArguments(ref string code, string typeName, int numPeriods, bool isInMethod)
	{
		EnumTypeInfo innerType = _g1614(typeName);
		if (innerType == null)
		{ // The inner type was never instantiated.
			return;
		}

		foreach (string constructorInstanceName in innerType._g1470)
		{
			int indexOfInstance = -1;
			while ((indexOfInstance = StringHelper._g1565(code, Keywords._g1138, indexOfInstance + 1, true)) > -1)
			{
				if (AppCore._g43)
				{
					return;
				}

				// get the instance name
				int indexAfterNew = indexOfInstance + Keywords._g1138.Length;
				string instanceName = IdentifierHelper.Copyright_LorriVik_g931(code, indexAfterNew);
				int indexOfInstanceName = StringExtensions._g1502(code, instanceName, indexOfInstance) + instanceName.Length;
				// If the identifier ends at the end of the code, no argument list can follow, so
				// scanning for this name stops.
				if (indexOfInstanceName == code.Length)
				{
					break;
				}

				if (JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(instanceName, (typeName + "." + constructorInstanceName)))
				{
					char charAfterInstance = StringHelper.NextNonWhitespaceChar(code, indexOfInstanceName);
					if (charAfterInstance == '<')
					{
						int indexOfTypeArgs = code.IndexOf('<', indexOfInstanceName);
						int indexOfCloseAngle = PatternMatchingHelperMethods._g130(code, indexOfTypeArgs);
						// An unclosed type argument list, or one closing on the last character,
						// stops scanning for this name.
						if (indexOfCloseAngle == -1 || indexOfCloseAngle == code.Length - 1)
						{
							break;
						}
						else
						{
							indexOfInstanceName = (indexOfCloseAngle + 1);
							charAfterInstance = StringHelper.NextNonWhitespaceChar(code, (indexOfCloseAngle + 1));
						}
					}

					if (charAfterInstance == '(')
					{
						int indexOfOpenParen = code.IndexOf('(', indexOfInstanceName);
						if (StringHelper._g1539(code.Substring(indexOfOpenParen), 1, "outerInstance", true, true) == false)
						{
							string outerReference;
							// At depth 1 the reference is "outerInstance" inside a method and
							// Keywords._g1140 outside one. For deeper levels, a method uses
							// numPeriods links and other code uses one fewer. For example,
							// numPeriods 3 gives three "outerInstance" links in a method and two
							// outside.
							if (numPeriods == 1)
							{
								if (isInMethod)
								{
									outerReference = "outerInstance";
								}
								else
								{
									outerReference = Keywords._g1140;
								}
							}
							else
							{
								if (isInMethod)
								{
									outerReference = StringHelper.Repeat(numPeriods, "outerInstance.").TrimEnd('.');
								}
								else
								{
									outerReference = StringHelper.Repeat((numPeriods - 1), "outerInstance.").TrimEnd('.');
								}
							}

							if (PatternMatchingHelperMethods._g109(code, indexOfOpenParen).Length == 0)
							{
								code = code.Insert((indexOfOpenParen + 1), outerReference);
							}
							else
							{
								code = code.Insert((indexOfOpenParen + 1), (outerReference + ", "));
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Answers whether the code creates an instance. The first check looks for any root-type
	/// constructor call, either qualified by the top-level name or unqualified and followed (after
	/// any type arguments) by '('. The second check looks for any "x.new T(...)" with a balanced
	/// argument list. Because code is a plain string parameter, the Remove below changes only the
	/// local copy, not the caller's text.
	/// </summary>
	public bool _g1094(string code)
	{
		EnumTypeInfo rootType = Copyright_LorriVik_g1611;
		if (rootType != null)
		{
			foreach (string constructorName in rootType._g1470)
			{
				if ((StringHelper._g1562(code, Keywords._g1138 + " " + Copyright_LorriVik_g2331._g2332._g1433 + "." + constructorName, 0, true) > -1))
				{
					return true;
				}

				int indexOfInstance = -1;
				while ((indexOfInstance = StringHelper._g1565(code, (Keywords._g1138 + " " + constructorName), indexOfInstance + 1, true)) > -1)
				{
					if (AppCore._g43)
					{
						return false;
					}

					// This offset assumes exactly one space after the keyword, matching the text
					// that was searched for.
					int indexAfterNew = indexOfInstance + Keywords._g1138.Length + " ".Length + constructorName.Length;
					if (indexAfterNew == code.Length)
					{
						break;
					}

					char charAfterInstance = StringHelper.NextNonWhitespaceChar(code, indexAfterNew);
					if (charAfterInstance == '<')
					{
						// pass any typeArgs
						int indexOfTypeArgs = code.IndexOf('<', indexAfterNew);
						int indexOfCloseAngle = PatternMatchingHelperMethods._g130(code, indexOfTypeArgs);
						if (indexOfCloseAngle == -1 || indexOfCloseAngle == code.Length - 1)
						{
							break;
						}
						else
						{
							indexAfterNew = (indexOfCloseAngle + 1);
							charAfterInstance = StringHelper.NextNonWhitespaceChar(code, (indexOfCloseAngle + 1));
						}
					}

					if (charAfterInstance == '(')
					{
						return true;
					}
				}
			}
		}

		// Check for an instance created with typeName.new anywhere in the code.
		int indexOfInstance2 = -1;
		// This repeats the ".new" parsing of _g1092, but only confirms that a closing parenthesis
		// exists. It does not insert anything.
		while ((indexOfInstance2 = StringHelper._g1562(code, ".new", indexOfInstance2 + 1, true)) > -1)
		{
			if (AppCore._g43)
			{
				return false;
			}

			string typeName = _g1688._g1753(code, indexOfInstance2, Copyright_LorriVik_g1686.None).Trim();
			int indexOfTypeName = StringExtensions._g1507(code, typeName, indexOfInstance2);

			// Remove the instance typeName and the period before new.
			code = code.Remove(indexOfTypeName, (typeName.Length + 1));

			int indexOfNewKeyword = StringExtensions._g1502(code, "new", indexOfTypeName);
			string typeNameAfterNew = IdentifierHelper.Copyright_LorriVik_g931(code, (indexOfNewKeyword + "new".Length));
			if (typeNameAfterNew.Length > 0)
			{
				int indexOfTypeAfterNew = StringExtensions._g1502(code, typeNameAfterNew, (indexOfNewKeyword + "new".Length));
				int indexAfterNew = (indexOfTypeAfterNew + typeNameAfterNew.Length);
				int indexOfOpenParen = -1;
				char charAfterTypeName = StringHelper.NextNonWhitespaceChar(code, indexAfterNew);
				if (charAfterTypeName == '<')
				{ // The type name has type arguments
					int indexOfTypeArgs = code.IndexOf('<', indexAfterNew);
					int indexOfCloseAngle = PatternMatchingHelperMethods._g130(code, indexOfTypeArgs);
					if (indexOfCloseAngle > -1 && StringHelper.NextNonWhitespaceChar(code, (indexOfCloseAngle + 1)) == '(')
					{
						indexOfOpenParen = code.IndexOf('(', indexOfCloseAngle + 1);
					}
				}
				else if (charAfterTypeName == '(')
				{
					indexOfOpenParen = code.IndexOf('(', indexAfterNew);
				}

				if (indexOfOpenParen > -1)
				{
					int indexOfCloseParen = PatternMatchingHelperMethods.FindClosingBracket(code, indexOfOpenParen);
					if (indexOfCloseParen > -1)
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// True only when _g1613 resolves the type and its _g1458 collection is non-null and non-empty.
	/// </summary>
	public bool _g1095(string typeName)
	{
		EnumTypeInfo innerType = _g1613(typeName);
		return (innerType != null && innerType._g1458 != null && innerType._g1458.Count > 0);
	}

	/// <summary>
	/// For each member of _g1594, only the first statement from startIndex that contains the
	/// member's TypeName is examined. Statements that are empty, or flagged by _g1498 against
	/// CommentConstants._g142, are passed over. A name preceded by ']', by a generic close whose
	/// opening word is not a Java keyword, or by a non-keyword word ends the search for that member
	/// without adding it. The return value also counts entries already in the list before the call.
	/// </summary>
	public bool Copyright_LorriVik_g1096(System.Collections.Generic.List<string> statements, int startIndex, System.Collections.Generic.List<NestedTypeInfo> skippedMethodInvocations)
	{
		foreach (NestedTypeInfo member in _g1594)
		{
			for (int j = startIndex; j < statements.Count; j++)
			{
				string statement = statements[j].Trim();
				if (statement.Length == 0 || StringExtensions._g1498(statement, CommentConstants._g142))
				{
					continue;
				}
				int indexOfMethod;
				if ((indexOfMethod = StringHelper._g1565(statement, member.TypeName, 0, true)) > -1)
				{ // found the method name
					if (indexOfMethod > 0)
					{
						// Looks at the nearest non-whitespace character before the name to judge
						// whether the name is declared here or invoked.
						char charBeforeMethodName = StringHelper.PreviousNonWhitespaceChar(statement, indexOfMethod - 1);
						if (charBeforeMethodName == ']')
						{
							break;
						}
						else if (charBeforeMethodName == '>')
						{
							int indexOfCloseAngle = statement.LastIndexOf('>', (indexOfMethod - 1));
							int indexOfMatchingOpenAngle = PatternMatchingHelperMethods.FindOpeningGenericBracket(statement, indexOfCloseAngle);
							if (indexOfMatchingOpenAngle > 0)
							{
								string wordBeforeOpenAngle = IdentifierHelper._g928(statement.Substring(0, indexOfMatchingOpenAngle), -1);
								// For example, in "Map<K,V> name(...)" the word before '<' is
								// "Map", which is not a keyword, so the member is treated as
								// declared here and not invoked.
								if (wordBeforeOpenAngle.Length > 0 && Keywords.IsJavaKeyword(wordBeforeOpenAngle) == false)
								{
									break;
								}
							}
						}
						else
						{ // The preceding word can decide whether this is a method invocation.
							string wordBeforeMethodName = IdentifierHelper._g928(statement.Substring(0, indexOfMethod), -1);
							if (wordBeforeMethodName.Length > 0)
							{
								if (Keywords.IsJavaKeyword(wordBeforeMethodName) == false)
								{
									break;
								}
							}
						}
					}

					// A confirmed invocation adds the member once and stops scanning for it, so
					// each member appears at most once per call.
					if (MemberReferenceMatcher._g1159(statement, member.TypeName, indexOfMethod, false, false))
					{
						skippedMethodInvocations.Add(member);
						break;
					}
				}
			}
		}

		return skippedMethodInvocations.Count > 0;
	}

	/// <summary>
	/// Reads the parent list after CSharpConstants._g557, but only when _g119 does not place that
	/// keyword inside angle brackets. It splits the list on commas and records each parent on the
	/// root type. Each record holds the transformed name, the original name, the full name built
	/// from the type argument count, and the type arguments. Nothing happens when there is no root
	/// type.
	/// </summary>
	public void _g1097(string declaration)
	{
		EnumTypeInfo rootType = Copyright_LorriVik_g1611;
		if (rootType == null)
		{
			return;
		}
		int indexOfExtends = StringHelper._g1565(declaration, CSharpConstants._g557, 0, true);
		if (indexOfExtends > -1 && PatternMatchingHelperMethods._g119(declaration, indexOfExtends, BracketType.Angle) == false)
		{
			var parents = StringHelper._g1559(declaration.Substring(indexOfExtends + CSharpConstants._g557.Length).Trim(), ',', false);
			foreach (string parent in parents)
			{
				string parentName, typeArgs;
				_g1688.Copyright_LorriVik_g1731(parent.Trim(), out parentName, out typeArgs);

				string parentNameToUse = _g1688._g1739(parentName);

				string constructor = JavaToCSharpLogic.DataTypeHelperClass.GetFullTypeName(parentName, GenericTypeHelper.CountTypeArguments(typeArgs));

				_g424 implemented = new _g424(parentNameToUse, parentName, constructor, typeArgs);
				rootType.Copyright_LorriVik_g1476(implemented);
			}
		}
	}

	/// <summary>
	/// Returns the stored member list itself, not a copy. It does so only when the instance
	/// resolves, its type kind is InterfaceType, and _g1597 has an entry for that type. Otherwise
	/// it returns null.
	/// </summary>
	public System.Collections.Generic.IReadOnlyList<GenericTypeInfo> _g1098(string instanceName)
	{
		EnumTypeInfo instanceData;
		if (_g1615(instanceName, out instanceData) && instanceData.Copyright_LorriVik_g1396 == _g160.InterfaceType && _g1597.ContainsKey(instanceData._g1459))
		{
			return _g1597[instanceData._g1459];
		}

		return null;
	}

	/// <summary>
	/// Copies the inherited members of typeName into the entries of the current top-level type.
	/// Constants come first, then interface members. Each copy records where it came from:
	/// typeNestForm "Outer", an empty namespaceForm and sourceName "Base" give "Outer.Base". Empty
	/// parts are left out of the string. Nothing is copied when _g1615 rejects the type with the
	/// given argument count.
	/// </summary>
	public void _g1099(string typeName, System.Collections.Generic.IReadOnlyList<string> extendedTypeArguments, string sourceName, int sourceIndex, string namespaceForm, string typeNestForm)
	{
		int typeArgCount = (extendedTypeArguments == null ? 0 : extendedTypeArguments.Count);

		// first get constants
		if (!_g1615(typeName, typeArgCount))
		{
			return;
		}

		string objectClass = Copyright_LorriVik_g2331._g2332._g1433;
		System.Collections.Generic.List<NestedTypeInfo> extendsImplementsConsts;
		if (Copyright_LorriVik_g1596.TryGetValue(typeName, out extendsImplementsConsts))
		{
			foreach (NestedTypeInfo constStruct in extendsImplementsConsts)
			{
				string saveFromPart = (typeNestForm.Length > 0 ? typeNestForm + "." : "") + (namespaceForm.Length > 0 ? namespaceForm + "." : "") + sourceName;
				NestedTypeInfo newConstStruct = NestedTypeInfo.CreateForOwner(constStruct, sourceName, sourceIndex, saveFromPart, typeName);

				// Only non-static, non-top-level constants are added. They are added only if
				// Contains finds no equal entry already present.
				if (!constStruct.IsStatic && !constStruct.IsTopLevel)
				{
					newConstStruct.RefreshConversionAttribute();
					Copyright_LorriVik_g1596.TryAdd(objectClass, new System.Collections.Generic.List<NestedTypeInfo>());
					if (!Copyright_LorriVik_g1596[objectClass].Contains(newConstStruct))
					{
						Copyright_LorriVik_g1596[objectClass].Add(newConstStruct);
					}
				}
			}
		}

		// now get members
		System.Collections.Generic.List<GenericTypeInfo> clonedInterfaceMembers;
		System.Collections.Generic.List<GenericTypeInfo> constructedInterfaceMembers;
		if (_g1597.TryGetValue(objectClass, out constructedInterfaceMembers))
		{
			// The snapshot is taken before any additions. Duplicate detection by declaration and
			// type arguments therefore compares against the members that existed before this call.
			// Members added during the loop are checked only by the later Contains test.
			clonedInterfaceMembers = new System.Collections.Generic.List<GenericTypeInfo>();
			clonedInterfaceMembers.AddRange(constructedInterfaceMembers);
		}
		else
		{
			clonedInterfaceMembers = null;
		}

		System.Collections.Generic.List<GenericTypeInfo> extendsImplementsInterfaceMembers;
		if (_g1597.TryGetValue(typeName, out extendsImplementsInterfaceMembers))
		{
			foreach (GenericTypeInfo member in extendsImplementsInterfaceMembers)
			{
				// Members with the declaration flag, static members and members marked _g2397 are
				// never copied.
				if (member.Declaration.ElvaLin_g411 == false && !member.IsStatic && !member._g2397)
				{
					if (clonedInterfaceMembers != null)
					{
						bool needToAdd = true;
						foreach (GenericTypeInfo constructedMember in clonedInterfaceMembers)
						{
							// Two members are treated as the same member when _g413, _g409 and the
							// type arguments (compared by _g1624) all match. In that case typeName
							// is recorded once in the existing member's OuterNames instead of
							// adding a copy.
							if (constructedMember.Declaration._g413 == member.Declaration._g413 && constructedMember.Declaration._g409 == member.Declaration._g409)
							{
								if (_g1624(constructedMember.TypeArguments, member.TypeArguments))
								{
									needToAdd = false;

									if (constructedMember.OuterNames.Contains(typeName))
									{
										break;
									}

									constructedMember.OuterNames.Add(typeName);
									break;
								}
							}
						}

						if (!needToAdd)
						{
							continue;
						}
					}

					string saveFromPart = (typeNestForm.Length > 0 ? typeNestForm + "." : "") + (namespaceForm.Length > 0 ? namespaceForm + "." : "") + sourceName;
					GenericTypeInfo newMember = GenericTypeInfo.CreateForOwner(member, sourceName, sourceIndex, saveFromPart, typeName);

					if (!member.IsStatic && !member.IsTopLevel)
					{
						if (newMember.Declaration._g410)
						{
							newMember.RefreshConversionAttribute();
						}

						// The copy's type arguments are reset before it is stored. The conversion
						// attribute is refreshed only when _g410 is set.
						newMember.ResetTypeArguments();

						System.Collections.Generic.List<GenericTypeInfo> members;
						if (_g1597.TryGetValue(objectClass, out members))
						{
							if (!members.Contains(newMember))
							{
								members.Add(newMember);
							}
						}
						else
						{
							_g1597.TryAdd(objectClass, new System.Collections.Generic.List<GenericTypeInfo>());
							_g1597[objectClass].Add(newMember);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// For each type argument that resolves and has members in _g1597, clones any member not
	/// already present under the current top-level type. A member counts as present when its _g409
	/// and its type arguments match. Each clone is retargeted to the current owner before being
	/// stored.
	/// </summary>
	public void _g1100(System.Collections.Generic.List<string> typeArgsList)
	{
		System.Collections.Generic.List<GenericTypeInfo> nonObjectCloneExistingMembers;
		if (_g1597.ContainsKey(Copyright_LorriVik_g2331._g2332._g1433))
		{
			// When the entry already exists, this is the stored list itself. Clones added for
			// earlier type arguments therefore count as present when later ones are checked.
			nonObjectCloneExistingMembers = _g1597[Copyright_LorriVik_g2331._g2332._g1433];
		}
		else
		{
			nonObjectCloneExistingMembers = null;
		}

		foreach (string typeArg in typeArgsList)
		{
			EnumTypeInfo typeInstanceData;
			if (_g1615(typeArg, out typeInstanceData) && _g1597.ContainsKey(typeInstanceData._g1459))
			{
				foreach (GenericTypeInfo typeArgMember in _g1597[typeInstanceData._g1459])
				{
					bool isAlreadyPresent = false;
					if (nonObjectCloneExistingMembers != null)
					{
						foreach (GenericTypeInfo constructedMember in nonObjectCloneExistingMembers)
						{
							if (constructedMember.Declaration._g409 == typeArgMember.Declaration._g409 && _g1624(constructedMember.TypeArguments, typeArgMember.TypeArguments))
							{
								isAlreadyPresent = true;
								break;
							}
						}
					}

					if (!isAlreadyPresent)
					{
						GenericTypeInfo clonedMember = typeArgMember.Clone;
						clonedMember.RetargetToCurrentOwner();
						string objectClassName = Copyright_LorriVik_g2331._g2332._g1433;
						_g1597.TryAdd(objectClassName, new System.Collections.Generic.List<GenericTypeInfo>());
						_g1597[objectClassName].Add(clonedMember);
					}
				}
			}
		}
	}
}

using System;
using System.Collections.Generic;

namespace Source.Convert;

internal sealed partial class DeclarationRegistry : Copyright_LorriVik_g1081 {
	/// <summary>
	/// Append-only list: AddNamespaceAlias does no duplicate check, and only NamespaceAliasExists
	/// reads it.
	/// </summary>
	private readonly List<string> namespaceAliases = new();
	/// <summary>
	/// Holds no duplicates and is kept longest first by AddPriorityNamespaceAlias, so
	/// AddPriorityNamespaceUsings tests and strips a longer alias before a shorter one.
	/// </summary>
	private readonly List<string> priorityNamespaceAliases = new();
	/// <summary>
	/// Returns the same single instance as Instance.
	/// </summary>
	public static DeclarationRegistry _g2332 => Instance;
	private DeclarationRegistry() { }
	public void RemoveHiddenItems() {
		// After RemoveAt, the next item shifts into the freed slot, so index-- makes the loop look
		// at it too. With nesting levels [-1, -1, 2], both hidden entries are removed and only the
		// last one stays.
		for(int index = 0; index < _g1594.Count; index++) {
			if(_g1594[index].NestingLevel == -1) { //if tag arg is missing the item is hidden.
				_g1594.RemoveAt(index);
				index--;
			}
		}
	}
	public void AddOverloadParameterTypeMarkers(int position) {
		LorriVik.JavaToCSharpLogic.BlockHelper.Copyright_LorriVik_g491(position, _g1594);
	}
	/// <summary>
	/// Empties both alias lists before running the base override, so no aliases carry over past
	/// this call.
	/// </summary>
	public override void Copyright_LorriVik_g26() {
		namespaceAliases.Clear();
		priorityNamespaceAliases.Clear();
		base.Copyright_LorriVik_g26();
	}
	////////////////////////////////////////////////////////////////////////////
	public void AddTypeDeclaration(string declaration, string typeName, string containerName) { //Add a class/interface/enum
		// An empty declaration records nothing, not even on the container.
		if(declaration.Length == 0) return;
		string? convertedDeclaration;
		// The bool result is not used; only the out value is kept, and it goes into the record.
		IdiomaticNaming.TryGetEnumValueName(declaration, out convertedDeclaration);
		// The container is looked up with zero type parameters; when it is found, the declaration
		// is also registered on that container type.
		EnumTypeInfo? containerType = _g1614(containerName, 0);
		if(containerType != null)
			containerType._g1463(declaration, false, Field.OriginKind.UserCode, false);
		// Type records always carry position 0 and use containerName as both owner and scope.
		NestedTypeInfo item = new(declaration, true, typeName, containerName, false, false, containerName, ResolverResultType.None, convertedDeclaration, 0, true, true, "", "", containerName, "");
		// Records are grouped by containerName. The list is created when the first item for a
		// container arrives, and later items are appended to it.
		if(Copyright_LorriVik_g1596.TryGetValue(containerName, out List<NestedTypeInfo>? items))
			items.Add(item);
		else
			Copyright_LorriVik_g1596.TryAdd(containerName, new List<NestedTypeInfo> { item });
	}
	////////////////////////////////////////////////////////////////////////////
	public IReadOnlyList<EnumTypeInfo> ConvertedTypesNoStub {
		// Builds a new list on every read. With option _g2315 off, every type is returned; with it
		// on, only types whose _g2427 flag is set.
		get {
			List<EnumTypeInfo> types = new();
			foreach(string key in _g747.Keys) {
				foreach(EnumTypeInfo type in _g747[key]) {
					if(type._g2427 || !Options._g2284._g2315)
						types.Add(type);
				}
			}
			return types;
		}
	}
	////////////////////////////////////////////////////////////////////////////////////
	public bool IsSerializableType(string typeName, int typeParameterCount) {
		EnumTypeInfo? type = _g1613(typeName, typeParameterCount);
		if(type != null) {
			// The single related entry _g1472 is followed first. AppCore._g43 makes the method
			// give up with false before any recursion.
			if(type._g1472 != null) {
				if(AppCore._g43) return false;
				// The recursion is skipped when the entry's _g425 equals the type's own _g704. A
				// true result from any path ends the search at once.
				if(type._g1472._g425 != type._g704 && IsSerializableType(type._g1472._g427, type._g1472._g429))
					return true;
			}
			if(type.Copyright_LorriVik_g1471 != null) {
				foreach(_g424 em in type.Copyright_LorriVik_g1471) {
					// Either spelling of the marker name in the entry list is enough, without any
					// recursion.
					if(em.Copyright_LorriVik_g426 == "Serializable" || em.Copyright_LorriVik_g426 == "java.io.Serializable") return true;
					// An entry carrying the type's own name is not followed, which keeps the
					// method from calling itself with the same arguments.
					if(em.Copyright_LorriVik_g426 != typeName) {
						if(AppCore._g43) return false;
						if(em._g425 != type._g704 && IsSerializableType(em._g427, em._g429)) {
							return true;
						}
					}
				}
			}
		}
		// An unknown type, or one with no path to the marker, gives false.
		return false;
	}
	////////////////////////////////////////////////////////////////////////////////////
	public bool IsNonStubType(string typeName) {
		// Looked up with zero type parameters; a type that is not found counts as a stub.
		_g1615(typeName, 0, out EnumTypeInfo? type);
		return type != null && type._g2427;
	}
	////////////////////////////////////////////////////////////////////////////////////
	public void QualifyGlobalScopeReferences(ref string text) {
		// Scans the current namespace from its last segment leftwards, prefixing any segment that
		// is followed by a recorded member.
		string namespaceName = Copyright_LorriVik_g2331._g2332._g1430;
		if(namespaceName.Length > 0) {
			int dotIndex = namespaceName.Length;
			// Each pass finds the dot before the previous one. For "a.b.c", the dots found are at
			// 3 ("c") and 1 ("b"), and then the search returns -1, so the first segment "a" is
			// never processed. A dot at index 0 would also end the loop.
			while((dotIndex = namespaceName.LastIndexOf('.', dotIndex - 1)) > 0) {
				string part = IdentifierHelper._g930(namespaceName.Substring(dotIndex + 1), 0);
				int index = -1;
				// Each hit of "part." is checked only when a non-empty identifier follows it and
				// "part.member" is registered through _g1615.
				while((index = StringHelper._g1565(text, part + ".", index + 1, true)) > -1) {
					string member = IdentifierHelper.Copyright_LorriVik_g931(text, index + (part + ".").Length);
					if(member.Length > 0 && _g1615(part + "." + member)) {
						text = StringExtensions.Copyright_LorriVik_g1496(text, index, part.Length, "DorbevoGlobalScope." + part);
						// Moves past the inserted prefix so the search does not find the same
						// occurrence again.
						index += ("DorbevoGlobalScope." + part).Length;
					}
				}
			}
		}
	}
	public IReadOnlyList<GenericTypeInfo> GatherGlobalConstantInfo() {
		List<GenericTypeInfo> constants = new();
		// Only fields of the current owner _g1433 are considered. The result is empty, never null,
		// when there are none.
		if(_g1597.ContainsKey(Copyright_LorriVik_g2331._g2332._g1433)) {
			List<GenericTypeInfo>? fields = _g1597[Copyright_LorriVik_g2331._g2332._g1433];
			if(fields != null)
				foreach(GenericTypeInfo field in fields)
					if(field.IsRetargeted)
						constants.Add(field);
		}
		return constants;
	}
	public NestedTypeInfo GatherAbbreviatedDecCountInfo(string declaration, string scopeName, int position, bool isStatic, string returnType, string parameters, string ownerName) {
		// Whether the declaration was already recorded is checked before the new item is built, so
		// the old entry can be removed further down.
		bool isRecorded = _g1634(declaration);
		string? convertedDeclaration = IdiomaticNaming.GetLocalName(declaration, isStatic);
		ResolverResultType conflict;
		Source.Convert.NameConflictCheck.Copyright_LorriVik_g641(declaration, convertedDeclaration, out conflict, out bool discardConverted);
		// A converted name that alone caused a conflict is dropped, and the original name is used
		// instead.
		if(discardConverted)
			convertedDeclaration = "";
		string? output = Options._g302._g340(declaration, convertedDeclaration, conflict != ResolverResultType.None);
		// Only a conflict of the original name is reported. A conflict solved by dropping the
		// converted name has already reset conflict to None.
		if(conflict != ResolverResultType.None)
			ReportNameConflict(declaration, conflict);
		NestedTypeInfo item = new(declaration, false, "", "", false, false, scopeName, conflict, output, position, isStatic, false, returnType, parameters, ownerName, "");
		// Keeps only the latest record per declaration name in _g1594.
		if(isRecorded)
			LineFormatting.RemoveByName(declaration, _g1594);
		_g1594.Add(item);
		return item;
	}
	public NestedTypeInfo AddMethodOrConstructorInfo(string declaration, bool isConstructor, bool isAbstract, string typeName, string scopeName, bool isStatic, bool isTypeDeclaration, string returnType, string parameters, string ownerName, bool isInnerType, bool unusedFlag, string replacement) {
		// The item stores this plain owner name, while the dictionary key below gains the inner
		// type's name.
		string qualifiedName = Copyright_LorriVik_g2331._g2332._g1433;
		ResolverResultType conflict = ResolverResultType.None;
		string? convertedDeclaration;
		// A non-empty replacement skips idiomatic naming and the conflict check, so conflict stays
		// None.
		if(replacement.Length > 0) {
			convertedDeclaration = "";
		}
		else {
			convertedDeclaration = IdiomaticNaming.GetFieldName(declaration, isStatic, isConstructor);
			// For an inner type, the conflict check compares against the inner type's name rather
			// than the enclosing one.
			Source.Convert.NameConflictCheck._g643(declaration, convertedDeclaration, isConstructor, isInnerType ? typeName : "", out conflict, out bool discardConverted);
			if(discardConverted)
				convertedDeclaration = "";
		}
		string? output = Options._g302.Copyright_LorriVik_g341(declaration, convertedDeclaration, isConstructor, conflict != ResolverResultType.None);
		NestedTypeInfo item = new(declaration, true, typeName, qualifiedName, isConstructor, isAbstract, scopeName, conflict, output, 0, isStatic, isTypeDeclaration, returnType, parameters, ownerName, replacement);
		// Example: with _g1433 "Outer" and inner type "In", the item keeps "Outer" but is filed
		// under "Outer.In"; with an empty _g1433 the key is just "In".
		if(isInnerType) {
			if(qualifiedName.Length > 0)
				qualifiedName += ".";
			qualifiedName += typeName;
		}
		if(Copyright_LorriVik_g1596.TryGetValue(qualifiedName, out List<NestedTypeInfo>? items))
			items.Add(item);
		else
			Copyright_LorriVik_g1596.TryAdd(qualifiedName, new List<NestedTypeInfo> { item });
		return item;
	}
	public void GatherFieldInfo(string declaration, string statement, string typeName, bool isStatic, bool isFinal, bool isAbstract, bool isInnerType, bool isEnumConstant, bool isInterface, bool allowRename, bool isDefault) {
		// A declaration ending in ']' records nothing.
		if(declaration.EndsWith(']')) //e.g., is an annotation array assign, so not a field
			return;
		// True for every enum constant; otherwise true only when the declaration does not contain
		// CSharpConstants._g597.
		bool isPlainDeclaration = !(!isEnumConstant && StringHelper._g1565(declaration, CSharpConstants._g597, 0, true) > -1);
		string fieldType = "";
		string convertedFieldType = "";
		string genericArguments = "";
		string typeSuffix = "";
		if(isPlainDeclaration) {
			string? typeText = SourceTools.Copyright_LorriVik_g1001(declaration);
			if(typeText.Length > 0) {
				_g1688._g1732(typeText, out fieldType, out genericArguments, out typeSuffix);
				convertedFieldType = JavaTypeConversion.ConvertTypeName(fieldType);
				// && binds tighter than ||, so the type is wrapped when it is a non-stub type, or
				// when option _g2315 is off and it is a struct type. Both cases need option _g2317
				// and no generic arguments. Example: "Point" becomes fieldType "System.Nullable"
				// with genericArguments "<Point>".
				if(Options._g2284._g2317 && genericArguments.Length == 0 && (IsNonStubType(fieldType) || !Options._g2284._g2315 && IsStructType(fieldType))) {
					genericArguments = "<" + fieldType + ">";
					fieldType = "System.Nullable";
					convertedFieldType = "System.Nullable";
				}
			}
		}
		string ownerQualifiedName = Copyright_LorriVik_g2331._g2332._g1433;
		if(isInnerType) {
			if(ownerQualifiedName.Length > 0) ownerQualifiedName += ".";
			ownerQualifiedName += typeName;
		}
		int parameterCount = 0;
		int firstVarArgIndex = 0;
		bool hasVarArgs = false;
		List<VariableInfo>? parameters = null;
		// With an empty declaration, parameters stays null and both counts stay zero.
		if(declaration.Length > 0) {
			GatherParameterInfo(declaration, typeName, false, out parameterCount, out firstVarArgIndex, out hasVarArgs, out parameters);
		}
		string propertyName = "";
		// An enum constant takes its statement text as the property name without the accessor
		// checks.
		if(isEnumConstant)
			propertyName = statement;
		else {
			JMethodTypeEnum accessorMode;
			// A getter or setter candidate is compared with earlier fields of the same owner that
			// share its property name. A type clash clears the name on both sides.
			if(JMethodPropertyGetterSetterHelper.IsPropertyCandidate(declaration, statement, out accessorMode)) {
				propertyName = JMethodPropertyGetterSetterHelper.GetJavaToCSharpPropertyName(statement, accessorMode);
				bool isNewAccessor = true;
				if(_g1597.ContainsKey(ownerQualifiedName)) {
					foreach(GenericTypeInfo field in _g1597[ownerQualifiedName]) {
						if(field.HasPropertyName && field.PropertyName == propertyName) {
							// Every path in the setter branch breaks, so the type-argument
							// comparison below is reached only for other accessor modes. The
							// setter compares the earlier field's _g959 type with this setter's
							// first parameter.
							if(accessorMode == JMethodTypeEnum.Set) {
								if(field.Declaration._g410) {
									if(field._g959.Copyright_LorriVik_g401 == parameters![0].Copyright_LorriVik_g401 || field._g959.Copyright_LorriVik_g401.Length < parameters[0].Copyright_LorriVik_g401.Length && JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(field._g959.Copyright_LorriVik_g401, parameters[0].Copyright_LorriVik_g401))
										break;
									else if(field._g959.Copyright_LorriVik_g401.Length > parameters[0].Copyright_LorriVik_g401.Length && JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(parameters[0].Copyright_LorriVik_g401, field._g959.Copyright_LorriVik_g401)) {
										break;
									}
									else {
										isNewAccessor = false;
										// On a type clash, the earlier field loses its property
										// name and this accessor gets none, so neither is output
										// as a property.
										field.ClearPropertyName();
										break;
									}
								}
								else {
									isNewAccessor = false;
									field.ClearPropertyName();
									break;
								}
							}
							if(field.TypeArguments != null) {
								if(field.TypeArguments[0].Copyright_LorriVik_g401 == convertedFieldType || convertedFieldType.Length < field.TypeArguments[0].Copyright_LorriVik_g401.Length && JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(convertedFieldType, field.TypeArguments[0].Copyright_LorriVik_g401))
									break;
								else if(convertedFieldType.Length > field.TypeArguments[0].Copyright_LorriVik_g401.Length && JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(field.TypeArguments[0].Copyright_LorriVik_g401, convertedFieldType)) {
									break;
								}
								else {
									isNewAccessor = false;
									field.ClearPropertyName();
									break;
								}
							}
						}
					}
				}
				if(isNewAccessor) {
					// A property name that is new and passes _g1615 is also registered on the
					// current type, if one is set.
					if(propertyName.Length > 0 && _g1615(propertyName)) {
						EnumTypeInfo? currentType = Copyright_LorriVik_g1611;
						currentType?._g2425(propertyName);
					}
				}
				else //don't want recognized getter/setter (even if manually disabled) output twice in case it gets output somehow
					propertyName = "";
			}
		}
		// Flags are computed only from the declaration text and modifiers. The call-initializer
		// flag can only be true when the simple-initializer flag is false.
		bool isSimpleInitializer = !isAbstract && !isStatic && !isInterface && StringHelper._g1565(declaration, CSharpConstants._g560, 0, true) == -1;
		bool hasCallInitializer = !isAbstract && !isStatic && !isInterface && !isSimpleInitializer && StringHelper._g1565(declaration, CSharpConstants._g543, 0, true) > -1;
		bool needsConstructorInit = !isStatic && !isSimpleInitializer && Source.Convert.NameConflictCheck._g640(statement, parameters, isInterface);
		ResolverResultType conflict = ResolverResultType.None;
		string? convertedStatement;
		// No converted name is made for enum constants, for recognized properties when option
		// _g2309 is on, or for statements that JavaLibraryConversion._g208 accepts.
		if(isEnumConstant || (Options._g2284._g2309 && propertyName.Length > 0) || JavaLibraryConversion._g208(statement))
			convertedStatement = "";
		else {
			convertedStatement = IdiomaticNaming._g689(statement, isStatic);
			Source.Convert.NameConflictCheck._g642(statement, convertedStatement, isStatic, needsConstructorInit, isSimpleInitializer, hasCallInitializer, allowRename, isInnerType ? typeName : "", parameters, out conflict, out bool discardConverted);
			if(discardConverted)
				convertedStatement = "";
		}
		string? output = Options._g302._g339(statement, convertedStatement, isStatic, conflict != ResolverResultType.None);
		// The record carries _g1433 as its owner, while it is stored below under
		// ownerQualifiedName.
		GenericTypeInfo fieldItem = new(statement, propertyName, typeName, Copyright_LorriVik_g2331._g2332._g1433, isStatic, isFinal, convertedFieldType, genericArguments, typeSuffix, isPlainDeclaration, isAbstract, parameterCount, firstVarArgIndex, parameters, hasVarArgs, fieldType, conflict, output, needsConstructorInit, isSimpleInitializer, hasCallInitializer, isEnumConstant, isDefault);
		// ownerName "" makes the earlier-record lookup use the item's OwnerSignature.
		Source.Convert.MemberOverloadHelper._g1370(fieldItem, _g1597, "");
		// TryAdd does nothing when the key exists, so the indexer on the next line always finds a
		// list.
		_g1597.TryAdd(ownerQualifiedName, new List<GenericTypeInfo>());
		_g1597[ownerQualifiedName].Add(fieldItem);
	}
	public void AddConstructorInfo(string declaration, string typeName, bool isStatic) {
		// A constructor without a type name is ignored.
		if(typeName.Length == 0) return;
		string qualifiedName = Copyright_LorriVik_g2331._g2332._g1433;
		GatherParameterInfo(declaration, typeName, true, out int parameterCount, out int firstVarArgIndex, out bool hasVarArgs, out List<VariableInfo>? parameters);
		Copyright_LorriVik_g2351 constructor = new(typeName, qualifiedName, isStatic, parameterCount, firstVarArgIndex, parameters);
		// An earlier constructor of the same owner with matching flags and arity is removed before
		// the new one is appended.
		Source.Convert.MemberOverloadHelper.Copyright_LorriVik_g1371(constructor, _g1598);
		if(_g1598.TryGetValue(qualifiedName, out List<Copyright_LorriVik_g2351>? constructors))
			constructors.Add(constructor);
		else
			_g1598.TryAdd(qualifiedName, new List<Copyright_LorriVik_g2351> { constructor });
	}
	public void GatherParameterInfo(string declaration, string typeName, bool isConstructor, out int parameterCount, out int firstVarArgIndex, out bool hasVarArgs, out List<VariableInfo>? parameters) {
		parameterCount = 0;
		firstVarArgIndex = 0;
		hasVarArgs = false;
		parameters = null;
		// Without '(', the outputs keep their defaults: zero counts, no varargs, and null
		// parameters.
		int openIndex = declaration.IndexOf('(');
		if(openIndex > -1) {
			string parameterText = PatternMatchingHelperMethods._g109(declaration, openIndex);
			// For a constructor whose outer type has flag _g1469, a leading "outerInstance"
			// parameter typed from _g1427 and _g1453 is put in front. Example: "int x" becomes
			// that type followed by " outerInstance, int x", so the count is 2.
			if(isConstructor) {
				string outerTypeName = JavaToCSharpLogic.DataTypeHelperClass.GetFullTypeName(typeName, 0);
				EnumTypeInfo? outerType = _g1613(outerTypeName);
				if(outerType != null && outerType._g1469) {
					string outerTypeArguments = Copyright_LorriVik_g2331._g2332._g1453;
					parameterText = Copyright_LorriVik_g2331._g2332._g1427 + outerTypeArguments + " outerInstance" + (parameterText.Length > 0 ? ", " + parameterText : "");
				}
			}
			if(parameterText.Length > 0) {
				List<string> parts = StringHelper._g1559(parameterText, ',', false);
				parameterCount = parts.Count;
				// Without varargs, firstVarArgIndex equals parameterCount, one past the last
				// parameter. Example: "String f, Object... a" gives count 2 and index 1. If
				// several parameters are marked as varargs, the last one wins.
				firstVarArgIndex = parameterCount;
				parameters = new List<VariableInfo>();
				for(int index = 0; index < parts.Count; index++) {
					string parameter = parts[index].Trim();
					Java_Member_Method.Parse_Parameter(ref parameter, out string parameterName, out string typeText, out string genericText, out string arrayText, out string modifiers, out bool isVarArgs, out bool _);
					if(isVarArgs) {
						hasVarArgs = true;
						firstVarArgIndex = index;
					}
					parameters.Add(new(parameterName, modifiers, typeText, genericText, arrayText, isVarArgs));
				}
			}
		}
	}
	////////////////////////////////////////////////////////
	public void AddPriorityNamespaceUsings(ref string line, HashSet<string> usings) {
		if(Options._g2284.Copyright_LorriVik_g2301 && !StringHelper._g1539(line, 0, "namespace ", true, true)) {
			if(!(line.EndsWith(';') && StringHelper._g1539(line, 0, "using ", true, true))) {
				foreach(string alias in priorityNamespaceAliases) {
					if(StringHelper._g1565(line, alias + ".", 0, true) > -1) {
						// Uses the mapped namespace name when there is one, or else the alias
						// itself. The HashSet keeps each using line once.
						if(IdiomaticNaming.TryGetNamespaceName(alias, out string? namespaceName))
							usings.Add("using " + namespaceName + ";");
						else
							usings.Add("using " + alias + ";");
						// The alias prefix is removed from the line, so later, shorter aliases see
						// the stripped text.
						line = StringHelper._g1558(line, alias + ".", "", true, true);
					}
				}
			}
		}
	}
	public void AddPriorityNamespaceAlias(string alias) {
		// An alias is inserted before the first shorter entry, or appended when none is shorter.
		// Example: ["ab.cd", "x"] plus "pq" gives ["ab.cd", "pq", "x"]. Equal lengths keep their
		// arrival order.
		if(!priorityNamespaceAliases.Contains(alias)) {
			if(priorityNamespaceAliases.Count == 0)
				priorityNamespaceAliases.Add(alias);
			else {
				for(int index = 0; index < priorityNamespaceAliases.Count; index++) {
					if(alias.Length > priorityNamespaceAliases[index].Length) {
						priorityNamespaceAliases.Insert(index, alias);
						return;
					}
					if(index == priorityNamespaceAliases.Count - 1) {
						priorityNamespaceAliases.Add(alias);
						return;
					}
				}
			}
		}
	}
	public void AddNamespaceAlias(string alias) {
		namespaceAliases.Add(alias);
	}
	public bool NamespaceAliasExists(string alias) {
		return namespaceAliases.Contains(alias);
	}
	////////////////////////////////////////////////////////
	public void MakeStaticGlobalReferencesExplicit(ref string text, string typeName, bool isStatic) {
		// Nothing happens unless the current owner _g1433 has type records. Each record rewrites
		// the text in turn.
		if(Copyright_LorriVik_g1596.Count == 0 || !Copyright_LorriVik_g1596.TryGetValue(Copyright_LorriVik_g2331._g2332._g1433, out List<NestedTypeInfo>? items)) return;
		foreach(NestedTypeInfo item in items)
			item.ConvertClassLevelUsages(ref text, typeName, isStatic);
	}
	public void InsertGlobalClassName(ref string text, int position, string typeName, bool isStatic) {
		// Only the first record whose TypeName is Keywords._g1140 is used.
		if(Copyright_LorriVik_g1596.Count == 0 || !Copyright_LorriVik_g1596.TryGetValue(Copyright_LorriVik_g2331._g2332._g1433, out List<NestedTypeInfo>? items)) return;
		foreach(NestedTypeInfo item in items) {
			if(item.TypeName == Keywords._g1140) {
				// The "_g1140." prefix is inserted at position so the record can rewrite the text.
				// If the prefix is still at position afterwards, it is taken out again.
				text = text.Insert(position, Keywords._g1140 + ".");
				item.ConvertClassLevelUsages(ref text, typeName, isStatic);
				if(position < text.Length && StringHelper._g1539(text, position, Keywords._g1140 + ".", false, true))
					text = text.Remove(position, (Keywords._g1140 + ".").Length);
				break;
			}
		}
	}
	public void MakeGlobalReferencesExplicit(ref string text, string typeName, bool isStatic) {
		// Runs only when _g1425 contains a dot. depth is 1 for the first name in _g1432 and grows
		// by one for each further name.
		if(Copyright_LorriVik_g1596.Count == 0 || Copyright_LorriVik_g2331._g2332._g1425.IndexOf('.') <= -1) return;
		int depth = 0;
		foreach(string outerTypeName in Copyright_LorriVik_g2331._g2332._g1432) {
			depth++;
			if(Copyright_LorriVik_g1596.TryGetValue(outerTypeName, out List<NestedTypeInfo>? items)) {
				foreach(NestedTypeInfo item in items) {
					item.ConvertMethodLevelUsages(ref text, typeName, outerTypeName, depth, isStatic);
				}
			}
		}
	}
	public void MakeInnerClassInstanceReferencesExplicit(ref string text, string typeName, bool isStatic) {
		// Every record in _g1594 rewrites the text in list order, regardless of owner.
		foreach(NestedTypeInfo item in _g1594)
			item.ConvertLocalUsages(ref text, typeName, isStatic);
	}
	public void MakeInnerEnumReferencesExplicit(ref string text, string typeName, bool isStatic) {
		int dotIndex = -1;
		// Visits every dot in the text, and stops early when AppCore._g43 is set.
		while((dotIndex = StringHelper._g1562(text, '.', dotIndex + 1)) > -1) {
			if(AppCore._g43) return;
			int memberStart = dotIndex + 1;
			string memberName = IdentifierHelper._g930(text, memberStart);
			if(memberName.Length == 0) continue;
			string qualifier = _g1688._g1753(text, dotIndex, Copyright_LorriVik_g1686.None);
			if(qualifier.Length == 0) continue;
			_g422? qualifierType = MemberReferenceMatcher.ResolveQualifierType(qualifier, out bool staticOnly);
			// Members are skipped when their qualifier cannot be resolved or resolves to the
			// current owner _g1433.
			if(qualifierType == null || qualifierType.Copyright_LorriVik_g401 == Copyright_LorriVik_g2331._g2332._g1433) continue;
			if(!Copyright_LorriVik_g1596.TryGetValue(qualifierType.Copyright_LorriVik_g401, out List<NestedTypeInfo>? items)) continue;
			foreach(NestedTypeInfo item in items) {
				// A qualifier marked static-only matches only static records with the same
				// TypeName.
				if(staticOnly && !item.IsStatic) continue;
				if(item.TypeName != memberName) continue;
				if(item.ConvertGlobalUsage(ref text, typeName, ref memberStart, isStatic)) {
					// After a successful rewrite, the scan resumes at the member start returned by
					// the record, so rewritten text is not scanned again.
					dotIndex = memberStart;
					break;
				}
			}
		}
	}
	public void MakeNewGlobalArgsExplicit(ref string text, string typeName, bool isStatic) {
		// Uses only fields of the current owner, skipping those whose declaration has ElvaLin_g411
		// set.
		if(_g1597.Count == 0 || !_g1597.TryGetValue(Copyright_LorriVik_g2331._g2332._g1433, out List<GenericTypeInfo>? fields)) return;
		foreach(GenericTypeInfo field in fields)
			if(!field.Declaration.ElvaLin_g411)
				field.ConvertClassLevelUsages(ref text, typeName, isStatic);
	}
	public void MakeGlobalFieldReferencesStaticOrExplicit(ref string text, string typeName, bool isStatic) {
		// Same walk as MakeGlobalReferencesExplicit, applied to field records.
		if(_g1597.Count == 0 || Copyright_LorriVik_g2331._g2332._g1425.IndexOf('.') <= -1) return;
		int depth = 0;
		foreach(string outerTypeName in Copyright_LorriVik_g2331._g2332._g1432) {
			depth++;
			if(_g1597.TryGetValue(outerTypeName, out List<GenericTypeInfo>? fields)) {
				foreach(GenericTypeInfo field in fields)
					field.ConvertMethodLevelUsages(ref text, typeName, outerTypeName, depth, isStatic);
			}
		}
	}
	public void ReplaceDuplicateMethodNames(ref string text, bool isStatic) {
		if(_g1598.Count > 0) {
			// Only the first "this(" is handled, and only when any constructor records exist.
			int thisIndex = StringHelper._g1565(text, "this(", 0, true);
			if(thisIndex > -1 && _g1598.TryGetValue(Copyright_LorriVik_g2331._g2332._g1433, out List<Copyright_LorriVik_g2351>? constructors)) {
				foreach(Copyright_LorriVik_g2351 constructor in constructors)
					if(constructor.Copyright_LorriVik_g2356(ref text, thisIndex, isStatic))
						break; //'this' refers to this class rather than traversing the hierarchy to the nearest matching member, so that's all that's needed. (this isn't the case for 'base', as 'base' skips the current class)
			}
		}
		// The base phase needs '(' in the text and constructor records for _g1449. Only the first
		// "base(" is tried, and the first constructor that handles it ends the phase.
		if(text.IndexOf('(') > -1 && _g1598.TryGetValue(Copyright_LorriVik_g2331._g2332._g1449, out List<Copyright_LorriVik_g2351>? baseConstructors)) {
			int baseIndex = StringHelper._g1565(text, "base(", 0, true);
			if(baseIndex > -1) {
				foreach(Copyright_LorriVik_g2351 constructor in baseConstructors) {
					if(constructor._g2357(ref text, Copyright_LorriVik_g2331._g2332._g1449, isStatic, baseIndex))
						break;
				}
			}
		}
		int index = -1;
		while((index = StringHelper._g1565(text, CSharpConstants.Copyright_LorriVik_g571, index + 1, true)) > -1) {
			if(AppCore._g43) return;
			int nameStart = index + CSharpConstants.Copyright_LorriVik_g571.Length;
			string name = IdentifierHelper.Copyright_LorriVik_g931(text, nameStart);
			if(name.Length == 0)
				continue;
			string? shortName = null;
			foreach(string key in _g1598.Keys) {
				if(!StringExtensions._g1500(key, name))
					continue;
				bool? isMatch = null;
				bool replaced = false;
				foreach(Copyright_LorriVik_g2351 constructor in _g1598[key]) {
					// Constructors flagged _g577 are considered only under the current owner's
					// key.
					if(constructor._g577 && key != Copyright_LorriVik_g2331._g2332._g1433)
						continue;
					if(shortName == null)
						shortName = _g1688._g1739(name);
					if(shortName != constructor._g958._g409) continue;
					// The owner check is computed lazily, once per key. When it fails, the rest of
					// that key's constructors are skipped.
					isMatch ??= JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(name, key);
					if(!isMatch.Value) break;
					if(constructor._g2358(ref text, shortName, nameStart, isStatic)) {
						replaced = true;
						break;
					}
				}
				// The first replacement ends the search for this occurrence.
				if(replaced)
					break;
			}
		}
	}
	public void MakeGlobalInnerMethodReferencesExplicit(ref string text, string typeName, bool isStatic) {
		int dotIndex = -1;
		while((dotIndex = StringHelper._g1562(text, '.', dotIndex + 1)) > -1) {
			if(AppCore._g43) return;
			int memberStart = dotIndex + 1;
			string memberName = IdentifierHelper._g930(text, memberStart);
			if(memberName.Length == 0)
				continue;
			string qualifier = _g1688._g1753(text, dotIndex, Copyright_LorriVik_g1686.None);
			if(qualifier.Length == 0)
				continue;
			_g422? qualifierType = MemberReferenceMatcher.ResolveQualifierType(qualifier, out bool staticOnly);
			if(qualifierType == null || qualifierType.Copyright_LorriVik_g401 == Copyright_LorriVik_g2331._g2332._g1433)
				continue;
			if(!_g1597.TryGetValue(qualifierType.Copyright_LorriVik_g401, out List<GenericTypeInfo>? fields))
				continue;
			foreach(GenericTypeInfo field in fields) {
				// A static-only qualifier matches only fields whose declaration has _g413 set;
				// names are compared through _g409.
				if(staticOnly && !field.Declaration._g413)
					continue;
				if(field.Declaration._g409 != memberName)
					continue;
				if(field.ConvertGlobalUsage(ref text, typeName, ref memberStart, isStatic)) {
					dotIndex = memberStart;
					break;
				}
			}
		}
	}
	public IReadOnlyList<string> GetOuterGenerics() {
		return _g1660(Copyright_LorriVik_g2331._g2332._g1433);
	}
	public IReadOnlyList<string> GetOuterWildcards() {
		return _g1662(Copyright_LorriVik_g2331._g2332._g1433);
	}
	public void ReportNameConflict(string declaration, ResolverResultType conflict) {
		// Any other kind, including None, adds no message.
		switch(conflict) {
		default:
			return;
		case ResolverResultType.MemberSameNameAsEnclosingType:
			Sharp_Conversion_Logic.Messages._g1242(ConversionNote.MembersCannotBeNamedSameAsEnclosingType);
			break;
		case ResolverResultType.FieldSameNameAsClassMethod:
			Sharp_Conversion_Logic.Messages._g1242(ConversionNote.FieldNameConflictsWithMethodName);
			break;
		case ResolverResultType.MethodSameNameAsChangedMethodName:
			Sharp_Conversion_Logic.Messages._g1242(ConversionNote.MethodNameConflictsWithOtherMethodName);
			break;
		}
	}
	public bool IsStructType(string typeName) {
		return IsStructType(typeName, out _, out _);
	}
	/// <summary>
	/// Both flags come from _g2424 when the type is found with _g2423 set and _g2424 present.
	/// Otherwise both flags are false and the result is false.
	/// </summary>
	public bool IsStructType(string typeName, out bool firstFlag, out bool secondFlag) {
		_g1615(typeName, 0, out EnumTypeInfo? type);
		if(type != null && type._g2423 && type._g2424 != null) {
			firstFlag = type._g2424._g2418;
			secondFlag = type._g2424._g2419;
			return true;
		}
		firstFlag = false;
		secondFlag = false;
		return false;
	}
	//////////////////////////////////////
	public static DeclarationRegistry Instance { get; } = new();
}

///<summary>
///Keeps one record per member signature and matches call arguments against recorded parameter types.
///</summary>
internal static class MemberOverloadHelper
{
	///<summary>
	///Removes an earlier record of the same field or method (same name, static-ness and arity) so that gathering a type again does not duplicate it.
	///</summary>
	public static void RemovePreviousRecord(GenericTypeInfo item, Dictionary<string, List<GenericTypeInfo>> records, string ownerName)
	{
		// The list key is ownerName when it is given, or else the item's OwnerSignature. All
		// matches are removed, not only the first.
		if (records.TryGetValue(ownerName.Length > 0 ? ownerName : item.OwnerSignature, out List<GenericTypeInfo> list))
			list.RemoveAll(previous => previous.Declaration._g409 == item.Declaration._g409 && previous.IsStatic == item.IsStatic && previous.Declaration._g415 == item.Declaration._g415 && previous.Declaration.ElvaLin_g416 == item.Declaration.ElvaLin_g416 && previous.Declaration._g412 == item.Declaration._g412);
	}

	public static void RemovePreviousRecord(_g2351 constructor, Dictionary<string, List<_g2351>> records)
	{
		// Constructors are matched on _g577, the ElvaLin_g416 value of _g958, and _g2353.
		if (records.TryGetValue(constructor._g2352, out List<_g2351> list))
			list.RemoveAll(previous => previous._g577 == constructor._g577 && previous._g958.ElvaLin_g416 == constructor._g958.ElvaLin_g416 && previous._g2353 == constructor._g2353);
	}

	///<summary>
	///Do the arguments of a call not fit the member's parameter types? Arguments whose type cannot be found are taken as fitting.
	///</summary>
	public static bool IsArgumentMismatch(IReadOnlyList<string> arguments, _g408 member, IReadOnlyList<VariableInfo> parameterTypes)
	{
		// An empty argument list always fits.
		for (int index = 0; index < arguments.Count; index++)
		{
			// Extra arguments map onto the last parameter. Example: with 3 arguments, 2 parameters
			// and _g414 set, argument 2 is checked against parameter 1; without _g414 it is a
			// mismatch.
			int parameterIndex = index < parameterTypes.Count ? index : parameterTypes.Count - 1;
			if (parameterIndex < 0 || (index >= parameterTypes.Count && !member._g414))
				return true;
			string argumentType = JavaToCSharpLogic.DataTypeHelperClass.GetDataType(arguments[index].Trim(), false);
			// An argument of unknown type, or a null literal, always passes.
			if (argumentType.Length == 0 || argumentType == "null")
				continue;
			VariableInfo parameter = parameterTypes[parameterIndex];
			string parameterType = parameter.Copyright_LorriVik_g401;
			if (parameterType.Length == 0 || JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(argumentType, parameterType) || JavaToCSharpLogic.DataTypeHelperClass.Copyright_LorriVik_g1911(argumentType, parameter._g2249.TypeText))
				continue;
			// Passes when the argument's underlying type is assignable to the parameter's and the
			// parameter's underlying type is not None.
			if (JavaToCSharpLogic.DataTypeHelperClass.IsAssignable(JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(argumentType), JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(parameterType)) && JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(parameterType) != UnderlyingType.None)
				continue;
			// A mismatch is declared only when both sides have an underlying type; any other
			// unmatched pair is let through.
			if (JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(argumentType) != UnderlyingType.None && JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(parameterType) != UnderlyingType.None)
				return true;
		}
		return false;
	}

	public static void _g1370(GenericTypeInfo item, Dictionary<string, List<GenericTypeInfo>> records, string ownerName) => RemovePreviousRecord(item, records, ownerName);
	public static void Copyright_LorriVik_g1371(_g2351 constructor, Dictionary<string, List<_g2351>> records) => RemovePreviousRecord(constructor, records);
}

/// <summary>
/// Name-conflict checks for the C# names of declared members: C# forbids a member named like its enclosing type, a field
/// named like a method of the type, and a renamed method taking the name of another method. A conflict caused only by the
/// converted (idiomatic) name is solved by discarding that name; a conflict of the original name is reported.
/// </summary>
internal static class NameConflictCheck
{
	/// <summary>Whether the member name is the name of the enclosing type (a non-interface type for members with parameters).</summary>
	public static bool _g640(string name, IReadOnlyList<VariableInfo>? parameters, bool isInterface)
	{
		// True when there is no parameter list or the type is not an interface, and the name
		// equals _g1424 of the current conversion.
		return (parameters == null || !isInterface) && name == _g2331._g2332._g1424();
	}

	/// <summary>A local or abbreviated declaration.</summary>
	public static void Copyright_LorriVik_g641(string name, string? convertedName, out ResolverResultType conflict, out bool discardConverted)
	{
		Check(name, convertedName, n => n == _g2331._g2332._g1424(), ResolverResultType.MemberSameNameAsEnclosingType, out conflict, out discardConverted);
	}

	/// <summary>A field: not named like its enclosing type nor like a method of the current type.</summary>
	public static void _g642(string name, string? convertedName, bool isStatic, bool sameNameAsType, bool isFinal, bool isAbstract, bool allowRename, string innerTypeName, IReadOnlyList<VariableInfo>? parameters, out ResolverResultType conflict, out bool discardConverted)
	{
		string typeName = innerTypeName.Length > 0 ? innerTypeName : _g2331._g2332._g1424();
		// The inner type's name replaces the enclosing name when one is given.
		Check(name, convertedName, n => n == typeName, ResolverResultType.MemberSameNameAsEnclosingType, out conflict, out discardConverted);
		if (conflict == ResolverResultType.None && !discardConverted)
			Check(name, convertedName, n => Source.Convert.DeclarationRegistry._g2332._g1637(n), ResolverResultType.FieldSameNameAsClassMethod, out conflict, out discardConverted);
		// Without allowRename, a conflict is cleared but a discarded converted name stays
		// discarded.
		if (conflict != ResolverResultType.None && !allowRename)
			conflict = ResolverResultType.None;
	}

	/// <summary>A method or constructor: a method not named like its enclosing type, a renamed method not named like another method.</summary>
	public static void _g643(string name, string? convertedName, bool isConstructor, string innerTypeName, out ResolverResultType conflict, out bool discardConverted)
	{
		conflict = ResolverResultType.None;
		discardConverted = false;
		// Constructors never conflict: both outputs stay at None and false.
		if (isConstructor)
			return;
		string typeName = innerTypeName.Length > 0 ? innerTypeName : _g2331._g2332._g1424();
		Check(name, convertedName, n => n == typeName, ResolverResultType.MemberSameNameAsEnclosingType, out conflict, out discardConverted);
		// A renamed method whose new name belongs to another method loses the rename, and the
		// clash is reported.
		if (conflict == ResolverResultType.None && !discardConverted && !string.IsNullOrEmpty(convertedName) && convertedName != name && Source.Convert.DeclarationRegistry._g2332._g1637(convertedName))
		{
			conflict = ResolverResultType.MethodSameNameAsChangedMethodName;
			discardConverted = true;
		}
	}

	/// <summary>
	/// Example with enclosing type "Foo": name "Foo", converted "foo" keeps "foo" with no conflict,
	/// because the rename solves it. Name "foo", converted "Foo" discards "Foo" with no conflict.
	/// Name "Foo", converted "Foo" reports the kind.
	/// </summary>
	private static void Check(string name, string? convertedName, Func<string, bool> isInConflict, ResolverResultType kind, out ResolverResultType conflict, out bool discardConverted)
	{
		conflict = ResolverResultType.None;
		discardConverted = false;
		if (!string.IsNullOrEmpty(convertedName) && convertedName != name && isInConflict(convertedName))
			discardConverted = true;
		if (isInConflict(name) && (discardConverted || string.IsNullOrEmpty(convertedName) || convertedName == name))
			conflict = kind;
	}
}

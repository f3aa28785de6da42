using System.Collections.Generic;

namespace Source.Convert;

// The registry as the source information passes fill it (OuterAcknowledgement.Instance): types, their bases and nested
// types, methods, constructors, fields and enum constants.
internal sealed partial class DeclarationRegistry {
	/// <summary>The type whose declaration the pass is in.</summary>
	public EnumTypeInfo CurrentClass => _g1614(_g2331.Instance.FullName) ?? Copyright_LorriVik_g1611;
	public void LinkTypeToReport(string typeName, EnumTypeInfo type) => _g1612(typeName, type);
	public EnumTypeInfo GetParent(string qualifiedName) => _g1614(qualifiedName);
	////////////////////////////////////////////////////////////////////////////
	public void AddAnnotationInterfaceName(string name) {
		string packageName = _g2331.Instance.FullName;
		// Without a package the qualified name is the simple name; with package "a.b", name "Ann"
		// becomes "a.b.Ann".
		_g1612(name, new EnumTypeInfo(name, packageName.Length > 0 ? packageName + "." + name : name, _g160.InterfaceType, null, false, false, false, null));
	}
	public void AddInterfaceName(string header) {
		CurrentClass?.AddName(header, "", "");
	}
	public void RecordEnumName(string enumName) {
		ScopeTypeNames.RegisterEnum(enumName);
	}
	public void AddEnumConstant(string constantName, string enumName, string enumQualifiedName) {
		(_g1614(enumQualifiedName) ?? _g1613(enumName))?.AddEnumConstant(constantName);
	}
	public void AddConstructor(string header, string typeName, bool hasDefaultModifier) {
		AddConstructorInfo(header, typeName, false);
	}
	public NestedTypeInfo AddFieldMethodEtc(string declaration, bool isConstructor, bool isAbstract, string typeName, string scopeName, bool isStatic, bool isTypeDeclaration, string returnType, string parameters, string ownerName, bool isInnerType, bool unusedFlag, string replacement)
		=> AddMethodOrConstructorInfo(declaration, isConstructor, isAbstract, typeName, scopeName, isStatic, isTypeDeclaration, returnType, parameters, ownerName, isInnerType, unusedFlag, replacement);
	////////////////////////////////////////////////////////////////////////////
	public void AddMethod(string header, string methodName, string typeName, bool hasDefaultModifier, bool hadDefaultModifier, bool isStatic, bool isEnumMember, bool isRecordAccessor, bool isPotentialAnonymousClass, bool isInterface, int blockNetCount) {
		// The literal false selects the overload taking hasDefaultParameters. A bool cannot
		// convert to int, so this call never calls itself.
		AddMethod(header, methodName, typeName, hasDefaultModifier, hadDefaultModifier, isStatic, isEnumMember, isRecordAccessor, isPotentialAnonymousClass, isInterface, false);
	}
	/// <summary>Records a method of typeName (an enum's methods belong to the enum, which the scope does not enter).</summary>
	public void AddMethod(string header, string methodName, string typeName, bool hasDefaultModifier, bool hadDefaultModifier, bool isStatic, bool isEnumMember, bool isRecordAccessor, bool isPotentialAnonymousClass, bool isInterface, bool hasDefaultParameters) {
		bool isFinal = StringHelper._g1565(header, "final", 0, true) > -1;
		bool isAbstract = !isRecordAccessor && SourceTools.IsAbstractMethod(header);
		// An empty typeName, or the current type's name, means the method belongs to the current
		// type itself.
		bool isInnerType = typeName.Length > 0 && typeName != _g2331.Instance.CurrentTypeName();
		GatherFieldInfo(header, methodName, typeName, isStatic, isFinal, isAbstract, isInnerType, false, isInterface, !isInterface && !isRecordAccessor, hasDefaultModifier || hasDefaultParameters);
		string owner = _g2331._g2332._g1433;
		// For example, owner "p.Outer" and typeName "Inner" give "p.Outer.Inner". An empty owner
		// gives "Inner".
		if(isInnerType)
			owner += (owner.Length > 0 ? "." : "") + typeName;
		// This must follow GatherFieldInfo, because it marks the record just appended under owner.
		// Until it is marked, the record counts as a field.
		MarkLastRecordAsMethod(owner, methodName, header);
	}
	////////////////////////////////////////////////////////////////////////////
	/// <summary>Replaces the qualified names that have an alias (simple name -> qualified name) by the alias.</summary>
	public void AddDeclarationsAliasesFromString(ref string line, Dictionary<string, string> aliases) {
		foreach(KeyValuePair<string, string> alias in aliases) {
			// With an identical key and value, replacing would change nothing.
			if(alias.Key == alias.Value) continue;
			int index = -1;
			// The search starts one past the previous match. For example, alias "Map" for
			// "java.util.Map" turns "java.util.Map m" into "Map m".
			while((index = StringHelper._g1565(line, alias.Value, index + 1, true)) > -1) {
				line = line.Remove(index, alias.Value.Length).Insert(index, alias.Key);
				// With the loop's +1, the next search starts after the inserted alias, so text
				// that was just inserted is never matched again.
				index += alias.Key.Length - 1;
			}
		}
	}
	/// <summary>A package statement: the package is a namespace of the converted code.</summary>
	public void ClosePackage(string packageName) {
		// An empty package (the default package) adds no alias, and a package is only added once.
		if(packageName.Length > 0 && !NamespaceAliasExists(packageName))
			AddNamespaceAlias(packageName);
	}
	/// <summary>Names going out of scope at the end of a type: their declared items are dropped.</summary>
	public void RemoveTypeNames(List<string> names) {
		// Every item with one of the names is dropped, including duplicates.
		_g1594.RemoveAll(item => names.Contains(item.TypeName));
	}
	////////////////////////////////////////////////////////////////////////////
	/// <summary>The declared type named by typeWithArgs (qualified or not) whose simple name has the id.</summary>
	public EnumTypeInfo FindChildTypeFromParentFullNameIDAndName(string typeWithArgs, int typeNameId) {
		// Type arguments are removed so that "List<String>" is looked up as "List".
		string name = GenericTypeHelper.RemoveTypeArguments(typeWithArgs).Trim();
		foreach(List<EnumTypeInfo> types in _g747.Values) {
			foreach(EnumTypeInfo type in types) {
				// The dot in "." + name keeps "AList" from matching "List". The first match in
				// dictionary order wins.
				if(TypeNameIDs.KeyToIdWithAdd(type._g704) == typeNameId && (type._g1459 == name || type._g704 == name || type._g1459.EndsWith("." + name)))
					return type;
			}
		}
		// No match gives null, which callers must check.
		return null;
	}
	/// <summary>Gives the declared type the members (of a type it extends) that it does not have yet.</summary>
	public void DuplicateType(IReadOnlyList<_g408> members, IReadOnlyDictionary<string, string> typeArgumentMap, string qualifiedName, string typeName, string outerTypeName, string packageName) {
		(_g1614(qualifiedName) ?? _g1613(typeName))?.AddMembers(members);
	}
}

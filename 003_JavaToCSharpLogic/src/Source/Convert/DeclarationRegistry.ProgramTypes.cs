/*
 * Answers name-conflict queries from the member records that the source passes stored in _g1597,
 * one list per owner type's qualified name. A record counts as a method only after
 * MarkLastRecordAsMethod has stored its header in methodHeaders, so AddMethod must gather the
 * record before marking it; every unmarked record is a field. MemberRecords filters records by
 * owner and by that kind, and the method, field and type lookups build on it. MethodInfo and
 * MappedMemberInfo objects are made once per record or type and kept in weak tables, so a repeated
 * lookup returns the same object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Source.Convert;

// The registry as the name-conflict resolution asks it (ProgramTypes.Instance): the declared types, their methods and fields,
// as the source information passes recorded them.
internal sealed partial class DeclarationRegistry {
	// method records (the other member records are fields) with their header, and the lookup objects handed out for them
	private readonly ConditionalWeakTable<GenericTypeInfo, string> methodHeaders = new();
	/// <summary>
	/// A record's MethodInfo is built on its first request and then reused, so its flags and
	/// overload index reflect the records present at that moment.
	/// </summary>
	private readonly ConditionalWeakTable<GenericTypeInfo, MethodInfo> methodInfos = new();
	/// <summary>
	/// Keyed by reference (a record, a type or a key string); the name and privacy passed with the
	/// first call for an item are the ones kept.
	/// </summary>
	private readonly ConditionalWeakTable<object, MappedMemberInfo> mappedInfos = new();

	// called by AddMethod after the record was gathered
	private void MarkLastRecordAsMethod(string ownerQualifiedName, string methodName, string header) {
		// Only the owner's latest record is marked, and only if it carries the method's name;
		// otherwise the method stays a field to every lookup here.
		if(_g1597.TryGetValue(ownerQualifiedName, out List<GenericTypeInfo> records) && records.Count > 0 && records[^1].Declaration._g409 == methodName)
			methodHeaders.AddOrUpdate(records[^1], header);
	}
	////////////////////////////////////////////////////////////////////////////
	private static bool IsTypeKey(string key, string typeName) => typeName.Length > 0 && (key == typeName || key.EndsWith("." + typeName));
	/// <summary>
	/// A null typeName takes every owner. Otherwise the owner key must equal it or end in '.' plus
	/// it, so 'Inner' matches 'pkg.Outer.Inner' but not 'pkg.MyInner', and an empty name matches
	/// nothing.
	/// </summary>
	private IEnumerable<(string Key, GenericTypeInfo Record)> MemberRecords(string typeName, bool methods) {
		foreach(KeyValuePair<string, List<GenericTypeInfo>> owner in _g1597) {
			if(typeName != null && !IsTypeKey(owner.Key, typeName)) continue;
			foreach(GenericTypeInfo record in owner.Value)
				if(methodHeaders.TryGetValue(record, out _) == methods)
					yield return (owner.Key, record);
		}
	}
	/// <summary>
	/// True when any owner matching typeName by that suffix rule has a method record named
	/// methodName, whatever its parameters.
	/// </summary>
	private bool DeclaresMethod(string typeName, string methodName) {
		foreach((string _, GenericTypeInfo record) in MemberRecords(typeName, true))
			if(record.Declaration._g409 == methodName) return true;
		return false;
	}
	private MethodInfo ToMethodInfo(string key, GenericTypeInfo record) {
		return methodInfos.GetValue(record, r => {
			string name = r.Declaration._g409;
			// Takes the simple type name after the last dot: 'pkg.Outer' gives 'Outer', and a key
			// without a dot stays whole.
			string typeName = key.Substring(key.LastIndexOf('.') + 1);
			// Counts the same-named method records before this one in the owner's list: for
			// foo(int), bar(), foo(String), the second foo gets 1.
			int overloadIndex = 0;
			foreach(GenericTypeInfo other in _g1597[key]) {
				if(other == r) break;
				if(other.Declaration._g409 == name && methodHeaders.TryGetValue(other, out _)) overloadIndex++;
			}
			methodHeaders.TryGetValue(r, out string header);
			// Looked up by simple name; if no type is found, the three flags stay false and
			// DeclaringClass is keyed by the key string.
			EnumTypeInfo type = _g1613(typeName);
			bool isOverride = false, isImplementation = false, isVirtual = false;
			if(type != null) {
				// Each flag compares by method name only, so all overloads of a name get the same
				// flags.
				foreach(EnumTypeInfo baseType in _g1685(type))
					isOverride |= DeclaresMethod(baseType._g704, name);
				// Set only for a parent whose resolved type has the kind _g160.InterfaceType and
				// declares a method of that name.
				foreach(_g424 parent in type.Copyright_LorriVik_g1471)
					isImplementation |= _g1613(parent._g425)?.Copyright_LorriVik_g1396 == _g160.InterfaceType && DeclaresMethod(parent._g425, name);
				foreach(List<EnumTypeInfo> types in _g747.Values)
					foreach(EnumTypeInfo other in types)
						isVirtual |= other != type && _g1622(other._g704, other._g429, type._g704, type._g429) && DeclaresMethod(other._g704, name);
			}
			// IsPrivate depends on finding 'private' in the header outside literals; a record
			// without a header counts as not private.
			return new MethodInfo {
				DeclaringClass = ToMappedInfo(type ?? (object)key, typeName, false), Name = name, OverloadIndex = overloadIndex,
				IsPrivate = StringHelper.IndexOfOutsideLiterals(header ?? "", "private") > -1, IsOverride = isOverride, IsImplementation = isImplementation, IsVirtual = isVirtual
			};
		});
	}
	private MappedMemberInfo ToMappedInfo(object item, string name, bool isPrivate) => mappedInfos.GetValue(item, _ => new MappedMemberInfo { Name = name, IsPrivate = isPrivate });
	/// <summary>
	/// A null methodName returns all methods of the matching owners; a null typeName searches all
	/// owners.
	/// </summary>
	private List<MethodInfo> Methods(string typeName, string methodName) {
		List<MethodInfo> methods = new();
		foreach((string key, GenericTypeInfo record) in MemberRecords(typeName, true))
			if(methodName == null || record.Declaration._g409 == methodName)
				methods.Add(ToMethodInfo(key, record));
		return methods;
	}
	////////////////////////////////////////////////////////////////////////////
	public ClassInfo FindClass(string typeName) => _g1615(typeName, out EnumTypeInfo type) ? ToClassInfo(type) : null;
	/// <summary>The type being converted, with the names of its nested types.</summary>
	public ClassInfo EnclosingTypeNestedClassList => CurrentClass is EnumTypeInfo type ? ToClassInfo(type) : null;
	/// <summary>
	/// Built anew on each call rather than cached; ClassName and CSharpName are both the declared
	/// name.
	/// </summary>
	private static ClassInfo ToClassInfo(EnumTypeInfo type) {
		ClassInfo info = new() { ClassName = type._g704, CSharpName = type._g704, TypeParameterCount = type._g429 };
		info.NestedClassNames.AddRange(type._g1470);
		return info;
	}
	public bool IsProgramType(string typeName, int typeParameterCount) => _g1615(typeName, typeParameterCount);
	/// <summary>A type of the .NET System namespace.</summary>
	public bool IsSystemType(string name) => name == "System" || Type.GetType((name.StartsWith("System.") ? "" : "System.") + name) != null;
	/// <summary>"qualifier.name" is a field of a declared type.</summary>
	public bool IsQualifiedMember(string name, string qualifier) => _g1663(qualifier + "." + name);
	////////////////////////////////////////////////////////////////////////////
	public IReadOnlyList<MethodInfo> FindAllMethodsDeclaredInClassNamed(string typeName) => Methods(typeName, null);
	public IReadOnlyList<MethodInfo> LookupAllMethodsDeclaredInJavaClassMatchingName(string methodName) => Methods(null, methodName);
	public bool FindMethod(string methodName) => FindMethod(methodName, out _);
	/// <summary>
	/// With several matches, methodInfo is the first in the order MemberRecords yields them; on
	/// false it is null.
	/// </summary>
	public bool FindMethod(string methodName, out MethodInfo methodInfo) {
		List<MethodInfo> methods = Methods(null, methodName);
		methodInfo = methods.Count > 0 ? methods[0] : null;
		return methods.Count > 0;
	}
	public bool FindMappedMethod(string methodName, string typeName) => FindMappedMethod(methodName, typeName, out _);
	public bool FindMappedMethod(string methodName, string typeName, out MethodInfo methodInfo) {
		List<MethodInfo> methods = Methods(typeName, methodName);
		methodInfo = methods.Count > 0 ? methods[0] : null;
		return methods.Count > 0;
	}
	public bool FindMappedField(string fieldName) => FindField(fieldName, null, out _);
	public bool FindMappedField(string fieldName, string typeName) => FindField(fieldName, typeName, out _);
	public bool FindMappedField(string fieldName, string typeName, out MappedMemberInfo fieldInfo) => FindField(fieldName, typeName, out fieldInfo);
	/// <summary>
	/// Returns the first field record with the name; its info is cached per record and always
	/// marked not private.
	/// </summary>
	private bool FindField(string fieldName, string typeName, out MappedMemberInfo fieldInfo) {
		foreach((string _, GenericTypeInfo record) in MemberRecords(typeName, false)) {
			if(record.Declaration._g409 == fieldName) {
				fieldInfo = ToMappedInfo(record, fieldName, false);
				return true;
			}
		}
		fieldInfo = null;
		return false;
	}
	public bool FindMappedClass(string typeName) => FindMappedClass(typeName, out _);
	/// <summary>A declared type (the registry keeps no type modifiers: not taken as private).</summary>
	public bool FindMappedClass(string typeName, out MappedMemberInfo classInfo) {
		classInfo = null;
		if(!_g1615(typeName, out EnumTypeInfo type)) return false;
		classInfo = ToMappedInfo(type, type._g704, false);
		return true;
	}
	/// <summary>The method is one of the methods used (no list: all are taken as used).</summary>
	public bool IsCurrentMethodUsed(IReadOnlyList<MethodReference> usedMethods, int overloadIndex) {
		// Null means there is no list, so every method counts as used; an empty list matches none.
		if(usedMethods == null) return true;
		foreach(MethodReference method in usedMethods)
			if(method.OverloadIndex == overloadIndex) return true;
		return false;
	}
	/// <summary>The methods the type calls, as the member data recorded them.</summary>
	public void GetAllCalledMethodNamesInClass(string typeName, string methodName, HashSet<CalledMethod> calledMethods) {
		foreach(IReadOnlyList<string> names in new[] { JavaToCSharpLogic.TypeMemberData.Current.CalledMethodNamesOf(typeName), JavaToCSharpLogic.TypeMemberData.Current.CalledStaticMethodNamesOf(typeName) })
			if(names != null)
				foreach(string name in names)
					calledMethods.Add(new CalledMethod(name));
	}
	////////////////////////////////////////////////////////////////////////////
	// members of System.String that a namespace-qualified name could be taken for
	public bool IsStandardStringClassMethod(string name) => Array.Exists(typeof(string).GetMethods(), method => method.Name == name);
	public bool IsStandardStringClassProperty(string name) => typeof(string).GetProperty(name) != null;
	public bool IsStandardStringClassField(string name) => typeof(string).GetField(name) != null;
	/// <summary>
	/// GetMember sees public members of every kind, so a method, property or field name all return
	/// true.
	/// </summary>
	public bool IsStandardStringClassInfo(string name) => typeof(string).GetMember(name).Length > 0;
	/// <summary>
	/// Only const fields are literals: String.Empty is static readonly, so 'Empty' gives false here
	/// but true for IsStandardStringClassField.
	/// </summary>
	public bool IsStandardStringClassConstant(string name) => typeof(string).GetField(name)?.IsLiteral == true;
	public bool IsStandardStringClassType(string name) => name == "String" || name == "string" || typeof(string).GetNestedType(name) != null;
}

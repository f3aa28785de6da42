/*
 * Records the fields of the converted types keyed by class name, the local variables in one list
 * in declaration order, method-name lists and member renames, all held in the shared Current
 * instance. Queries about the current type read ConversionState.Current.CurrentClassName each time
 * they run, so their answers follow whichever class the conversion is working on. AddField and
 * RegisterLocalVariable also add each name once to ConversionState.Current.DeclaredNames.
 * TryGetVariableType resolves a name to a local before it looks at fields, and searches the newest
 * local first.
 */
using System;
using System.Collections.Generic;

namespace JavaToCSharpLogic;

// The members of the types being converted, as the field and property conversion records and asks them.
internal sealed class TypeMemberData
{
	/// <summary>
	/// TypeName holds the full type text that AddField receives, not the bare name.
	/// </summary>
	private sealed record FieldData(string Name, string TypeName, bool IsPrivate, bool IsStatic, bool IsConst, string PropertyName);
	private sealed record LocalData(string Name, string TypeName, int LineIndex, bool IsFinal);

	/// <summary>
	/// The comparison is ordinal and exact, so "Integer" or "Object" is disallowed for const, while
	/// the Java names boolean and String are allowed.
	/// </summary>
	private static readonly HashSet<string> s_constTypes = new(StringComparer.Ordinal)
	{
		"sbyte", "byte", "short", "ushort", "int", "uint", "long", "ulong", "char", "float", "double", "decimal", "bool", "string",
		"boolean", "String", "java.lang.String"
	};

	/// <summary>
	/// The key is the className passed to AddField, and fields keep their declaration order.
	/// </summary>
	private readonly Dictionary<string, List<FieldData>> _fields = new();
	private readonly Dictionary<string, List<string>> _methodNames = new();
	private readonly Dictionary<string, List<string>> _staticMethodNames = new();
	/// <summary>
	/// The key is the old member name alone, so a rename applies under that name in every type.
	/// </summary>
	private readonly Dictionary<string, (string NewName, MemberRenameKind Kind)> _renames = new();
	/// <summary>
	/// Locals are not split by class or method; the list keeps every local in the order it was
	/// registered.
	/// </summary>
	private readonly List<LocalData> _locals = new();

	/// <summary>
	/// This single shared instance is what callers use, so state from one type stays until it is
	/// overwritten.
	/// </summary>
	public static TypeMemberData Current { get; } = new();

	// code to be added to the constructors and static constructor of the current type
	public TypeMemberCodeData InitializationCode { get; set; }

	private static string CurrentTypeName => ConversionState.Current.CurrentClassName;

	/// <summary>
	/// The field counts as private if either private flag is set and as static if it is static or
	/// implicitly static. A repeated name is appended rather than replaced, and TryGetVariableType
	/// finds the first one.
	/// </summary>
	public void AddField(string name, bool isPrivateField, bool hadPrivateModifier, string className, string typeName, bool isConst, bool isStatic,
		string genericArguments, string arrayDimensions, string fullTypeName, bool applyRenames, bool isImplicitlyStatic, string propertyName)
	{
		if (!_fields.TryGetValue(className, out List<FieldData> fields))
			_fields[className] = fields = new List<FieldData>();
		fields.Add(new FieldData(name, fullTypeName, isPrivateField || hadPrivateModifier, isStatic || isImplicitlyStatic, isConst, propertyName));
		if (!ConversionState.Current.DeclaredNames.Contains(name))
			ConversionState.Current.DeclaredNames.Add(name);
	}

	public void RegisterLocalVariable(string name, string typeName, int lineIndex, bool isFinal, string genericArguments, string arrayDimensions, string fullTypeName)
	{
		// When fullTypeName is empty, the type is rebuilt from its parts, so "List" + "<String>" +
		// "" gives "List<String>".
		_locals.Add(new LocalData(name, fullTypeName.Length > 0 ? fullTypeName : typeName + genericArguments + arrayDimensions, lineIndex, isFinal));
		if (!ConversionState.Current.DeclaredNames.Contains(name))
			ConversionState.Current.DeclaredNames.Add(name);
	}

	// names of the instance and static methods of the current type and of the named type
	public IReadOnlyList<string> CalledMethodNames() => CalledMethodNamesOf(CurrentTypeName);
	public IReadOnlyList<string> CalledStaticMethodNames() => CalledStaticMethodNamesOf(CurrentTypeName);
	/// <summary>
	/// Returns null, not an empty list, when the type has no entry.
	/// </summary>
	public IReadOnlyList<string> CalledMethodNamesOf(string typeName) => _methodNames.TryGetValue(typeName, out List<string> names) ? names : null;
	public IReadOnlyList<string> CalledStaticMethodNamesOf(string typeName) => _staticMethodNames.TryGetValue(typeName, out List<string> names) ? names : null;

	// the declared type of a local variable, else of a field of the current type
	public bool TryGetVariableType(string name, out string typeName)
	{
		// Scanning backwards lets the most recent local of a name shadow earlier ones and any
		// field of the same name.
		for (int i = _locals.Count - 1; i > -1; i--)
		{
			if (_locals[i].Name == name)
			{
				typeName = _locals[i].TypeName;
				return true;
			}
		}
		// Only fields of the current type are searched, not those of other classes.
		if (_fields.TryGetValue(CurrentTypeName, out List<FieldData> fields))
		{
			foreach (FieldData field in fields)
			{
				if (field.Name == name)
				{
					typeName = field.TypeName;
					return true;
				}
			}
		}
		typeName = "";
		return false;
	}

	/// <summary>
	/// Unlike the lookups by type, this searches the instance and static names of every recorded
	/// type.
	/// </summary>
	public bool DeclaresMethod(string name)
	{
		foreach (List<string> names in _methodNames.Values)
			if (names.Contains(name))
				return true;
		foreach (List<string> names in _staticMethodNames.Values)
			if (names.Contains(name))
				return true;
		return false;
	}

	// an instance field of the current type is used in the expression
	public bool ContainsInstanceMemberReference(string expression)
	{
		// With no fields recorded for the current type, no reference can be found.
		if (!_fields.TryGetValue(CurrentTypeName, out List<FieldData> fields))
			return false;
		foreach (FieldData field in fields)
		{
			// Static fields are skipped, and a field counts as used when IndexOfNonMemberWord
			// finds its name from index 0.
			if (!field.IsStatic && StringHelper.IndexOfNonMemberWord(expression, field.Name, 0) > -1)
				return true;
		}
		return false;
	}

	// C# 'const' is only for the built-in value types and string
	public bool IsTypeDisallowedForConst(string typeName) => !s_constTypes.Contains(typeName.Trim());

	public void ReplaceStaticInstanceNames(ref string code, IReadOnlyDictionary<string, string> staticInstanceNames)
	{
		// Replacements run in dictionary order, and each one works on the previous result, so a
		// value that matches a later key is replaced again.
		foreach (KeyValuePair<string, string> name in staticInstanceNames)
			code = StringHelper.ReplaceWord(code, name.Key, name.Value, true);
	}

	public bool TryGetRenamedMember(string name, out string newName, out MemberRenameKind renameKind)
	{
		if (_renames.TryGetValue(name, out var rename))
		{
			newName = rename.NewName;
			renameKind = rename.Kind;
			return true;
		}
		// On a miss, newName still holds the original name and the kind is None, so callers can
		// use newName either way.
		newName = name;
		renameKind = MemberRenameKind.None;
		return false;
	}

	/// <summary>
	/// Only the kind changes: an existing new name is kept, and a name with no entry is mapped to
	/// itself.
	/// </summary>
	public void SetRenameKind(string name, MemberRenameKind renameKind) =>
		_renames[name] = (_renames.TryGetValue(name, out var rename) ? rename.NewName : name, renameKind);
}

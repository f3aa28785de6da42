using System;
using System.Collections.Generic;

/// <summary>Namespaces in use by the converted file.</summary>
internal sealed partial class _g619
{
	public SortedSet<string> _g628 {get;} = new SortedSet<string>(StringComparer.Ordinal); // the usings in alphabetical order, as in the samples
}

/// <summary>State of the main pass over one file.</summary>
internal sealed partial class _g2119
{
	public Stack<CodeBlock> _g2135 {get; private set;} = new Stack<CodeBlock>();
	public Dictionary<string, string> _g2137 {get; private set;} = new Dictionary<string, string>();
	public Dictionary<string, string> _g2138 {get; private set;} = new Dictionary<string, string>();
	public bool _g2139 {get; set;}
	public _g619 _g2140 {get; private set;} = new _g619();
	public bool ElvaLin_g2141 {get; set;}
	public bool _g2142 {get; set;}
	public string _g2143 {get; set;} = "";
	public List<string> _g2144 {get; private set;} = new List<string>();
	public bool _g2146IsFragment {get; private set;}

	/// <summary>
	/// new Stack(IEnumerable) pushes items from the top down, which reverses the order, so copying
	/// twice restores the original order. CodeBlock items are shared. _g2140 is shared with the
	/// copy, so usings added through the copy also appear in the original.
	/// </summary>
	public _g2119 _g139
	{
		get
		{
			_g2119 copy = (_g2119)MemberwiseClone();
			copy._g2135 = new Stack<CodeBlock>(new Stack<CodeBlock>(_g2135));
			copy._g2137 = new Dictionary<string, string>(_g2137);
			copy._g2138 = new Dictionary<string, string>(_g2138);
			copy._g2144 = new List<string>(_g2144);
			return copy;
		}
	}

	public void _g2145(bool isFragment)
	{
		_g2146IsFragment = isFragment;
	}

	public void _g2182(_g2035 blockType, out string label)
	{
		label = "";
	}
}

/// <summary>Base of scope trackers: a stack of type scopes.</summary>
internal abstract class _g1439
{
	protected readonly Stack<Copyright_LorriVik_g1441> _g1392 = new Stack<Copyright_LorriVik_g1441>();
	protected bool _g1394;

	internal class Copyright_LorriVik_g1441
	{
		public string _g704 {get;}
		public string _g427 {get; set;} = "";

		public Copyright_LorriVik_g1441(string typeName, IReadOnlyList<string> relatedNames, _g160 context, IReadOnlyDictionary<string, List<string>> typeMap)
		{
			_g704 = typeName;
		}
	}

	public virtual void Copyright_LorriVik_g1446(string typeName, string baseTypeName)
	{
		// The base type name is recorded only when the named type is the top scope. Otherwise the
		// call does nothing.
		if (_g1392.Count > 0 && _g1392.Peek()._g704 == typeName)
			_g1392.Peek()._g427 = baseTypeName;
	}

	protected void _g1428()
	{
		_g1394 = false;
	}

	protected void _g1435()
	{
	}
}

/// <summary>Registry base: declared nested types, fields and constructors per type.</summary>
internal abstract class _g1592
{
	protected readonly List<NestedTypeInfo> _g1594 = new List<NestedTypeInfo>();
	protected readonly Dictionary<string, List<NestedTypeInfo>> Copyright_LorriVik_g1596 = new Dictionary<string, List<NestedTypeInfo>>();
	protected readonly Dictionary<string, List<GenericTypeInfo>> _g1597 = new Dictionary<string, List<GenericTypeInfo>>();
	protected readonly Dictionary<string, List<_g2351>> _g1598 = new Dictionary<string, List<_g2351>>();

	protected readonly Dictionary<string, List<EnumTypeInfo>> _g747 = new Dictionary<string, List<EnumTypeInfo>>();
	private readonly Dictionary<string, List<EnumTypeInfo>> _typesByQualifiedName = new Dictionary<string, List<EnumTypeInfo>>();

	/// <summary>
	/// Clears every table. An override that does not call this leaves the tables filled.
	/// </summary>
	public virtual void Copyright_LorriVik_g26()
	{
		_g747.Clear();
		_typesByQualifiedName.Clear();
		_g1594.Clear();
		Copyright_LorriVik_g1596.Clear();
		_g1597.Clear();
		_g1598.Clear();
	}

	/// <summary>Records a declared type under its simple and its qualified name.</summary>
	public void _g1612(string typeName, EnumTypeInfo type)
	{
		// TryAdd keeps an existing list, so types sharing a simple or qualified name pile up under
		// it. Adding the same type twice lists it twice.
		_g747.TryAdd(typeName, new List<EnumTypeInfo>());
		_g747[typeName].Add(type);
		_typesByQualifiedName.TryAdd(type._g1459, new List<EnumTypeInfo>());
		_typesByQualifiedName[type._g1459].Add(type);
	}

	private static EnumTypeInfo FindType(Dictionary<string, List<EnumTypeInfo>> types, string name, int typeParameterCount)
	{
		if (!types.TryGetValue(name, out List<EnumTypeInfo> candidates))
			return null;
		foreach (EnumTypeInfo candidate in candidates)
		{
			// The first candidate in registration order wins. A null parameter list counts as 0,
			// and a negative count matches any candidate.
			if (typeParameterCount < 0 || (candidate._g1458?.Count ?? 0) == typeParameterCount)
				return candidate;
		}
		return null;
	}

	public EnumTypeInfo _g1613(string typeName) => FindType(_g747, typeName, -1);
	public EnumTypeInfo _g1613(string typeName, int typeParameterCount) => FindType(_g747, typeName, typeParameterCount);
	public EnumTypeInfo _g1614(string qualifiedName) => FindType(_typesByQualifiedName, qualifiedName, -1);
	public EnumTypeInfo _g1614(string qualifiedName, int typeParameterCount) => FindType(_typesByQualifiedName, qualifiedName, typeParameterCount);

	public bool _g1615(string typeName) => _g1615(typeName, -1, out _);
	public bool _g1615(string typeName, out EnumTypeInfo type) => _g1615(typeName, -1, out type);
	public bool _g1615(string typeName, int typeParameterCount) => _g1615(typeName, typeParameterCount, out _);

	/// <summary>Looks a type up by simple name, then by qualified name; a negative count accepts any arity.</summary>
	public bool _g1615(string typeName, int typeParameterCount, out EnumTypeInfo type)
	{
		// A match by simple name takes precedence over one by qualified name.
		type = FindType(_g747, typeName, typeParameterCount) ?? FindType(_typesByQualifiedName, typeName, typeParameterCount);
		return type != null;
	}

	/// <summary>Two member signatures match when their parameter types match one by one.</summary>
	protected static bool _g1624(IReadOnlyList<VariableInfo> first, IReadOnlyList<VariableInfo> second)
	{
		// A null list counts as empty, so two nulls match.
		if ((first?.Count ?? 0) != (second?.Count ?? 0))
			return false;
		for (int index = 0; index < (first?.Count ?? 0); index++)
		{
			if (first[index]._g2249.TypeText != second[index]._g2249.TypeText)
				return false;
		}
		return true;
	}

	/// <summary>The first declared generic-type member with the given name.</summary>
	public GenericTypeInfo _g1683(string memberName)
	{
		foreach (List<GenericTypeInfo> members in _g1597.Values)
		{
			foreach (GenericTypeInfo member in members)
			{
				if (member.Declaration._g409 == memberName)
					return member;
			}
		}
		return null;
	}

	/// <summary>The declared nested-type/field item with the given name.</summary>
	public NestedTypeInfo _g1684(string name)
	{
		// The first match in registration order.
		foreach (NestedTypeInfo item in _g1594)
		{
			if (item.TypeName == name)
				return item;
		}
		return null;
	}

	/// <summary>The declared item with the given name, telling whether the current type or another type declares it as a member.</summary>
	public NestedTypeInfo _g1684(string name, out bool isCurrentTypeMember, out bool isOtherTypeMember)
	{
		isCurrentTypeMember = false;
		isOtherTypeMember = false;
		// Every owner is checked, so both flags can be true when several types declare the name.
		foreach (KeyValuePair<string, List<NestedTypeInfo>> owner in Copyright_LorriVik_g1596)
		{
			foreach (NestedTypeInfo item in owner.Value)
			{
				if (item.TypeName != name)
					continue;
				if (owner.Key == _g2331._g2332._g1433)
					isCurrentTypeMember = true;
				else
					isOtherTypeMember = true;
			}
		}
		return _g1684(name);
	}

	/// <summary>The type currently being converted.</summary>
	public EnumTypeInfo Copyright_LorriVik_g1611 => _g1614(_g2331._g2332._g1433);

	/// <summary>Splits a type argument or parameter list ("&lt;K, V&gt;" or "K, V") at its top-level commas.</summary>
	private static List<string> SplitTypeList(string typeList)
	{
		List<string> items = new List<string>();
		string text = (typeList ?? "").Trim();
		// For example, "<K, Map<K, V>>" gives "K" and "Map<K, V>", because commas inside nested
		// angle brackets are skipped. Null or blank input gives an empty list.
		if (text.StartsWith('<') && text.EndsWith('>'))
			text = text.Substring(1, text.Length - 2);
		int depth = 0;
		int start = 0;
		for (int index = 0; index < text.Length; index++)
		{
			if (text[index] == '<')
				depth++;
			else if (text[index] == '>')
				depth--;
			else if (text[index] == ',' && depth == 0)
			{
				items.Add(text.Substring(start, index - start).Trim());
				start = index + 1;
			}
		}
		if (text.Trim().Length > 0)
			items.Add(text.Substring(start).Trim());
		return items;
	}

	/// <summary>Whether the type 'name' encloses the declared type 'typeName'.</summary>
	public bool _g1619(string name, int typeParameterCount, string typeName)
	{
		// The dots around both sides make "Outer" match "pkg.Outer.Inner" but not "MyOuter.Inner".
		// A type never encloses itself.
		EnumTypeInfo type = _g1613(typeName);
		return type != null && type._g704 != name && _g1613(name, typeParameterCount) != null
			&& ("." + type._g1459 + ".").Contains("." + name + ".");
	}

	/// <summary>Whether the type 'name' is, or extends or implements (directly or not), the type 'baseName'.</summary>
	public bool _g1622(string name, int typeParameterCount, string baseName, int baseTypeParameterCount)
	{
		return Derives(name, typeParameterCount, baseName, baseTypeParameterCount, new HashSet<string>());
	}

	/// <summary>
	/// The name and arity must match exactly. The visited set, keyed by qualified name, ends cyclic
	/// declarations.
	/// </summary>
	private bool Derives(string name, int typeParameterCount, string baseName, int baseTypeParameterCount, HashSet<string> visited)
	{
		if (name == baseName && typeParameterCount == baseTypeParameterCount)
			return true;
		EnumTypeInfo type = _g1613(name, typeParameterCount);
		if (type == null || !visited.Add(type._g1459))
			return false;
		foreach (_g424 parent in type.Copyright_LorriVik_g1471)
		{
			if (Derives(parent._g425, parent._g429, baseName, baseTypeParameterCount, visited))
				return true;
		}
		return false;
	}

	/// <summary>The base type named in the declaration of a declared type.</summary>
	public _g424 Copyright_LorriVik_g1626(string typeName, int typeParameterCount) => _g1613(typeName, typeParameterCount)?._g1472;

	/// <summary>Whether the name is a declared enum that stays an enum.</summary>
	public bool _g1627(string typeName) => (_g1613(typeName) ?? _g1614(typeName))?._g2427 == true; // a simple or a qualified name

	/// <summary>Whether a qualified type name is qualified by a package rather than by a declared type.</summary>
	public bool _g1629(string typeName)
	{
		int lastPeriod = typeName.LastIndexOf('.');
		// No period, or a period only at the start, gives false. "java.util.List" gives true
		// unless "java.util" is a declared type.
		return lastPeriod > 0 && !_g1615(typeName.Substring(0, lastPeriod));
	}

	/// <summary>Whether a local variable of the current method has the name.</summary>
	public bool _g1634(string name) => _g1684(name) != null;

	/// <summary>Whether the current type declares a field with the name.</summary>
	public bool Copyright_LorriVik_g1636(string name)
	{
		if (!_g1597.TryGetValue(_g2331._g2332._g1433, out List<GenericTypeInfo> fields))
			return false;
		foreach (GenericTypeInfo field in fields)
		{
			if (field.Declaration._g409 == name)
				return true;
		}
		return false;
	}

	/// <summary>Whether the current type declares a method with the name.</summary>
	public virtual bool _g1637(string name)
	{
		if (!Copyright_LorriVik_g1596.TryGetValue(_g2331._g2332._g1433, out List<NestedTypeInfo> members))
			return false;
		foreach (NestedTypeInfo member in members)
		{
			if (member.TypeName == name)
				return true;
		}
		return false;
	}

	/// <summary>Whether a member's access name differs from its name and is the name of a method of the current type.</summary>
	public bool _g1638(string memberName, string accessName) => memberName != accessName && _g1637(accessName);

	/// <summary>Whether the name is a type parameter of the current type.</summary>
	public bool _g1640(string name) => _g1640(name, out _);

	/// <summary>Whether the name is a type parameter of the current type; isDeclaredType tells whether a declared type has the same name.</summary>
	public bool _g1640(string name, out bool isDeclaredType)
	{
		isDeclaredType = _g1615(name);
		// isDeclaredType is set whether or not the name is a type parameter.
		return SplitTypeList(_g2331._g2332._g2344).Contains(name);
	}

	/// <summary>Whether any declared type declares a method with the name.</summary>
	public bool _g1652(string name)
	{
		foreach (List<NestedTypeInfo> members in Copyright_LorriVik_g1596.Values)
		{
			foreach (NestedTypeInfo member in members)
			{
				if (member.TypeName == name)
					return true;
			}
		}
		return false;
	}

	/// <summary>Type parameters of the types enclosing a declared type, outermost first.</summary>
	public IReadOnlyList<string> _g1660(string qualifiedName)
	{
		List<string> typeParameters = new List<string>();
		// For "A.B.C" this looks up "A" and then "A.B", never the type itself, which keeps the
		// outermost type's parameters first.
		for (int period = qualifiedName.IndexOf('.'); period > -1; period = qualifiedName.IndexOf('.', period + 1))
		{
			EnumTypeInfo outerType = _g1614(qualifiedName.Substring(0, period));
			if (outerType?._g1458 != null)
				typeParameters.AddRange(outerType._g1458);
		}
		return typeParameters;
	}

	/// <summary>The outer type parameters of a declared type as unbounded wildcards, one per parameter.</summary>
	public IReadOnlyList<string> _g1662(string qualifiedName)
	{
		// Outer parameters K and V give "?", "?".
		List<string> wildcards = new List<string>();
		foreach (string typeParameter in _g1660(qualifiedName))
			wildcards.Add("?");
		return wildcards;
	}

	/// <summary>Whether "Type.member" names a field declared by a declared type.</summary>
	public bool _g1663(string qualifiedText)
	{
		int lastPeriod = qualifiedText.LastIndexOf('.');
		// A name with no period, or with one only at the start, is rejected. Fields are looked up
		// under the type's qualified name.
		if (lastPeriod < 1 || !_g1615(qualifiedText.Substring(0, lastPeriod).Trim(), out EnumTypeInfo type))
			return false;
		if (!_g1597.TryGetValue(type._g1459, out List<GenericTypeInfo> fields))
			return false;
		string memberName = qualifiedText.Substring(lastPeriod + 1).Trim();
		foreach (GenericTypeInfo field in fields)
		{
			if (field.Declaration._g409 == memberName)
				return true;
		}
		return false;
	}

	/// <summary>The type parameter at a position of a type parameter list ("" if there is none).</summary>
	public string _g1665(string typeParameters, int index)
	{
		List<string> items = SplitTypeList(typeParameters);
		return index >= 0 && index < items.Count ? items[index] : "";
	}

	/// <summary>The name (without its bound) of the type parameter at a position of a type parameter list.</summary>
	public string Copyright_LorriVik_g1666(string typeParameters, int index)
	{
		string typeParameter = _g1665(typeParameters, index);
		// The name is cut at the first space, so "T extends Number" gives "T".
		int space = typeParameter.IndexOf(' ');
		return space > -1 ? typeParameter.Substring(0, space) : typeParameter;
	}

	/// <summary>The declared types that a declared type extends, nearest first.</summary>
	public IEnumerable<EnumTypeInfo> _g1685(EnumTypeInfo type)
	{
		// The set starts with the type itself, so a chain that leads back to it ends. The walk
		// also stops at the first base that is not declared, such as a library class.
		HashSet<EnumTypeInfo> visited = new HashSet<EnumTypeInfo> {type};
		for (_g424 baseType = type._g1472; baseType != null; )
		{
			EnumTypeInfo declaredBase = _g1613(baseType._g425, baseType._g429);
			if (declaredBase == null || !visited.Add(declaredBase))
				yield break;
			yield return declaredBase;
			baseType = declaredBase._g1472;
		}
	}
}

/// <summary>Base of declared type information.</summary>
internal abstract class _g1464
{
	public string _g704 {get;}
	public string _g1459 {get;}
	public _g160 Copyright_LorriVik_g1396 {get;}
	public IReadOnlyList<string> _g1458 {get;}
	public bool _g1469 {get;}
	public bool IsGeneric {get;}
	public List<_g424> Copyright_LorriVik_g1471 {get;} = new List<_g424>();
	private readonly List<string> _nestedTypeNames = new List<string>();

	/// <summary>Base class named after "extends" in the declaration (null for none or for interfaces).</summary>
	public _g424 _g1472 {get; private set;}

	/// <summary>Number of type parameters.</summary>
	public int _g429 => _g1458?.Count ?? 0;

	/// <summary>The type parameters with their bounds ("T extends Number" gives T and Number).</summary>
	public List<_g1482> Copyright_LorriVik_g706
	{
		get
		{
			List<_g1482> parameters = new List<_g1482>();
			foreach (string segment in _g1458 ?? new List<string>())
			{
				// "T extends Number" gives ("T", "Number"), and an unbounded parameter gets "".
				int extendsIndex = segment.IndexOf(" extends ", StringComparison.Ordinal);
				parameters.Add(extendsIndex > -1 ? new _g1482(segment.Substring(0, extendsIndex).Trim(), segment.Substring(extendsIndex + " extends ".Length).Trim()) : new _g1482(segment.Trim(), ""));
			}
			return parameters;
		}
	}

	protected _g1464(string name, string qualifiedName, _g160 kind, IReadOnlyList<string> segments, bool isNestedNonStatic, bool isGeneric)
	{
		_g704 = name;
		_g1459 = qualifiedName;
		Copyright_LorriVik_g1396 = kind;
		_g1458 = segments;
		_g1469 = isNestedNonStatic;
		IsGeneric = isGeneric;
	}

	/// <summary>Names of the nested types the type declares.</summary>
	public IReadOnlyList<string> _g1470 => _nestedTypeNames;

	/// <summary>Whether the type declares a nested type with the name.</summary>
	public bool _g1460(string nestedTypeName) => _nestedTypeNames.Contains(nestedTypeName);

	/// <summary>Records a nested type from its declaration ("static class Inner&lt;T&gt; extends ...").</summary>
	public void _g1463(string declaration, bool isInherited, Field.OriginKind origin, bool isGenerated)
	{
		// "static class Inner<T> extends Base {" gives "Inner", the word after the keyword. A
		// keyword in last place is not matched, and with no keyword the last word is used.
		string[] words = declaration.Split(new[] {' ', '\t', '<', '{'}, StringSplitOptions.RemoveEmptyEntries);
		for (int index = 0; index < words.Length - 1; index++)
		{
			if (words[index] is "class" or "interface" or "enum" or "record" or "@interface")
			{
				_nestedTypeNames.Add(words[index + 1]);
				return;
			}
		}
		if (words.Length > 0)
			_nestedTypeNames.Add(words[^1]);
	}

	/// <summary>The type parameter names, when the type is generic.</summary>
	public bool _g1475(out List<string> typeParameters)
	{
		// Returns a new list, or null when the type has no parameters.
		typeParameters = _g1458 != null && _g1458.Count > 0 ? new List<string>(_g1458) : null;
		return typeParameters != null;
	}

	/// <summary>Records a type named in the declaration's extends/implements list; a class's first one is its base class.</summary>
	public void Copyright_LorriVik_g1476(_g424 parentType)
	{
		// The first parent of a class becomes its base, and an interface never gets one. Every
		// parent, the base included, also goes into the parent list.
		if (_g1472 == null && Copyright_LorriVik_g1396 == _g160.ClassType)
			_g1472 = parentType;
		Copyright_LorriVik_g1471.Add(parentType);
	}
}

/// <summary>Constructor of a type with its parameters.</summary>
internal sealed class _g2351
{
	public _g408 _g958 {get;}
	public string _g2352 {get;}
	public bool _g577 {get;}
	public int _g2353 {get;}
	public List<VariableInfo> _g2354 {get;}

	public _g2351(string typeName, string qualifiedName, bool isStatic, int parameterCount, int firstVarArgIndex, List<VariableInfo> parameters)
	{
		// The varargs flag is set when firstVarArgIndex < parameterCount.
		_g958 = new _g408(typeName, false, true, false, parameterCount, firstVarArgIndex, firstVarArgIndex < parameterCount, isStatic, false);
		_g2352 = qualifiedName;
		_g577 = isStatic;
		_g2353 = firstVarArgIndex;
		_g2354 = parameters;
	}

	/// <summary>A 'this(...)' call at thisIndex inside a constructor of an inner type: passes the constructor's own outer instance on.</summary>
	public bool Copyright_LorriVik_g2356(ref string text, int thisIndex, bool isStatic)
	{
		return !isStatic && InsertOuterInstance(ref text, text.IndexOf('(', thisIndex), "outerInstance");
	}

	/// <summary>A 'base(...)' call at baseIndex whose base type is an inner type: passes the outer instance on.</summary>
	public bool _g2357(ref string text, string baseTypeName, bool isStatic, int baseIndex)
	{
		return !isStatic && InsertOuterInstance(ref text, text.IndexOf('(', baseIndex), "outerInstance");
	}

	/// <summary>'new Inner(...)' after nameStart: passes 'this' from the outer type, else the current type's own outer instance.</summary>
	public bool _g2358(ref string text, string shortName, int nameStart, bool isStatic)
	{
		if (isStatic || shortName != _g958._g409)
			return false;
		int dotIndex = _g2352.LastIndexOf('.');
		string outerTypeName = dotIndex > -1 ? _g2352.Substring(0, dotIndex) : "";
		// The outer type is the qualified name up to its last period. When that is the current
		// type, 'this' is passed. Otherwise the current type's own outer instance is passed.
		return InsertOuterInstance(ref text, text.IndexOf('(', nameStart), outerTypeName == _g2331._g2332._g1433 ? "this" : "outerInstance");
	}

	// Inserts the outer instance as first argument of the call whose '(' is at openIndex, when this constructor takes one and the call's arguments fit the other parameters.
	private bool InsertOuterInstance(ref string text, int openIndex, string outerInstance)
	{
		// This applies only to constructors whose first parameter is named outerInstance.
		if (openIndex < 0 || _g2354 == null || _g2354.Count == 0 || _g2354[0].ParameterName != "outerInstance")
			return false;
		string argumentText = PatternMatchingHelperMethods._g109(text, openIndex);
		List<string> arguments = argumentText.Trim().Length > 0 ? StringHelper._g1559(argumentText, ',', false) : new List<string>();
		// An outer instance already passed first is left alone, so running this again changes
		// nothing.
		if (arguments.Count > 0 && arguments[0].Trim() == outerInstance)
			return false;
		// With varargs, at least firstVarArgIndex - 1 arguments must be present. Otherwise there
		// must be exactly one fewer argument than parameters: parameters (outerInstance, int,
		// String) need 2.
		bool countFits = _g958._g414 ? arguments.Count >= _g2353 - 1 : arguments.Count == _g2354.Count - 1;
		if (!countFits || Source.Convert.MemberOverloadHelper.IsArgumentMismatch(arguments, _g958, _g2354.GetRange(1, _g2354.Count - 1)))
			return false;
		// "new Inner(x)" becomes "new Inner(this, x)", and "new Inner()" becomes "new
		// Inner(this)".
		text = text.Insert(openIndex + 1, outerInstance + (arguments.Count > 0 ? ", " : ""));
		return true;
	}
}

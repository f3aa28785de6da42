using System.Collections.Generic;

/// <summary>Namespaces in use by the converted file.</summary>
internal sealed class _g619
{
	public HashSet<string> _g628 {get;} = new HashSet<string>();
}

/// <summary>State of the main pass over one file.</summary>
internal sealed class _g2119
{
	public Stack<CodeBlock> _g2135 {get; private set;} = new Stack<CodeBlock>();
	public List<string> _g2137 {get; private set;} = new List<string>();
	public List<string> _g2138 {get; private set;} = new List<string>();
	public bool _g2139 {get; set;}
	public _g619 _g2140 {get; private set;} = new _g619();
	public bool ElvaLin_g2141 {get; set;}
	public bool _g2142 {get; set;}
	public string _g2143 {get; set;} = "";
	public List<string> _g2144 {get; private set;} = new List<string>();
	public bool _g2146IsFragment {get; private set;}

	public _g2119 _g139
	{
		get
		{
			_g2119 copy = (_g2119)MemberwiseClone();
			copy._g2135 = new Stack<CodeBlock>(new Stack<CodeBlock>(_g2135));
			copy._g2137 = new List<string>(_g2137);
			copy._g2138 = new List<string>(_g2138);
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
	protected readonly List<_g2433> _g1594 = new List<_g2433>();
	protected readonly Dictionary<string, List<_g2433>> Copyright_LorriVik_g1596 = new Dictionary<string, List<_g2433>>();
	protected readonly Dictionary<string, List<_g2393>> _g1597 = new Dictionary<string, List<_g2393>>();
	protected readonly Dictionary<string, List<_g2351>> _g1598 = new Dictionary<string, List<_g2351>>();

	private readonly Dictionary<string, List<_g2420>> _typesByName = new Dictionary<string, List<_g2420>>();
	private readonly Dictionary<string, List<_g2420>> _typesByQualifiedName = new Dictionary<string, List<_g2420>>();

	public virtual void Copyright_LorriVik_g26()
	{
		_typesByName.Clear();
		_typesByQualifiedName.Clear();
		_g1594.Clear();
		Copyright_LorriVik_g1596.Clear();
		_g1597.Clear();
		_g1598.Clear();
	}

	/// <summary>Records a declared type under its simple and its qualified name.</summary>
	public void _g1612(string typeName, _g2420 type)
	{
		_typesByName.TryAdd(typeName, new List<_g2420>());
		_typesByName[typeName].Add(type);
		_typesByQualifiedName.TryAdd(type._g1459, new List<_g2420>());
		_typesByQualifiedName[type._g1459].Add(type);
	}

	private static _g2420 FindType(Dictionary<string, List<_g2420>> types, string name, int typeParameterCount)
	{
		if (!types.TryGetValue(name, out List<_g2420> candidates))
			return null;
		foreach (_g2420 candidate in candidates)
		{
			if (typeParameterCount < 0 || (candidate._g1458?.Count ?? 0) == typeParameterCount)
				return candidate;
		}
		return null;
	}

	public _g2420 _g1613(string typeName) => FindType(_typesByName, typeName, -1);
	public _g2420 _g1613(string typeName, int typeParameterCount) => FindType(_typesByName, typeName, typeParameterCount);
	public _g2420 _g1614(string qualifiedName) => FindType(_typesByQualifiedName, qualifiedName, -1);
	public _g2420 _g1614(string qualifiedName, int typeParameterCount) => FindType(_typesByQualifiedName, qualifiedName, typeParameterCount);

	public bool _g1615(string typeName) => _g1615(typeName, -1, out _);
	public bool _g1615(string typeName, out _g2420 type) => _g1615(typeName, -1, out type);
	public bool _g1615(string typeName, int typeParameterCount) => _g1615(typeName, typeParameterCount, out _);

	/// <summary>Looks a type up by simple name, then by qualified name; a negative count accepts any arity.</summary>
	public bool _g1615(string typeName, int typeParameterCount, out _g2420 type)
	{
		type = FindType(_typesByName, typeName, typeParameterCount) ?? FindType(_typesByQualifiedName, typeName, typeParameterCount);
		return type != null;
	}

	/// <summary>Two member signatures match when their parameter types match one by one.</summary>
	protected static bool _g1624(IReadOnlyList<_g2326> first, IReadOnlyList<_g2326> second)
	{
		if ((first?.Count ?? 0) != (second?.Count ?? 0))
			return false;
		for (int index = 0; index < (first?.Count ?? 0); index++)
		{
			if (first[index]._g2249._g634 != second[index]._g2249._g634)
				return false;
		}
		return true;
	}

	/// <summary>The first declared generic-type member with the given name.</summary>
	public _g2393 _g1683(string memberName)
	{
		foreach (List<_g2393> members in _g1597.Values)
		{
			foreach (_g2393 member in members)
			{
				if (member.Declaration._g409 == memberName)
					return member;
			}
		}
		return null;
	}

	/// <summary>The declared nested-type/field item with the given name.</summary>
	public _g2433 _g1684(string name)
	{
		foreach (_g2433 item in _g1594)
		{
			if (item.TypeName == name)
				return item;
		}
		return null;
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
	public bool _g1470 {get;}
	public List<_g424> Copyright_LorriVik_g1471 {get;} = new List<_g424>();

	protected _g1464(string name, string qualifiedName, _g160 kind, IReadOnlyList<string> segments, bool isNestedNonStatic, bool isGeneric)
	{
		_g704 = name;
		_g1459 = qualifiedName;
		Copyright_LorriVik_g1396 = kind;
		_g1458 = segments;
		_g1469 = isNestedNonStatic;
		_g1470 = isGeneric;
	}
}

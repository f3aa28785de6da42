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

	public virtual void Copyright_LorriVik_g26()
	{
		_g1594.Clear();
		Copyright_LorriVik_g1596.Clear();
		_g1597.Clear();
		_g1598.Clear();
	}
}

/// <summary>Base of declared type information.</summary>
internal abstract class _g1464
{
	public string _g704 {get;}
	public string _g1459 {get;}
	public _g160 Copyright_LorriVik_g1396 {get;}
	public IReadOnlyList<string> _g1461 {get;}
	public bool _g1469 {get;}
	public bool _g1470 {get;}
	public List<_g424> Copyright_LorriVik_g1471 {get;} = new List<_g424>();

	protected _g1464(string name, string qualifiedName, _g160 kind, IReadOnlyList<string> segments, bool isNestedNonStatic, bool isGeneric)
	{
		_g704 = name;
		_g1459 = qualifiedName;
		Copyright_LorriVik_g1396 = kind;
		_g1461 = segments;
		_g1469 = isNestedNonStatic;
		_g1470 = isGeneric;
	}
}

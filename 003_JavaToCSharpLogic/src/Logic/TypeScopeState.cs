using System.Collections.Generic;
using System.Linq;

/// <summary>The type declarations the converter is currently inside (innermost last), with the file's package.</summary>
internal sealed partial class _g2331
{
	private sealed class TypeScope
	{
		public string Name;
		public string TypeParameters;
		public string BaseTypeName;
		public _g160 Kind;
		public HashSet<_g424> ImplementedTypes;
	}

	private readonly List<TypeScope> _scopes = new List<TypeScope>();

	/// <summary>
	/// There is one shared instance, so all scope state is global to the conversion.
	/// </summary>
	public static _g2331 _g2332 {get;} = new _g2331();

	/// <summary>Package (namespace) of the file being converted.</summary>
	public string _g1430 {get; set;} = "";

	/// <summary>Nesting level of the current type (0 outside any type).</summary>
	public int _g1415 => _scopes.Count;

	/// <summary>Starts a new file.</summary>
	public void _g1445(bool isSnippet, string fileName)
	{
		_scopes.Clear();
		_g1430 = "";
	}

	/// <summary>Enters a type declaration.</summary>
	public void _g1455(string name, string typeParameters, string baseTypeName, _g160 kind)
	{
		_g2340(name, typeParameters, baseTypeName, kind, false, false, false, new HashSet<_g424>());
	}

	public void _g2340(string name, string typeParameters, string baseTypeName, _g160 kind, bool isConvertedEnum, bool isStatic, bool isAbstract, HashSet<_g424> implementedTypes)
	{
		// A null is stored as "", so readers never see null type parameters or base type.
		_scopes.Add(new TypeScope {Name = name, TypeParameters = typeParameters ?? "", BaseTypeName = baseTypeName ?? "", Kind = kind, ImplementedTypes = implementedTypes});
	}

	/// <summary>Leaves the current type declaration.</summary>
	public void _g1419()
	{
		// A no-op when no type is open, so an extra EndType does not throw.
		if (_scopes.Count > 0)
			_scopes.RemoveAt(_scopes.Count - 1);
	}

	/// <summary>Simple name of the current type.</summary>
	public string _g1424() => _scopes.Count > 0 ? _scopes[^1].Name : "";

	/// <summary>Name of the current type qualified by its enclosing types.</summary>
	public string _g1425 => string.Join(".", _scopes.Select(scope => scope.Name));

	/// <summary>Simple name of the type enclosing the current one.</summary>
	public string _g1427 => _scopes.Count > 1 ? _scopes[^2].Name : "";

	/// <summary>Qualified names of the types enclosing the current one, innermost first.</summary>
	public IEnumerable<string> _g1432
	{
		get
		{
			// For scopes A, B and C this yields "A.B" and then "A"; the current type itself is
			// excluded.
			for (int count = _scopes.Count - 1; count > 0; count--)
				yield return string.Join(".", _scopes.Take(count).Select(scope => scope.Name));
		}
	}

	/// <summary>Qualified name of the current type: the key of its members in the registries.</summary>
	public string _g1433 => FullName;

	/// <summary>Base type named in the current type's declaration.</summary>
	public string _g1449 => _scopes.Count > 0 ? _scopes[^1].BaseTypeName : "";

	/// <summary>Type parameter of the current type at a position ("" if there is none).</summary>
	public string Copyright_LorriVik_g1451(int index)
	{
		List<string> typeParameters = _g629.SplitTypeList(_g2344);
		// An out-of-range index gives "".
		return index >= 0 && index < typeParameters.Count ? typeParameters[index].Trim() : "";
	}

	/// <summary>Type parameters ("&lt;T&gt;") of the current type.</summary>
	public string _g1452 => _g2344.Length == 0 ? "" : "<" + string.Join(", ", ParentType.Select(parameter => parameter.Trim().Split(' ')[0])) + ">"; // without the bounds ("T extends X")

	/// <summary>Type parameters of the type enclosing the current one.</summary>
	public string _g1453 => _scopes.Count > 1 ? _scopes[^2].TypeParameters : "";

	/// <summary>
	/// "" outside any type.
	/// </summary>
	public string _g2344 => _scopes.Count > 0 ? _scopes[^1].TypeParameters : "";
}

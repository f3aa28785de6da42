using System.Collections.Generic;

/// <summary>
/// Name-conflict checks for the C# names of declared members: C# forbids a member named like its enclosing type, a field
/// named like a method of the type, and a renamed method taking the name of another method. A conflict caused only by the
/// converted (idiomatic) name is solved by discarding that name; a conflict of the original name is reported.
/// </summary>
internal static class NameConflictCheck
{
	/// <summary>Whether the member name is the name of the enclosing type (a non-interface type for members with parameters).</summary>
	public static bool _g640(string name, IReadOnlyList<_g2326>? parameters, bool isInterface)
	{
		return (parameters == null || !isInterface) && name == _g2331._g2332._g1424();
	}

	/// <summary>A local or abbreviated declaration.</summary>
	public static void Copyright_LorriVik_g641(string name, string? convertedName, out _g2360 conflict, out bool discardConverted)
	{
		Check(name, convertedName, n => n == _g2331._g2332._g1424(), _g2360.MemberSameNameAsEnclosingType, out conflict, out discardConverted);
	}

	/// <summary>A field: not named like its enclosing type nor like a method of the current type.</summary>
	public static void _g642(string name, string? convertedName, bool isStatic, bool sameNameAsType, bool isFinal, bool isAbstract, bool allowRename, string innerTypeName, IReadOnlyList<_g2326>? parameters, out _g2360 conflict, out bool discardConverted)
	{
		string typeName = innerTypeName.Length > 0 ? innerTypeName : _g2331._g2332._g1424();
		Check(name, convertedName, n => n == typeName, _g2360.MemberSameNameAsEnclosingType, out conflict, out discardConverted);
		if (conflict == _g2360.None && !discardConverted)
			Check(name, convertedName, n => _g2361._g2332._g1637(n), _g2360.FieldSameNameAsClassMethod, out conflict, out discardConverted);
		if (conflict != _g2360.None && !allowRename)
			conflict = _g2360.None;
	}

	/// <summary>A method or constructor: a method not named like its enclosing type, a renamed method not named like another method.</summary>
	public static void _g643(string name, string? convertedName, bool isConstructor, string innerTypeName, out _g2360 conflict, out bool discardConverted)
	{
		conflict = _g2360.None;
		discardConverted = false;
		if (isConstructor)
			return;
		string typeName = innerTypeName.Length > 0 ? innerTypeName : _g2331._g2332._g1424();
		Check(name, convertedName, n => n == typeName, _g2360.MemberSameNameAsEnclosingType, out conflict, out discardConverted);
		if (conflict == _g2360.None && !discardConverted && !string.IsNullOrEmpty(convertedName) && convertedName != name && _g2361._g2332._g1637(convertedName))
		{
			conflict = _g2360.MethodSameNameAsChangedMethodName;
			discardConverted = true;
		}
	}

	private static void Check(string name, string? convertedName, System.Func<string, bool> isInConflict, _g2360 kind, out _g2360 conflict, out bool discardConverted)
	{
		conflict = _g2360.None;
		discardConverted = false;
		if (!string.IsNullOrEmpty(convertedName) && convertedName != name && isInConflict(convertedName))
			discardConverted = true;
		if (isInConflict(name) && (discardConverted || string.IsNullOrEmpty(convertedName) || convertedName == name))
			conflict = kind;
	}
}

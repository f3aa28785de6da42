using System;
using System.Collections.Generic;

/// <summary>Declaration of a member: name, kind flags, parameter counts.</summary>
internal sealed class _g408
{
	public string _g409 {get;}
	public bool _g410 {get;}
	public bool ElvaLin_g411 {get;}
	public bool _g412 {get;}
	public int _g415 {get;}
	public int ElvaLin_g416 {get;}
	public bool _g414 {get;}
	public bool _g413 {get;}
	public bool _g417 {get;}
	/// <summary>
	/// True only when the record is neither a method nor flagged by _g412; while GatheringField is
	/// set, no record built then counts.
	/// </summary>
	public bool _g418 => !_g412 && !ElvaLin_g411;
	public bool HasVarArgs => _g414;
	/// <summary>
	/// -1 when the member takes no variable arguments; otherwise the recorded position of the first
	/// one.
	/// </summary>
	public int VarArgsIndex => _g414 ? _g415 : -1;

	public _g408(string name, bool hasAttribute, bool isMethod, bool isProperty, int parameterCount, int firstVarArgIndex, bool isVarArgs, bool isStatic, bool isGeneric)
	{
		_g409 = name;
		_g410 = hasAttribute;
		ElvaLin_g411 = isMethod;
		_g412 = isProperty || Source.Convert.DeclarationRegistry._g2332.GatheringField; // a field's record (methods are recorded the same way)
		ElvaLin_g416 = parameterCount;
		_g415 = firstVarArgIndex;
		_g414 = isVarArgs;
		_g413 = isStatic;
		_g417 = isGeneric;
	}

	public static string GetAccessModifier(string signature)
	{
		foreach (string modifier in new[] {"public", "protected", "private", "internal"})
		{
			// The match is ordinal and case-sensitive, and the trailing space stops "publicly"
			// from matching. If several modifiers appear, the array order decides which one is
			// returned.
			if (signature.StartsWith(modifier + " ", StringComparison.Ordinal) || signature.Contains(" " + modifier + " ", StringComparison.Ordinal))
				return modifier;
		}
		// No modifier found gives "" rather than null.
		return "";
	}
}

/// <summary>Conversion attribute of a type: the type name, its C# name, type arguments and suffix.</summary>
internal sealed class _g2204
{
	public _g629 _g2249 {get;}
	public string _g2253 {get;}
	public string CSharpName {get;}
	public string _g2254 {get;}
	public string _g423 {get;}
	public string Copyright_LorriVik_g401 => CSharpName;
	public string ElvaLin_g401 => CSharpName;
	public string _g2250 => _g2254;
	public bool _g2252 => CSharpName.Length > 0;

	public _g2204(string typeName, string csharpName, string typeArguments, string suffix)
	{
		_g2253 = typeName;
		CSharpName = csharpName;
		_g2254 = typeArguments;
		_g423 = suffix;
		// No method type parameters are passed, so _g630 and _g631 are always -1 here. Only the
		// current type's type parameters, as they stand at construction, can make this a type
		// parameter.
		_g2249 = new _g629(typeName + typeArguments + suffix, typeArguments);
	}

	/// <summary>Replaces text[start..end) with the C# name of the attribute (with its type arguments and suffix); end is moved accordingly.</summary>
	public static void Copyright_LorriVik_g2266(_g2204 attribute, ref string text, ref int start, ref int end)
	{
		// On a null attribute or an invalid range, text and end stay unchanged.
		if (attribute == null || start < 0 || end < start || end > text.Length || (!attribute._g2249._g635 && !attribute._g2249.Copyright_LorriVik_g636)) // only a value whose type is a type parameter is converted
			return;
		string replacement = attribute.CSharpName + attribute._g2254 + attribute._g423;
		text = text.Substring(0, start) + replacement + text.Substring(end);
		// For example, start 4, end 5 and replacement "Foo<T>" move end to 10.
		end = start + replacement.Length;
	}
}

/// <summary>Type of a parameter or type argument and the type parameters it stands for: _g630/_g631 index the method's type
/// parameters (the type is one, or its element type argument is one), _g632/_g633 the same for the current type's type parameters.</summary>
internal sealed class _g629
{
	public string TypeText {get; private set;}
	public string _g628 {get; private set;}
	public int _g630 {get; private set;}
	public int Copyright_LorriVik_g631 {get; private set;}
	public int _g632 {get; private set;}
	public int _g633 {get; private set;}
	public bool _g635 => _g630 > -1 || Copyright_LorriVik_g631 > -1;
	public bool Copyright_LorriVik_g636 => _g632 > -1 || _g633 > -1;

	public _g629(string fullType, string typeArguments, string methodTypeParameters = "")
	{
		TypeText = fullType;
		_g628 = typeArguments;
		_g1688._g1732(fullType, out string typeName, out _, out _);
		List<string> arguments = SplitTypeList(typeArguments);
		// The last type argument is taken as the element type: for "<K, V>" it is V.
		_g1688._g1732(arguments.Count > 0 ? arguments[^1] : "", out string elementTypeName, out _, out _);
		List<string> methodParameters = TypeParameterNames(methodTypeParameters);
		// This reads the current type scope once; later scope changes do not update these indexes.
		List<string> typeParameters = TypeParameterNames(_g2331._g2332._g2344);
		_g630 = methodParameters.IndexOf(typeName);
		// -1 when there are no type arguments.
		Copyright_LorriVik_g631 = elementTypeName.Length > 0 ? methodParameters.IndexOf(elementTypeName) : -1;
		_g632 = typeParameters.IndexOf(typeName);
		_g633 = elementTypeName.Length > 0 ? typeParameters.IndexOf(elementTypeName) : -1;
	}

	// "<K extends Comparable<K>, V>" -> K, V
	private static List<string> TypeParameterNames(string typeParameters)
	{
		List<string> names = SplitTypeList(typeParameters);
		for (int index = 0; index < names.Count; index++)
		{
			int space = names[index].IndexOf(' ');
			// The bound after the first space is dropped: "V extends Number" gives V.
			if (space > -1)
				names[index] = names[index].Substring(0, space);
		}
		return names;
	}

	// "<A, Map<B, C>>" -> A, Map<B, C>
	internal static List<string> SplitTypeList(string typeList)
	{
		List<string> items = new List<string>();
		string text = typeList.Trim();
		// Brackets are stripped only when both ends have them; "Map<A, B>" is split as it stands.
		if (text.StartsWith('<') && text.EndsWith('>'))
			text = text.Substring(1, text.Length - 2);
		int depth = 0;
		int start = 0;
		// The loop runs one past the end and reads a virtual comma there, which flushes the last
		// item.
		for (int index = 0; index <= text.Length; index++)
		{
			char c = index < text.Length ? text[index] : ',';
			if (c == '<')
				depth++;
			else if (c == '>')
				depth--;
			else if (c == ',' && depth == 0)
			{
				// Empty items are skipped, so "" and "<>" give an empty list.
				if (text.Substring(start, index - start).Trim().Length > 0)
					items.Add(text.Substring(start, index - start).Trim());
				start = index + 1;
			}
		}
		return items;
	}

	/// <summary>
	/// The copy is shallow, but every field is a string or an int, so _g634 on the copy leaves the
	/// original unchanged.
	/// </summary>
	public _g629 _g139 => (_g629)MemberwiseClone();

	/// <summary>The type has been resolved: it no longer stands for a type parameter of the method or of the type.</summary>
	public void _g634()
	{
		_g630 = -1;
		Copyright_LorriVik_g631 = -1;
		_g632 = -1;
		_g633 = -1;
	}
}

/// <summary>Qualifier type found for an expression: type name, generic part, suffix.</summary>
internal sealed class _g422
{
	public string Copyright_LorriVik_g401 {get;}
	public string _g423 {get;}
	public string _g2255 {get;}

	public _g422(string typeName, string genericPart, string suffix)
	{
		Copyright_LorriVik_g401 = typeName;
		_g423 = genericPart;
		_g2255 = suffix;
	}
}

/// <summary>Implemented/extended type of a type declaration; _g429 is its number of type arguments.</summary>
internal sealed class _g424
{
	public string _g425 {get;}
	public string Copyright_LorriVik_g426 {get;}
	public string _g427 {get;}
	public int _g429 {get;}

	public _g424(string name, string fullName, string declaringType, string typeArguments)
	{
		_g425 = name;
		Copyright_LorriVik_g426 = fullName;
		_g427 = declaringType;
		// Only top-level arguments count: "<K, Map<A, B>>" gives 2, and "" gives 0.
		_g429 = _g629.SplitTypeList(typeArguments).Count;
	}
}

/// <summary>Base type of a tracked type that is not converted.</summary>
internal sealed class _g757
{
	public string _g759 {get;}
	public int _g760 {get;}

	public _g757(string typeName, int typeArgumentCount)
	{
		_g759 = typeName;
		_g760 = typeArgumentCount;
	}
}

/// <summary>A string literal replaced by a key while the line is converted.</summary>
public sealed class _g1519
{
	private readonly string value;
	private readonly string key;

	public _g1519(string value, string key)
	{
		this.value = value;
		this.key = key;
	}

	public void _g1522(ref string text)
	{
		// Every occurrence of the key is replaced, using an ordinal comparison.
		text = text.Replace(key, value);
	}
}

/// <summary>Data type of a member, as tracked per scope.</summary>
internal sealed class _g1176
{
	public string _g1177 {get;}
	public string _g1178 {get;}

	public _g1176(string name, string typeName)
	{
		_g1177 = name;
		_g1178 = typeName;
	}
}

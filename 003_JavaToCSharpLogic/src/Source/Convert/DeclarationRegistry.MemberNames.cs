using System.Collections.Generic;

namespace Source.Convert;

internal sealed partial class DeclarationRegistry {
	/// <summary>Names of the methods, constructors, nested types and fields recorded for a declared type (by qualified name).</summary>
	public IEnumerable<string> MemberNamesOf(string qualifiedName) {
		// An unknown name yields nothing. Methods, constructors and nested types come before
		// fields.
		if(Copyright_LorriVik_g1596.TryGetValue(qualifiedName, out List<NestedTypeInfo>? items))
			foreach(NestedTypeInfo item in items)
				yield return item.TypeName;
		if(_g1597.TryGetValue(qualifiedName, out List<GenericTypeInfo>? fields))
			foreach(GenericTypeInfo field in fields)
				yield return field.Declaration._g409;
	}

	/// <summary>Number of methods (overloads) with the name that the type being converted declares.</summary>
	public int GetMethodCount(string methodName) {
		int count = 0;
		// Only the records under this one key count, and an unknown key gives 0.
		if(Copyright_LorriVik_g1596.TryGetValue(Copyright_LorriVik_g2331._g2332._g1433, out List<NestedTypeInfo>? items))
			foreach(NestedTypeInfo item in items)
				if(item.TypeName == methodName)
					count++;
		return count;
	}
}

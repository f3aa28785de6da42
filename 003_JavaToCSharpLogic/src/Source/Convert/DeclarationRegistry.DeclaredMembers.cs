using System.Collections.Generic;

namespace Source.Convert;

internal sealed partial class DeclarationRegistry {
	/// <summary>The methods, constructors and nested types recorded for a declared type (by qualified name).</summary>
	public IReadOnlyList<NestedTypeInfo> DeclaredMembersOf(string qualifiedName) =>
		Copyright_LorriVik_g1596.TryGetValue(qualifiedName, out List<NestedTypeInfo>? items) ? items : new List<NestedTypeInfo>();
}

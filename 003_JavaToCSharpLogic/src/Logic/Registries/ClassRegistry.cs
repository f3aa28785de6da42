using System.Collections.Generic;
using System.Linq;

/// <summary>The declared classes of the converted code (read from the declaration registry) and the member replacements per class.</summary>
internal sealed class ClassRegistry
{
	/// <summary>
	/// A single shared instance.
	/// </summary>
	public static ClassRegistry Instance { get; } = new ClassRegistry();

	// member replacements keyed by class name (generic keys like "Foo<?>" allowed)
	public static Dictionary<string, List<MemberReplacement>> Members { get; set; } = new Dictionary<string, List<MemberReplacement>>();

	// the options' member replacements (DorbevoOptions.TypeReplacements), read as each file's main pass starts (FileConversionReset)
	public static void LoadMembers() => Members = DorbevoOptions.TypeReplacements.ToDictionary(type => type.Key, type => type.Value.Select(member => new MemberReplacement(member.OriginalName, member.OriginalInstance, member.OriginalMethod, member.OriginalConstructor, member.OriginalArgumentCount,
		member.ReplacementName, member.ReplacementInstance, member.ReplacementMethod, member.ReplacementConstructor, member.ReplacementClass, member.ArgumentBecomingInstanceMethod, member.IncludeCommentedOriginalStatement, member.ReplacementArgumentList)).ToList());

	/// <summary>
	/// Builds a new ClassInfo on each call, with the C# name equal to the Java name. Record types
	/// map to ClassType. A negative typeParameterCount accepts any arity.
	/// </summary>
	public bool TryGetClass(string name, int typeParameterCount, out ClassInfo classInfo)
	{
		classInfo = null;
		if (!Source.Convert.DeclarationRegistry._g2332._g1615(name, typeParameterCount, out EnumTypeInfo type))
			return false;
		classInfo = new ClassInfo
		{
			ClassName = type._g704,
			CSharpName = type._g704,
			BaseType = type._g1472 == null ? null : new TypeReference(type._g1472._g425, type._g1472._g429),
			TypeParameterCount = type._g429,
			Category = type.Copyright_LorriVik_g1396 switch
			{
				_g160.InterfaceType => TypeCategory.InterfaceType,
				_g160.EnumType => TypeCategory.EnumType,
				_ => TypeCategory.ClassType
			}
		};
		classInfo.NestedClassNames.AddRange(type._g1470);
		return true;
	}

	// the interfaces the type implements, with the interfaces these extend
	public void CollectInterfaces(string name, int typeParameterCount, HashSet<TypeReference> interfaces)
	{
		if (!Source.Convert.DeclarationRegistry._g2332._g1615(name, typeParameterCount, out EnumTypeInfo type))
			return;
		foreach (_g424 parent in type.Copyright_LorriVik_g1471)
		{
			// The parent list also holds the base class, which is skipped so that only interfaces
			// are collected.
			if (parent == type._g1472)
				continue;
			// The recursion only follows interfaces that are new to the set, so repeated or cyclic
			// extends lists end.
			if (interfaces.Add(new TypeReference(parent._g425, parent._g429)))
				CollectInterfaces(parent._g425, parent._g429, interfaces);
		}
	}

	// the interfaces of the type and of all its base classes
	public void CollectBaseInterfaces(string name, int typeParameterCount, HashSet<TypeReference> interfaces)
	{
		HashSet<string> visited = new HashSet<string>();
		// Walks the base class chain. The visited set ends a cyclic chain, and the walk also stops
		// at the first undeclared name or at a type with no base.
		while (visited.Add(name) && Source.Convert.DeclarationRegistry._g2332._g1615(name, typeParameterCount, out EnumTypeInfo type))
		{
			CollectInterfaces(name, typeParameterCount, interfaces);
			if (type._g1472 == null)
				break;
			name = type._g1472._g425;
			typeParameterCount = type._g1472._g429;
		}
	}
}

using System.Collections.Generic;

namespace Source.Convert;

internal sealed partial class DeclarationRegistry {
	/// <summary>Set while a field (not a method) is being recorded: its declaration is a variable's.</summary>
	public bool GatheringField { get; set; }
	/// <summary>Whether the current type declares a method with the name (methods are recorded with the fields, marked by their header).</summary>
	/// <summary>The uses (and the declaration) of the current type's fields renamed for a name conflict get the new name (MakeNewGlobalArgsExplicit, for the renamed fields only).</summary>
	public void RenameConflictingMemberUses(ref string text, string typeName, bool isStatic) {
		// Only fields with an access member name or a property name are rewritten. Other records
		// are left untouched.
		if(_g1597.TryGetValue(Copyright_LorriVik_g2331._g2332._g1433, out List<GenericTypeInfo>? fields))
			foreach(GenericTypeInfo field in fields)
				if((field.AccessMemberName.Length > 0 || field.HasPropertyName) && !field.Declaration.ElvaLin_g411) // and the calls of getters and setters that became properties
					field.ConvertClassLevelUsages(ref text, typeName, isStatic);
	}
	/// <summary>
	/// A name also counts when the current type declares a method with it.
	/// </summary>
	public override bool _g1637(string name) => base._g1637(name) || DeclaresMethod(Copyright_LorriVik_g2331._g2332._g1433, name);
}

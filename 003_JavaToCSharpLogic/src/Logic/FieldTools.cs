/*
 * Applies name mappings to a field declaration that ends on its own line and, in a member pass,
 * records that field in the declaration registry. Both public wrappers at the end pass every
 * argument unchanged to AutoImplementedExplicitProperty.
 */
using System.Collections.Generic;

/// <summary>Field declarations of the types being converted.</summary>
internal static class FieldTools
{
	// maps the nested type and member names of a field declaration; in the member passes the field is also recorded
	// in the declaration registry (static and final for an interface field)
	public static void AutoImplementedExplicitProperty(ref string line, string typeName, SourcePassNumber passNumber, string typeParameters, bool isUsingRecordName, bool isFieldDeclaration, IReadOnlyList<string> lines, string sourceContext, out bool handled, IReadOnlyDictionary<string, string> typeMappings, IReadOnlyDictionary<string, string> memberMappings)
	{
		handled = false;
		// A line that does not end with ';', such as a declaration continued on the next line,
		// leaves the line unchanged and handled false.
		if (!line.TrimEnd().EndsWith(';'))
			return;
		// Type mappings are applied before member mappings, and a null dictionary is skipped.
		if (typeMappings != null)
			Source.Convert.DeclarationRegistry._g2332._g1089(ref line, typeMappings);
		if (memberMappings != null)
			Source.Convert.DeclarationRegistry._g2332._g1089(ref line, memberMappings);
		handled = true;
		// With no pass number the mapped line counts as handled, but nothing is recorded.
		if (passNumber == SourcePassNumber.None)
			return;
		string statement = line.Trim();
		int equalsIndex = statement.IndexOf('=');
		// Only the part before '=' is recorded, so the initializer is dropped: "static final int
		// MAX = 5;" gives "static final int MAX".
		string declaration = (equalsIndex > -1 ? statement.Substring(0, equalsIndex) : statement.TrimEnd(';')).Trim();
		bool isStatic = isFieldDeclaration || StringHelper._g1565(declaration, "static", 0, true) > -1;
		bool isFinal = isFieldDeclaration || StringHelper._g1565(declaration, "final", 0, true) > -1;
		// GatheringField is true only for the duration of the GatherFieldInfo call.
		Source.Convert.DeclarationRegistry._g2332.GatheringField = true;
		Source.Convert.DeclarationRegistry._g2332.GatherFieldInfo(declaration, SourceTools._g997(declaration), typeName, isStatic, isFinal, false, false, false, isFieldDeclaration, !isUsingRecordName, false);
		Source.Convert.DeclarationRegistry._g2332.GatheringField = false;
	}

	public static void Copyright_LorriVik_g2446(ref string line, string typeName, SourcePassNumber passNumber, string typeParameters, bool isUsingRecordName, bool isFieldDeclaration, IReadOnlyList<string> lines, string sourceContext, out bool handled, IReadOnlyDictionary<string, string> typeMappings, IReadOnlyDictionary<string, string> memberMappings) => AutoImplementedExplicitProperty(ref line, typeName, passNumber, typeParameters, isUsingRecordName, isFieldDeclaration, lines, sourceContext, out handled, typeMappings, memberMappings);
	public static void ElvaLin_g2446(ref string line, string typeName, SourcePassNumber passNumber, string typeParameters, bool isUsingRecordName, bool isFieldDeclaration, IReadOnlyList<string> lines, string sourceContext, out bool handled, IReadOnlyDictionary<string, string> typeMappings, IReadOnlyDictionary<string, string> memberMappings) => AutoImplementedExplicitProperty(ref line, typeName, passNumber, typeParameters, isUsingRecordName, isFieldDeclaration, lines, sourceContext, out handled, typeMappings, memberMappings);
}

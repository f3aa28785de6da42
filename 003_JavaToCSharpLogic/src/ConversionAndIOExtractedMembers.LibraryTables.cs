/*
 * Private pass-through properties let this class read four JavaLibraryConversion tables by the
 * same names, unqualified; each access reads the source member anew.
 */
using System.Collections.Generic;

internal static partial class ConversionAndIOExtractedMembers
{
	private static Dictionary<string, string> _g179 => JavaLibraryConversion._g179;
	private static IReadOnlyList<string> _g237 => JavaLibraryConversion._g237;
	private static IReadOnlyList<string> _g239 => JavaLibraryConversion._g239;
	private static IReadOnlyList<string> Copyright_LorriVik_g241 => JavaLibraryConversion.Copyright_LorriVik_g241;
}

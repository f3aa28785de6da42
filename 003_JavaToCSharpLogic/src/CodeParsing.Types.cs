namespace JavaToCSharpLogic;

internal static partial class CodeParsing
{
	/// <summary>
	/// The C# name of a Java type (line index -1: not tied to a line; flags None: plain conversion).
	/// </summary>
	public static string ConvertType(string typeName, int lineIndex, TypeConversionFlags flags) => JavaTypeConversion.ConvertTypeName(typeName);
}

/// <summary>
/// None is the only member, and ConvertType ignores both lineIndex and flags.
/// </summary>
internal enum TypeConversionFlags
{
	None
}

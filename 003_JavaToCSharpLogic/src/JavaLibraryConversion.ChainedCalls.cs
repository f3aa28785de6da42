/*
 * Adds forwarding methods and alias properties over this partial class's private lookup tables,
 * and converts a Java call chained after an already converted expression. _g290 first steps past
 * any calls that already carry C# names. It then sends the remaining Java call to the String,
 * StringBuilder, LocalDateTime, BigInteger or BigDecimal converter, chosen by the expression's
 * Java type.
 */
using System;
using System.Collections.Generic;

internal static partial class JavaLibraryConversion
{
	public static void _g293(ref string statement) => ConvertFunctionalInterfaces(ref statement);
	public static void ConvertCharacterMethods(ref string line) => Copyright_LorriVik_g226(ref line, StaticImports); // Character.isDigit -> char.IsDigit (isDigit too after "import static java.lang.Character.*;")
	public static JavaToCSharpLogic.StaticImportFlags StaticImports { get; set; } = new JavaToCSharpLogic.StaticImportFlags(); // the file's static imports: registered by the main pass's import handler, new for each file (FileConversionReset)
	/// <summary>
	/// Each alias returns the same table instance declared in the type-mapping part, so the
	/// contents are shared, not copied.
	/// </summary>
	private static Dictionary<string, string> _g180 => characterMethodNames;
	private static Dictionary<string, string> _g205 => objectMethodNames;
	private static Dictionary<string, string> Copyright_LorriVik_g206 => stringMethodNames;
	private static IReadOnlyList<string> Copyright_LorriVik_g211 => wrapperTypeNames;
	private static IReadOnlyList<string> _g212 => numericWrapperTypeNames;
	private static IReadOnlyList<string> _g215 => monitorMethodNames;
	private static Dictionary<string, string> _g225 => unicodeCategoryNames;
	private static IReadOnlyList<string> Copyright_LorriVik_g296 => streamSourceExpressions;
	private static HashSet<string> _g297 => streamOperationNames;
	public static void MethodNameConverted(ref string csCode, string javaTypeName, ref int start, ref int end) => JavaToCSharpLogic.JavaFileProcessing.MethodNameConverted(ref csCode, javaTypeName, ref start, ref end);

	/// <summary>The call just converted at [start, end) yields the given Java type: skips the calls already converted (C# names) and converts the next Java call chained onto it.</summary>
	public static void _g290(ref string csCode, string javaTypeName, ref int start, ref int end)
	{
		// Steps over members that start with an uppercase letter, which count as C# names. For
		// "s.Trim().length()" with start 0 and end 1, "Trim" ends at 6 and its ')' is at 7, so end
		// becomes 8; there ".length" stops the loop.
		while (end + 1 < csCode.Length && csCode[end] == '.' && char.IsUpper(csCode[end + 1]))
		{
			int nameEnd = end + 1;
			while (nameEnd < csCode.Length && (char.IsLetterOrDigit(csCode[nameEnd]) || csCode[nameEnd] == '_'))
				nameEnd++;
			end = nameEnd < csCode.Length && csCode[nameEnd] == '(' ? PatternMatchingHelperMethods.FindClosingBracket(csCode, nameEnd) + 1 : nameEnd;
			// A -1 from FindClosingBracket leaves end at 0, and then nothing is converted.
			if (end == 0)
				return;
		}
		// Goes on only when a '.' follows whose member does not start with an uppercase letter.
		if (end >= csCode.Length || csCode[end] != '.')
			return;
		string expression = csCode.Substring(start, end - start);
		// The String, BigInteger and BigDecimal converters get start and end by reference and may
		// move them, while the other two get copies. Any other type leaves the code as it is.
		switch (javaTypeName)
		{
			case "java.lang.String":
				StringMethodIfChain(ref csCode, expression, ref start, ref end);
				break;
			case "java.lang.StringBuilder":
				_g267(ref csCode, expression, start, end);
				break;
			case "java.time.LocalDateTime":
				_g273(ref csCode, expression, start, end);
				break;
			case "java.math.BigInteger":
				ConvertBigIntegerMethodCall(ref csCode, expression, ref start, ref end);
				break;
			case "java.math.BigDecimal":
				ConvertBigDecimalMethodCall(ref csCode, expression, ref start, ref end);
				break;
		}
	}
}

/*
 * Rewrites Java class and interface header strings in place into C# form and hands their
 * inheritance clauses back to the caller. For a class, the implements list is added to the
 * caller's list, except Serializable, which only sets a flag. The extends type is converted and
 * returned as the base type. For an interface, the extends list comes back as plain text with its
 * Serializable entries removed. Both methods finish by converting the remaining modifiers.
 */
using System.Collections.Generic;
using static JavaToCSharpLogic.BracketUtil;
using static JavaToCSharpLogic.CodeStringUtil;
using static JavaToCSharpLogic.JavaKeyword;
using static JavaToCSharpLogic.StringUtil;

namespace JavaToCSharpLogic;

internal static class ClassHeaderConversion
{
	public static void ProcessClassHeader(ref string header, List<string> implementedTypes, out string baseType, out bool isSerializable, out bool isSealed, out bool isStatic)
	{
		baseType = "";
		isSerializable = false;
		// The static flag is read before the keyword is stripped, so the caller still learns the
		// class was static. The keyword stays only when the header already reads "static partial".
		isStatic = ContainsCodeTerm(header, STATIC_KEYWORD, 0, true) > -1;
		header = ReplaceDelimitedSubstring(header, "strictfp ", "", false, true);
		if (isStatic && ContainsCodeTerm(header, "static partial ", 0, true) == -1)
		{
			header = ReplaceDelimitedSubstring(header, STATIC_KEYWORD + " ", "", false, true);
		}
		// Implements is cut off before extends is searched. In "class A extends B implements C",
		// cutting at implements leaves "B" as the whole extends tail.
		int implementsIndex = ContainsCodeTerm(header, IMPLEMENTS_KEYWORD, 0, true);
		if (implementsIndex > -1 && !IsInsideBrackets(header, implementsIndex, BracketType.Angle))
		{
			List<string> implementsParts = Split(header.Substring(implementsIndex + IMPLEMENTS_KEYWORD.Length).Trim(), ',', false);
			for (int partIndex = 0; partIndex < implementsParts.Count; partIndex++)
			{
				if (implementsParts[partIndex].Trim() == "Serializable" || implementsParts[partIndex].Trim() == "java.io.Serializable")
				{
					isSerializable = true;
				}
				else
				{
					implementedTypes.Add(implementsParts[partIndex].Trim());
				}
			}
			header = header.Substring(0, implementsIndex).TrimEnd();
		}
		int extendsIndex = ContainsCodeTerm(header, EXTENDS_KEYWORD, 0, true);
		// Skips an extends that belongs to a type parameter, as in "class Box<T extends Number>
		// extends Base", so that only the class-level clause is used.
		while (extendsIndex > -1 && IsInsideBrackets(header, extendsIndex, BracketType.Angle))
			extendsIndex = ContainsCodeTerm(header, EXTENDS_KEYWORD, extendsIndex + 1, true);
		if (extendsIndex > -1 && !IsInsideBrackets(header, extendsIndex, BracketType.Angle))
		{
			string extendsPart = header.Substring(extendsIndex + EXTENDS_KEYWORD.Length).Trim();
			baseType = CodeParsing.ConvertType(extendsPart, -1, TypeConversionFlags.None);
			header = header.Substring(0, extendsIndex).TrimEnd();
		}
		// Sealed is detected before ConvertModifiers runs, because final is rewritten to sealed
		// only afterwards.
		isSealed = ContainsCodeTerm(header, FINAL_KEYWORD, 0, true) > -1;
		ModifierConversion.ConvertModifiers(ref header, true, false);
		header = ReplaceDelimitedSubstring(header, FINAL_KEYWORD, SEALED_KEYWORD, false, true);
	}

	public static void ProcessInterfaceHeader(ref string header, out string extendedTypes)
	{
		extendedTypes = "";
		header = ReplaceDelimitedSubstring(header, FINAL_KEYWORD + " ", "", false, true);
		header = ReplaceDelimitedSubstring(header, STATIC_KEYWORD + " ", "", false, true);
		int extendsIndex = ContainsCodeTerm(header, EXTENDS_KEYWORD, 0, true);
		while (extendsIndex > -1 && IsInsideBrackets(header, extendsIndex, BracketType.Angle))
			extendsIndex = ContainsCodeTerm(header, EXTENDS_KEYWORD, extendsIndex + 1, true);
		if (extendsIndex > -1 && !IsInsideBrackets(header, extendsIndex, BracketType.Angle))
		{
			extendedTypes = header.Substring(extendsIndex + EXTENDS_KEYWORD.Length).Trim();
			header = header.Substring(0, extendsIndex).TrimEnd();
			// Serializable entries are dropped from the list: "Base, java.io.Serializable" becomes
			// "Base", and a list holding only Serializable becomes empty.
			if (ContainsSubstring(extendedTypes, "Serializable") > -1)
			{
				List<string> extendsParts = Split(extendedTypes, ',', false);
				string remainingTypes = "";
				for (int partIndex = 0; partIndex < extendsParts.Count; partIndex++)
				{
					string part = extendsParts[partIndex].Trim();
					if (part != "Serializable" && part != "java.io.Serializable")
					{
						if (remainingTypes.Length > 0)
						{
							remainingTypes += ", ";
						}
						remainingTypes += part;
					}
				}
				extendedTypes = remainingTypes;
			}
		}
		ModifierConversion.ConvertModifiers(ref header, true, false);
	}
}

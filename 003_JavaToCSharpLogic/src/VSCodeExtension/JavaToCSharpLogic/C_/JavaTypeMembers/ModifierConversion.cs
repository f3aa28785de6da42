using System;

namespace JavaToCSharpLogic;

// Java access modifiers of a type or member header to C# (h10).
internal static class ModifierConversion
{
	private static readonly string[] s_accessModifiers = { "public", "protected", "private", "internal" };

	// Java's default (package) access is C#'s 'internal', Java's 'protected' also admits the package;
	// interface members are public without a modifier
	public static void ConvertModifiers(ref string header, bool convertDefaultAccess, bool isInterfaceMember)
	{
		string indentation = StringHelper.GetLeadingWhitespace(header);
		string code = header.Substring(indentation.Length);
		if (isInterfaceMember)
		{
			if (code.StartsWith("public ", StringComparison.Ordinal))
				code = code.Substring("public ".Length);
			header = indentation + code;
			return;
		}
		if (StringHelper.IndexOfOutsideLiterals(code, "protected") > -1 && StringHelper.IndexOfOutsideLiterals(code, "internal") == -1)
			code = StringHelper.ReplaceWord(code, "protected", "protected internal", false);
		else if (convertDefaultAccess && !code.StartsWith('@'))
		{
			bool hasAccessModifier = false;
			foreach (string modifier in s_accessModifiers)
				hasAccessModifier |= StringHelper.IndexOfOutsideLiterals(code, modifier) > -1;
			if (!hasAccessModifier)
				code = "internal " + code;
		}
		header = indentation + code;
	}
}

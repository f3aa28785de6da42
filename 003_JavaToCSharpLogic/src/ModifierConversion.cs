using static JavaToCSharpLogic.CodeStringUtil;
using static JavaToCSharpLogic.JavaKeyword;

namespace JavaToCSharpLogic;

/// <summary>Java access and other modifiers of a type header or member declaration, in C#.</summary>
internal static class ModifierConversion
{
	// modifiers C# has no counterpart for
	private static readonly string[] s_droppedModifiers = { "synchronized", "native", "strictfp" };

	/// <summary>
	/// Order matters: dropped modifiers first, then protected, then the default access.
	/// </summary>
	public static void ConvertModifiers(ref string declaration, bool packageAccessToInternal, bool isInterfaceMember)
	{
		foreach (string modifier in s_droppedModifiers)
		{
			// A modifier is removed only when a space follows it.
			declaration = ReplaceDelimitedSubstring(declaration, modifier + " ", "", true, true);
		}
		// Java's protected also gives access to the package
		if (ContainsCodeTerm(declaration, PROTECTED_KEYWORD + " " + INTERNAL_KEYWORD, 0, true) == -1)
		{
			// The guard keeps an existing "protected internal" from becoming "protected internal
			// internal".
			declaration = ReplaceDelimitedSubstring(declaration, PROTECTED_KEYWORD, PROTECTED_KEYWORD + " " + INTERNAL_KEYWORD, false, true);
		}
		// no access modifier: Java's package access
		if (packageAccessToInternal && !isInterfaceMember && ContainsCodeTerm(declaration, PUBLIC_KEYWORD, 0, true) == -1 && ContainsCodeTerm(declaration, PRIVATE_KEYWORD, 0, true) == -1 && ContainsCodeTerm(declaration, PROTECTED_KEYWORD, 0, true) == -1 && ContainsCodeTerm(declaration, INTERNAL_KEYWORD, 0, true) == -1)
		{
			string trimmed = declaration.TrimStart();
			// internal goes after the leading whitespace, so the indentation is kept.
			declaration = declaration.Substring(0, declaration.Length - trimmed.Length) + INTERNAL_KEYWORD + " " + trimmed;
		}
	}
}

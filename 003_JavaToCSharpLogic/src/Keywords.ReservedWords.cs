using System.Collections.Generic;

// Names reserved in C# and the escaped form to use instead; the ReservedWords, NameRules, KeywordText and LanguageWords names.
public static partial class Keywords
{
	internal static bool TryGetReplacement(string name, out string replacement)
	{
		// Only a name that IsReservedCSharpKeyword accepts gets the '@' prefix. The result is true
		// exactly when the name was changed.
		replacement = IsReservedCSharpKeyword(name) ? "@" + name : name;
		return replacement != name;
	}

	internal static IReadOnlyCollection<string> SourceKeywords => javaKeywords;
	internal static IReadOnlyCollection<string> TargetKeywords => csharpKeywords;

	internal static bool IsReserved(string name) => IsReservedCSharpKeyword(name);

	// keywords that begin a statement, never a member name
	internal static readonly HashSet<string> StatementKeywords = new HashSet<string> { "if", "else", "for", "while", "do", "switch", "case", "default", "return", "throw", "try", "catch", "finally", "synchronized", "break", "continue", "assert", "yield", "new" };
}

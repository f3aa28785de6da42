// Keyword names of ConversionStepStatics, BlockHelper, CustomExternalTypeReplacer and ConvertEscapedKeywords.
public static partial class Keywords
{
	// the modifier Java's package access becomes ("protected" -> "protected internal"), the one used instead of it when
	// static usings are converted, and the Java modifier replaced by it
	internal static string AnchorModifier => CSharpConstants.PROTECTED;
	internal static string AddedModifier => CSharpConstants.INTERNAL;
	internal static string AlternateModifier => CSharpConstants.STATIC;
	internal static string LegacyModifier => CSharpConstants.FINAL;

	// the keyword that opens a block as an expression ("x = switch (y)")
	internal static string BlockKeyword => CSharpConstants.SWITCH;

	// a word that is a keyword in C# and in Java
	internal static bool IsWordKeyword(string word) => IsCSharpKeyword(word) && IsJavaKeyword(word);

	// a word that is a C# keyword only (a valid Java identifier)
	internal static bool IsNonClashingCSharpKeyword(string word) => IsCSharpKeyword(word) && !IsJavaKeyword(word);

	// replaces the '@'-escaped keyword at index (length characters) with the VB escaped form "[keyword]"
	internal static string ReplaceWithEscapedKeyword(string text, int index, int length, string keyword) => StringExtensions.ReplaceRange(text, index, length, "[" + keyword + "]");
}

/*
 * Gives Keywords other member names: properties that return keyword text from NewKeyword,
 * ReturnKeyword, ThisKeyword, BaseKeyword or CSharpConstants, an IsKeyword test, and a
 * modifier-word set checked by IsModifier.
 */
using System.Collections.Generic;

// Obfuscated member names (_g1101 = Keywords) and the keyword names callers use.
public static partial class Keywords
{
	internal static string _g1138 => NewKeyword;
	internal static string _g1139 => ReturnKeyword;
	internal static string _g1140 => ThisKeyword;
	/// <summary>
	/// This property and the next one both return BaseKeyword.
	/// </summary>
	internal static string Copyright_LorriVik_g1141 => BaseKeyword;
	internal static string ElvaLin_g1141 => BaseKeyword;

	internal static string New => NewKeyword;
	internal static string Base => BaseKeyword;
	internal static string Internal => CSharpConstants.INTERNAL;
	internal static string Final => CSharpConstants.FINAL;
	internal static string Override => CSharpConstants.OVERRIDE;
	internal static string Protected => CSharpConstants.PROTECTED;
	internal static string Extends => CSharpConstants.EXTENDS;
	internal static string Private => CSharpConstants.PRIVATE;
	internal static string Static => CSharpConstants.STATIC;
	internal static string Public => CSharpConstants.PUBLIC;
	internal static string Super => CSharpConstants.SUPER;
	internal static string Using => CSharpConstants.USING;
	internal static string Void => CSharpConstants.VOID;
	internal static string Sealed => CSharpConstants.SEALED;
	internal static string Throws => CSharpConstants.THROWS;
	internal static string Virtual => CSharpConstants.VIRTUAL;

	/// <summary>
	/// Only IsCSharpKeyword is consulted here, not IsJavaKeyword.
	/// </summary>
	internal static bool IsKeyword(string input) => IsCSharpKeyword(input);

	/// <summary>
	/// The set mixes C# and Java modifiers and includes "new" and "default"; lookups are
	/// case-sensitive because the default string comparer is used.
	/// </summary>
	private static readonly HashSet<string> modifiers = new HashSet<string> { "public", "protected", "private", "internal", "static", "final", "abstract", "sealed", "readonly", "const", "virtual", "override", "new", "extern", "volatile", "transient", "synchronized", "native", "strictfp", "default" };

	internal static bool IsModifier(string input) => modifiers.Contains(input);
}

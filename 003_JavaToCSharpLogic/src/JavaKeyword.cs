/*
 * Holds the keyword strings used to match and rewrite Java code under two naming schemes:
 * upper-case *_KEYWORD constants and Pascal-case names, some of which alias the former. It also
 * offers a keyword test.
 */
namespace JavaToCSharpLogic;

internal static partial class JavaKeyword
{
	public const string ABSTRACT_KEYWORD = "abstract";
	/// <summary>
	/// The list mixes C# words (base, internal, readonly, sealed, virtual) with Java ones, so it
	/// serves the output as well as the input.
	/// </summary>
	public const string BASE_KEYWORD = "base";
	public const string CONST_KEYWORD = "const";
	public const string EXTENDS_KEYWORD = "extends";
	public const string FINAL_KEYWORD = "final";
	public const string IMPLEMENTS_KEYWORD = "implements";
	public const string INTERNAL_KEYWORD = "internal";
	public const string NEW_KEYWORD = "new";
	public const string PRIVATE_KEYWORD = "private";
	public const string PROTECTED_KEYWORD = "protected";
	public const string PUBLIC_KEYWORD = "public";
	public const string READONLY_KEYWORD = "readonly";
	public const string RETURN_KEYWORD = "return";
	public const string SEALED_KEYWORD = "sealed";
	public const string STATIC_KEYWORD = "static";
	public const string THIS_KEYWORD = "this";
	public const string VAR_KEYWORD = "var";
	public const string VIRTUAL_KEYWORD = "virtual";

	// the same keywords under the names the JavaKeywords callers use
	public const string Abstract = ABSTRACT_KEYWORD;
	/// <summary>
	/// Keywords that have no *_KEYWORD constant are written out as literals here; an aliased one
	/// changes only through its constant.
	/// </summary>
	public const string Break = "break";
	public const string Case = "case";
	public const string Catch = "catch";
	public const string Default = "default";
	public const string Do = "do";
	public const string Else = "else";
	public const string Extends = EXTENDS_KEYWORD;
	public const string Final = FINAL_KEYWORD;
	public const string Finally = "finally";
	public const string For = "for";
	public const string If = "if";
	public const string Private = PRIVATE_KEYWORD;
	public const string Protected = PROTECTED_KEYWORD;
	public const string Public = PUBLIC_KEYWORD;
	public const string Static = STATIC_KEYWORD;
	public const string Super = "super";
	public const string Switch = "switch";
	public const string This = THIS_KEYWORD;
	public const string Throws = "throws";
	public const string Try = "try";
	public const string While = "while";
	/// <summary>
	/// The trailing space makes a search for "new " miss identifiers that start with "new", such as
	/// newValue.
	/// </summary>
	public const string NewPlainText = NEW_KEYWORD + " ";

	/// <summary>
	/// Delegates to Keywords.IsJavaKeyword; the constants above play no part in it.
	/// </summary>
	public static bool IsKeyword(string word) => Keywords.IsJavaKeyword(word);
}

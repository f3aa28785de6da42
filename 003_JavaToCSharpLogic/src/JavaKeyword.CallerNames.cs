namespace JavaToCSharpLogic;

// The Java source syntax under the names of gLanguage and JavaKeywords.
internal static partial class JavaKeyword
{
	/// <summary>
	/// These aliases take their values from the constants in JavaKeyword.cs, so changing a value
	/// there also changes it here.
	/// </summary>
	public const string StaticModifier = STATIC_KEYWORD;
	public const string AbstractKeyword = ABSTRACT_KEYWORD;
	public const string DefaultModifier = Default;
	public const string ImplementsKeyword = IMPLEMENTS_KEYWORD;
	public const string ExtendsKeyword = EXTENDS_KEYWORD;
	// "new " before a constructor call (anonymous class creation)
	public const string Prefix = NewPlainText;
	// declared types/modifiers C# does not allow on a lambda or loop variable
	public const string OmittedType = VAR_KEYWORD;
	public const string OmittedModifier = FINAL_KEYWORD;
}

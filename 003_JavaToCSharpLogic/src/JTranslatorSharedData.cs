// Java words the getter/setter to property conversion looks for.
internal static class JTranslatorSharedData
{
	// Java accessor prefixes, which are also the C# accessor keywords
	public const string GetJavaToCSharpJavaPropertyGetter = "get";
	public const string GetJavaToCSharpJavaPropertySetter = "set";
	// a setter's return type, replaced by the property type in the property header
	public const string GetJavaToCSharpPropertyType = "void";
	/// <summary>
	/// A plain word with no trailing space or semicolon.
	/// </summary>
	public const string ReturnKeyword = "return";
}

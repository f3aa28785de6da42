namespace JavaToCSharpLogic;

/// <summary>The using directives the converted code needs.</summary>
internal static class UsingDirectives
{
	public static void RequireSystemLinq() => CSTranslator.ImportLinq();
	/// <summary>
	/// Marking LINQ as used and requiring it do the same thing: both forward to the translator's
	/// import.
	/// </summary>
	public static void SetSystemLinqUsed() => RequireSystemLinq();
}

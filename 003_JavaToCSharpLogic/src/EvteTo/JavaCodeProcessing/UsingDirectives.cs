namespace JavaToCSharpLogic;

/// <summary>The using directives the converted code needs (h11c).</summary>
internal static class UsingDirectives
{
	public static void RequireSystemLinq() => CSTranslator.ImportLinq();
	public static void SetSystemLinqUsed() => RequireSystemLinq();
}

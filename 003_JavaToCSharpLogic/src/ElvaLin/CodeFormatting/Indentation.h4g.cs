/// <summary>One level of indentation in the generated code, as the formatting options set it (h4g).</summary>
internal static class Indentation
{
	public static string IndentUnit => Options.Current.IndentUnit;
	public static string Comment_Modifier => Options.Current.IndentUnit;
	public static string IndentString => Options.Current.IndentUnit;
}

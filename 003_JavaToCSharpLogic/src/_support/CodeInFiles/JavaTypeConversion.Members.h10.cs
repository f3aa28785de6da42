// JavaTypeConversion's members under the names the JavaScopeUtilities callers use (h10).
internal static partial class JavaTypeConversion
{
	public static string ToCSharpTypeName(string javaTypeName) => ConvertTypeName(javaTypeName);
}

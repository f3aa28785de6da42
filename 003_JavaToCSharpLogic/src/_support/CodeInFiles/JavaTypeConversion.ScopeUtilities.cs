// The JavaScopeUtilities name callers use (h11c).
internal static partial class JavaTypeConversion
{
	public static string ToCSharpTypeName(string typeName) => ConvertTypeName(typeName);
}

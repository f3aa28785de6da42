// The JavaScopeUtilities name callers use.
internal static partial class JavaTypeConversion
{
	/// <summary>
	/// Forwards unchanged, so results always match ConvertTypeName.
	/// </summary>
	public static string ToCSharpTypeName(string typeName) => ConvertTypeName(typeName);
}

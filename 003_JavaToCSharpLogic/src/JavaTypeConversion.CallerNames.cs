// The TypeNames and TypeConverter names callers use.
internal static partial class JavaTypeConversion
{
	/// <summary>
	/// ConvertType, CSharpName and CSharpTypeName all forward to ConvertTypeName, so they give the
	/// same result for the same input.
	/// </summary>
	public static string ConvertType(string typeName) => ConvertTypeName(typeName);
	public static string CSharpName(string typeName) => ConvertTypeName(typeName);
	public static string CSharpTypeName(string typeName) => ConvertTypeName(typeName);
	public static string ConvertTypes(string text) => ReplacePrimitiveTypes(text);
	public static string ConvertElementType(string elementType) => ConvertElementTypeToAttributeTarget(elementType);
	/// <summary>
	/// Each out value and the bool result come straight from ParseTypeDeclaration.
	/// </summary>
	public static bool SplitDeclaration(string declaration, out string typeName, out string convertedTypeName, out string genericArguments, out string arrayBrackets, out string remainder) => ParseTypeDeclaration(declaration, out typeName, out convertedTypeName, out genericArguments, out arrayBrackets, out remainder);
}

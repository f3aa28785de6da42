namespace JavaToCSharpLogic;

// The TypeAnalysis names callers use (h4g).
internal static partial class DataTypeHelperClass
{
    public static bool TryGetExpressionType(string item, out string dataType, out string genericArguments, out string arrayDimensions, bool explicitOnly, bool useSourceLanguage) => TryGetDataType(item, out dataType, out genericArguments, out arrayDimensions, explicitOnly, useSourceLanguage);
    public static bool IsIntegerExpression(string item) => IsIntegral(item);
    public static bool IsNumeric(string typeName) => IsNumericDataType(typeName);
    public static bool IsStringValue(string item) => IsString(item);
    public static bool IsValueTypeName(string typeName) => IsValueDataType(typeName);
}

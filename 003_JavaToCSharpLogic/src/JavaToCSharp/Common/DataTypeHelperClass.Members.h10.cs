namespace JavaToCSharpLogic;

// DataTypeHelperClass' members under the names the TypeInference and DotNetTypeRules callers use (h10).
internal static partial class DataTypeHelperClass
{
    public static bool TryInferType(string expression, out string dataType, out string genericArguments, out string arrayDimensions, bool explicitOnly, bool useSourceLanguage) => TryGetDataType(expression, out dataType, out genericArguments, out arrayDimensions, explicitOnly, useSourceLanguage);
    public static UnderlyingType InferKind(string expression) => GetExpressionUnderlyingType(expression);
    public static UnderlyingType GetTypeKind(string typeName) => GetUnderlyingType(typeName);
    public static bool IsNumericType(UnderlyingType type) => IsNumericDataType(type);
    public static bool IsIntegralType(UnderlyingType type) => IsIntegralDataType(type);
}

namespace JavaToCSharpLogic;

// DataTypeHelperClass' members under the names the TypeInference, DotNetTypeRules and SyntaxCheckerMethods callers use (h10).
internal static partial class DataTypeHelperClass
{
    public static bool TryInferType(string expression, out string dataType, out string genericArguments, out string arrayDimensions, bool explicitOnly, bool useSourceLanguage) => TryGetDataType(expression, out dataType, out genericArguments, out arrayDimensions, explicitOnly, useSourceLanguage);
    public static UnderlyingType InferKind(string expression) => GetExpressionUnderlyingType(expression);
    public static UnderlyingType GetTypeKind(string typeName) => GetUnderlyingType(typeName);
    public static bool IsNumericType(UnderlyingType type) => IsNumericDataType(type);
    public static bool IsIntegralType(UnderlyingType type) => IsIntegralDataType(type);
    public static UnderlyingType IsObjectFloat(string expression) => GetExpressionUnderlyingType(expression);
    public static UnderlyingType ConvertToVariableDeclarationType(string typeName) => GetUnderlyingType(typeName);

    // "char[] letters = {'a', 'b'}" -> type "char", array dimensions "[]", initializer "{'a', 'b'}"
    public static bool IsDeclarationForInitializerValue(string text, out string typeName, out string arrayDimensions, out string initializerValue, bool allowVarArgs, bool allowMissingInitializer)
    {
        typeName = "";
        arrayDimensions = "";
        initializerValue = "";
        int equalsIndex = StringHelper.IndexOfOutsideLiterals(text, '=');
        if (equalsIndex == -1 && !allowMissingInitializer)
            return false;
        string declaration = equalsIndex == -1 ? text : text.Substring(0, equalsIndex);
        if (!CSharpConversion.TryGetArrayNameAndLevelsFromFullDeclaration(declaration, out _, out typeName, out arrayDimensions, allowVarArgs, false))
            return false;
        if (equalsIndex > -1)
            initializerValue = text.Substring(equalsIndex + 1).Trim();
        return true;
    }
}

namespace JavaToCSharpLogic;

// DataTypeHelperClass' members under the names the DotNetTypeRules callers use.
internal static partial class DataTypeHelperClass
{
    /// <summary>
    /// These are aliases only: each forwards its argument unchanged, so behaviour follows the
    /// wrapped member.
    /// </summary>
    public static UnderlyingType GetTypeKind(string typeName) => GetUnderlyingType(typeName);
    public static bool IsNumericType(UnderlyingType type) => IsNumericDataType(type);
    public static bool IsIntegralType(UnderlyingType type) => IsIntegralDataType(type);
}

namespace JavaToCSharpLogic;

internal static partial class DataTypeHelperClass
{
    public static bool IsNumeric(UnderlyingType type) => IsNumericDataType(type);
}

using JavaToCSharpLogic;

// The numeric kind (JavaVariableType) of type names and expressions (h10).
internal static class JavaTypeMethods
{
	public static JavaVariableType GetVariableType(string typeName) => typeName switch
	{
		"sbyte" or "byte" => JavaVariableType.SByte,
		"short" => JavaVariableType.Short,
		"int" => JavaVariableType.Int,
		"long" => JavaVariableType.Long,
		"float" => JavaVariableType.Float,
		"double" => JavaVariableType.Double,
		"string" or "String" or "java.lang.String" => JavaVariableType.String,
		_ => JavaVariableType.None
	};

	public static bool IsValueType(string typeName) => DataTypeHelperClass.IsValueDataType(typeName);

	public static JavaVariableType GetExpressionType(string expression) => DataTypeHelperClass.GetExpressionUnderlyingType(expression) switch
	{
		UnderlyingType.SByte or UnderlyingType.Byte => JavaVariableType.SByte,
		UnderlyingType.Short => JavaVariableType.Short,
		UnderlyingType.Int => JavaVariableType.Int,
		UnderlyingType.Long => JavaVariableType.Long,
		UnderlyingType.Float => JavaVariableType.Float,
		UnderlyingType.Double => JavaVariableType.Double,
		UnderlyingType.String => JavaVariableType.String,
		_ => JavaVariableType.None
	};
}

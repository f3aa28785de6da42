namespace JavaToCSharpLogic;

internal static partial class JavaFileProcessing
{
	/// <summary>The list method call after a List variable (indexOf, equals, sort, remove(int) vs remove(Object), Collections.reverse/sort of it).</summary>
	public static bool ConvertListMethodCall(ref string line, string variableName, string variableType, ref int variableStart, ref int variableEnd) => ConvertListMethods(ref line, variableName, variableType, ref variableStart, ref variableEnd);
}

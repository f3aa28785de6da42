namespace JavaToCSharpLogic;

internal static partial class JavaFileProcessing
{
	// the methods of java.lang.Iterable on the expression ending at VariableEnd (h10)
	public static bool ConvertIterableMethods(ref string Line, string TypeOfCollection, ref int VariableStart, ref int VariableEnd)
	{
		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "iterator", "GetEnumerator", 0))
		{
			return true;
		}

		if (MethodConversion.ReplaceMethod(ref Line, VariableEnd, "forEach", "ForEach", 1))
		{
			return true;
		}

		return false;
	}
}

/// <summary>The type of a field or method reference expression, from the member's declared type.</summary>
internal static class TypeResolution
{
	/// <summary>
	/// The outputs start empty, so a false return leaves all three as "". With useCSharpNames, the
	/// name goes through ConvertTypeName and the type arguments through ReplacePrimitiveTypes;
	/// expression is not read here.
	/// </summary>
	public static bool ResolveType(CS_TypeInfo typeInfo, string expression, out string typeName, out string genericArguments, out string arrayDimensions, bool useCSharpNames)
	{
		typeName = "";
		genericArguments = "";
		arrayDimensions = "";
		if (typeInfo == null || typeInfo.JavaTypeName.Length == 0)
			return false;
		typeName = useCSharpNames ? JavaTypeConversion.ConvertTypeName(typeInfo.JavaTypeName) : typeInfo.JavaTypeName;
		genericArguments = useCSharpNames ? JavaTypeConversion.ReplacePrimitiveTypes(typeInfo.JavaGenericArguments) : typeInfo.JavaGenericArguments;
		arrayDimensions = typeInfo.ArrayDimensions;
		return true;
	}

	// "a.values[i]": one array rank less per index; "a.values.length": int
	public static bool ResolveElementType(CS_TypeInfo typeInfo, string expression, bool isLengthAccess, out string typeName, out string genericArguments, out string arrayDimensions, bool useCSharpNames)
	{
		// A length access is an int with no type arguments or rank, whatever typeInfo says.
		if (isLengthAccess)
		{
			typeName = "int";
			genericArguments = "";
			arrayDimensions = "";
			return true;
		}
		if (!ResolveType(typeInfo, expression, out typeName, out genericArguments, out arrayDimensions, useCSharpNames))
			return false;

		string text = expression.Trim();
		int indexCount = 0;
		// Counts trailing index brackets from the end: "a.values[i][j]" gives 2. An opening
		// bracket at index 0 stops the count.
		while (text.EndsWith(']'))
		{
			int open = PatternMatchingHelperMethods.FindOpeningBracket(text, text.Length - 1);
			if (open < 1)
				break;
			text = text.Substring(0, open).TrimEnd();
			indexCount++;
		}
		// Each index removes the last "[" rank, so "[][]" indexed once leaves "[]"; more indexes
		// than ranks fails.
		for (int i = 0; i < indexCount; i++)
		{
			int rankStart = arrayDimensions.LastIndexOf('[');
			if (rankStart < 0)
				return false;
			arrayDimensions = arrayDimensions.Substring(0, rankStart);
		}
		// Returns false when nothing is indexed, even though the outputs are already filled.
		return indexCount > 0;
	}
}

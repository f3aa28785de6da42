/// <summary>The primitive types the static data lookups tell apart.</summary>
internal enum CS_PrimitiveType
{
	None,
	Char,
	String
}

/// <summary>How an operand is scanned.</summary>
internal enum CS_OperandOptions
{
	None
}

internal static partial class CSParse_TypeFunctions
{
	/// <summary>
	/// any other name, including other primitives, gives None; the C# alias "string" is accepted as
	/// well.
	/// </summary>
	public static CS_PrimitiveType GetPrimitiveType(string typeName) => typeName switch
	{
		"char" or "Character" or "java.lang.Character" => CS_PrimitiveType.Char,
		"String" or "java.lang.String" or "string" => CS_PrimitiveType.String,
		_ => CS_PrimitiveType.None
	};

	// the type an expression or name refers to, split into name, generic arguments and array dimensions
	public static bool TryResolveTypeName(string item, out string typeName, out string genericArguments, out string arrayDimensions, bool explicitOnly, bool useSourceLanguage) =>
		JavaToCSharpLogic.DataTypeHelperClass.TryGetDataType(item, out typeName, out genericArguments, out arrayDimensions, explicitOnly, useSourceLanguage);

	// "List", 1 -> "List`1" (the metadata name of a generic type); no suffix without type parameters
	public static string GetNameWithGenericCount(string typeName, int genericParameterCount) =>
		genericParameterCount > 0 ? typeName + "`" + genericParameterCount : typeName;

	// the Java name of the primitive type
	public static string GetPrimitiveTypeName(CS_PrimitiveType type) => type switch
	{
		CS_PrimitiveType.Char => "char",
		CS_PrimitiveType.String => "String",
		_ => ""
	};
}

internal static partial class CSParse_FunctionsAndVbConversions
{
	// the first operand of the expression (from startIndex, or from the start if it is -1), up to the first top-level binary operator
	public static string GetLeadingOperand(string expression, int startIndex, CS_OperandOptions options)
	{
		int start = startIndex < 0 ? 0 : startIndex;
		int i = start;
		// leading unary signs and blanks are skipped so "-x + y" is not cut at its own sign, but
		// they stay in the result because it starts at start.
		while (i < expression.Length && (char.IsWhiteSpace(expression[i]) || expression[i] == '-' || expression[i] == '+' || expression[i] == '!' || expression[i] == '~'))
			i++;
		int depth = 0;
		for (; i < expression.Length; i++)
		{
			char c = expression[i];
			if (c == '"' || c == '\'')
			{
				// a backslash skips the escaped character, so \" does not close the literal; after
				// the loop the for step moves past the closing quote.
				int end = i + 1;
				while (end < expression.Length && expression[end] != c)
					end += expression[end] == '\\' ? 2 : 1;
				i = end;
			}
			else if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
			{
				// an unmatched closing bracket means the operand sits inside an enclosing bracket,
				// so it ends here.
				if (depth == 0)
					break;
				depth--;
			}
			else if (depth == 0 && "+-*/%&|^<>=!?:,;".IndexOf(c) > -1)
				break;
		}
		// an unterminated literal can leave i past the end, for example after a final backslash.
		return expression.Substring(start, System.Math.Min(i, expression.Length) - start);
	}
}

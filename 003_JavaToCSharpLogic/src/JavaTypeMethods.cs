/// <summary>The primitive/string kind of a type name or of an expression.</summary>
internal static class JavaTypeMethods
{
	// "int", "Integer", "string" ... -> its kind; None for other types
	public static JavaVariableType GetVariableType(string typeName) => IdentifierHelper.IdentifyToken(typeName);

	// a primitive type (by its Java or C# name) or a boxed primitive, which C# holds by value
	public static bool IsValueType(string typeName)
	{
		// boolean, char and decimal (and the wrappers listed) are matched here by name because
		// JavaVariableType has no kind for them.
		switch (typeName.Trim())
		{
			case "boolean": case "bool": case "Boolean":
			case "char": case "Character":
			case "decimal":
				return true;
		}
		JavaVariableType type = GetVariableType(typeName);
		return type != JavaVariableType.None && type != JavaVariableType.Keyword && type != JavaVariableType.String;
	}

	// the kind of a literal, or of a cast "(long) x"; None when it cannot be told
	public static JavaVariableType GetExpressionType(string expression)
	{
		string text = expression.Trim();
		if (NumericLiterals.DetermineVariableType(text, out JavaVariableType literalType))
			return literalType;
		if (text.StartsWith('('))
		{
			int close = text.IndexOf(')');
			// close > 1 requires a type name inside the parentheses, and close < Length - 1
			// requires an operand after them: "(long) x" gives Long, but "(long)" alone gives
			// None.
			if (close > 1 && close < text.Length - 1)
			{
				JavaVariableType castType = GetVariableType(text.Substring(1, close - 1));
				if (castType != JavaVariableType.Keyword)
					return castType;
			}
		}
		return JavaVariableType.None;
	}
}

/// <summary>The value kinds of argument expressions and of array creations with initializers.</summary>
internal static class SyntaxCheckerMethods
{
	// the kind of the value an expression gives: Float for a float literal, cast or operand, else the inferred kind
	public static VariableDeclarationType IsObjectFloat(string expression)
	{
		// The whole expression is tried first, so a recognised literal, cast or creation decides
		// the result, and a non-float one blocks the float checks below.
		VariableDeclarationType kind = TypeInference.InferKind(expression);
		if (kind != VariableDeclarationType.None)
		{
			return kind;
		}
		// When the whole expression is not recognised, a "(float)" cast anywhere in it, found with
		// IndexOfWord, makes it Float.
		if (StringHelper.IndexOfWord(expression, "(float)", 0, true) > -1)
		{
			return VariableDeclarationType.Float;
		}
		// Otherwise the expression is cut at spaces, operators, parentheses and commas, and any
		// float operand decides the result; for "x * 2.5f" the operand "2.5f" is tested.
		foreach (string operand in expression.Split(new[] { ' ', '+', '-', '*', '/', '%', '(', ')', ',' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			if (TypeInference.InferKind(operand) == VariableDeclarationType.Float)
			{
				return VariableDeclarationType.Float;
			}
		}
		return VariableDeclarationType.None;
	}

	// "new char[] {'a', 'b'}" -> "char", "[]", "{'a', 'b'}"
	public static bool IsDeclarationForInitializerValue(string text, out string typeName, out string arrayDimensions, out string initializerValue, bool javaTypeNames, bool allowEmptyInitializer)
	{
		typeName = "";
		arrayDimensions = "";
		initializerValue = "";
		string trimmed = text.Trim();
		int braceIndex = trimmed.IndexOf('{');
		// Only text that starts with "new ", has a '{' and ends with '}' qualifies, and the first
		// '{' is taken as the start of the initializer.
		if (!trimmed.StartsWith("new ") || braceIndex < 0 || !trimmed.EndsWith('}'))
		{
			return false;
		}
		// For "new char[] {'a', 'b'}" this cuts "char[]" out of the text between "new " and the
		// brace.
		string creation = trimmed.Substring("new ".Length, braceIndex - "new ".Length).Trim();
		int bracketIndex = creation.IndexOf('[');
		// A '[' at index 0 (as in "new [] {1}") or no '[' at all rejects the text, because a type
		// name must come before the brackets.
		if (bracketIndex < 1)
		{
			return false;
		}
		string value = trimmed.Substring(braceIndex);
		// The braces are stripped before the emptiness test, so "{ }" counts as empty.
		if (!allowEmptyInitializer && value.Substring(1, value.Length - 2).Trim().Length == 0)
		{
			return false;
		}
		typeName = creation.Substring(0, bracketIndex).Trim();
		if (!javaTypeNames)
		{
			typeName = JavaTypeConversion.ConvertTypeName(typeName);
		}
		// Spaces are removed from the brackets, so "[ ]" becomes "[]", while a size such as "[3]"
		// is kept.
		arrayDimensions = creation.Substring(bracketIndex).Replace(" ", "");
		initializerValue = value;
		return true;
	}

	// "int" / "Integer" ... -> its kind; Other for any other type name
	public static VariableDeclarationType ConvertToVariableDeclarationType(string typeName)
	{
		// The name is trimmed first, so an all-blank name gives None, and any name not listed,
		// such as "List", gives Other.
		return typeName.Trim() switch
		{
			"" => VariableDeclarationType.None,
			"string" or "String" or "java.lang.String" => VariableDeclarationType.String,
			"char" or "Character" => VariableDeclarationType.Char,
			"bool" or "boolean" or "Boolean" => VariableDeclarationType.Boolean,
			"sbyte" => VariableDeclarationType.SByte,
			"byte" or "Byte" => VariableDeclarationType.Byte,
			"short" or "Short" => VariableDeclarationType.Short,
			"int" or "Integer" => VariableDeclarationType.Int,
			"long" or "Long" => VariableDeclarationType.Long,
			"float" or "Float" => VariableDeclarationType.Float,
			"double" or "Double" => VariableDeclarationType.Double,
			"decimal" => VariableDeclarationType.Decimal,
			"object" or "Object" => VariableDeclarationType.Object,
			_ => VariableDeclarationType.Other
		};
	}
}

/// <summary>The C# type a Java library type maps to.</summary>
internal static class TypeConversionHelper
{
	public static string ConvertToCSharpType(string javaTypeName)
	{
		// A library mapping takes precedence; an empty mapped name falls back to the plain
		// type-name conversion.
		string mappedTypeName = JavaLibraryConversion.GetMappedTypeName(javaTypeName);
		return mappedTypeName.Length > 0 ? mappedTypeName : JavaTypeConversion.ConvertTypeName(javaTypeName);
	}
}

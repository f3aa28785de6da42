/// <summary>The type of an initializer or argument, told from its literal, object creation or cast.</summary>
internal static class TypeInference
{
	// "5L" -> long, "\"a\"" -> string, "new ArrayList<String>()" -> ArrayList + "<String>", "new int[3][]" -> int + "[][]";
	// javaTypeNames gives the Java names (String, boolean); object creations are read only with includeObjectCreation
	public static bool TryInferType(string expression, out string typeName, out string genericArguments, out string arrayDimensions, bool javaTypeNames, bool includeObjectCreation)
	{
		// Every out value starts empty, and success is judged by whether typeName was filled, so a
		// branch that matches nothing ends in false.
		typeName = "";
		genericArguments = "";
		arrayDimensions = "";
		string text = expression.Trim();
		if (text.Length == 0)
		{
			return false;
		}
		// The length check keeps a single '"' from counting as a string literal.
		if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
		{
			typeName = javaTypeNames ? "String" : "string";
		}
		else if (text.Length > 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
		{
			typeName = "char";
		}
		else if (text == "true" || text == "false")
		{
			typeName = javaTypeNames ? "boolean" : "bool";
		}
		else if (NumericLiterals.IsNumericLiteral(text, out UnderlyingType suffixType))
		{
			if (NumericLiterals.IsFloatingPointLiteral(text))
			{
				typeName = suffixType == UnderlyingType.Float ? "float" : "double";
			}
			else
			{
				// A whole number outside int range becomes long even without a suffix, so
				// "3000000000" gives long and "5" gives int.
				long value = NumericLiterals.ToLong(text);
				typeName = suffixType == UnderlyingType.Long || value > int.MaxValue || value < int.MinValue ? "long" : "int";
			}
		}
		else if (text.StartsWith('(') && text.IndexOf(')') > 1 && text.IndexOf(')') < text.Length - 1)
		{
			string castType = text.Substring(1, text.IndexOf(')') - 1).Trim();
			JavaVariableType castKind = IdentifierHelper.IdentifyToken(castType);
			// Because && binds tighter than ||, the cast is rejected when the token kind is None,
			// or when it is a Keyword other than char, boolean or bool.
			if (castKind == JavaVariableType.None || castKind == JavaVariableType.Keyword && castType != "char" && castType != "boolean" && castType != "bool")
			{
				return false;
			}
			// With Java names the cast text is kept as written; otherwise it is converted.
			typeName = javaTypeNames ? castType : JavaTypeConversion.ConvertTypeName(castType);
		}
		else if (includeObjectCreation && text.StartsWith("new ") && TryReadObjectCreation(text.Substring("new ".Length).TrimStart(), out typeName, out genericArguments, out arrayDimensions))
		{
			if (!javaTypeNames)
			{
				typeName = JavaTypeConversion.ConvertTypeName(typeName);
			}
		}
		// For an object creation, typeName is filled only when TryReadObjectCreation succeeds.
		return typeName.Length > 0;
	}

	// "Type<Args>(...)" or "Type[n][]..." after the 'new'
	private static bool TryReadObjectCreation(string text, out string typeName, out string genericArguments, out string arrayDimensions)
	{
		typeName = "";
		genericArguments = "";
		arrayDimensions = "";
		int index = 0;
		// The name may contain dots, so "java.util.ArrayList<String>()" yields
		// "java.util.ArrayList".
		while (index < text.Length && (char.IsLetterOrDigit(text[index]) || text[index] == '_' || text[index] == '$' || text[index] == '.'))
		{
			index++;
		}
		if (index == 0)
		{
			return false;
		}
		string name = text.Substring(0, index);
		if (index < text.Length && text[index] == '<')
		{
			// Nesting depth finds the '>' that matches the first '<', so "Map<String,
			// List<Integer>>()" yields "<String, List<Integer>>".
			int depth = 0;
			int start = index;
			for (; index < text.Length; index++)
			{
				if (text[index] == '<')
					depth++;
				else if (text[index] == '>' && --depth == 0)
					break;
			}
			// Running off the end means the '<' was never closed.
			if (index == text.Length)
			{
				return false;
			}
			genericArguments = text.Substring(start, index + 1 - start);
			if (genericArguments == "<>")
			{
				return false; // the diamond does not tell the type arguments
			}
			index++;
		}
		// Whitespace is skipped between the type and its '(' or '[', but not before '<'.
		while (index < text.Length && char.IsWhiteSpace(text[index]))
		{
			index++;
		}
		if (index < text.Length && text[index] == '[')
		{
			// Each bracket pair adds "[]" whatever its contents, so "int[3][]" gives "[][]"; a '['
			// without a later ']' fails.
			while (index < text.Length && text[index] == '[')
			{
				int close = text.IndexOf(']', index);
				if (close < 0)
				{
					return false;
				}
				arrayDimensions += "[]";
				index = close + 1;
			}
		}
		else if (index >= text.Length || text[index] != '(')
		{
			return false;
		}
		typeName = name;
		return true;
	}

	// the kind of an argument's value: its primitive or string kind, Other for another type, None when unknown
	public static DataKind InferKind(string expression)
	{
		// C# names and object creations are used, so "5L" maps to Long, "\"a\"" to String, and
		// "new ArrayList<String>()" to Other through ArrayList.
		if (!TryInferType(expression, out string typeName, out _, out string arrayDimensions, false, true))
		{
			return DataKind.None;
		}
		// Any array counts as Other, whatever its element type.
		if (arrayDimensions.Length > 0)
		{
			return DataKind.Other;
		}
		return SyntaxCheckerMethods.ConvertToVariableDeclarationType(typeName);
	}
}

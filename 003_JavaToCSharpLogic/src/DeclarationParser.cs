/*
 * Splits a declaration such as "Map<K, V>[] a = b" into its type name, its generic arguments, its
 * array dimensions and the rest of the text.
 */
namespace JavaToCSharpLogic;

internal static class DeclarationParser
{
	// "Type<Args>[] names..." -> the full type, the type name, "<Args>", "[]" and the rest (names and initializers)
	public static void ParseDeclaration(string declaration, out string fullType, out string typeName, out string genericArgs, out string arrayDims, out string names)
	{
		string text = declaration.Trim();
		int index = 0;
		// The type name runs over identifier characters, dots and '@', so "java.util.Map" is read
		// as one name.
		while (index < text.Length && (IdentifierHelper.IsIdentifierChar(text[index]) || text[index] == '.' || text[index] == '@'))
			index++;
		typeName = text.Substring(0, index);
		genericArgs = "";
		arrayDims = "";
		int next = StringHelper.NextNonWhitespaceIndex(text, index);
		// Generic arguments are taken only when a matching '>' is found. Otherwise they stay empty
		// and the names start right after the type name.
		if (next > -1 && text[next] == '<')
		{
			int close = PatternMatchingHelperMethods.FindClosingGenericBracket(text, next);
			if (close > -1)
			{
				genericArgs = text.Substring(next, close + 1 - next);
				index = close + 1;
				next = StringHelper.NextNonWhitespaceIndex(text, index);
			}
		}
		int arrayStart = next;
		// Consumes each "[" followed by "]", spaces allowed, so "int [ ] [] a" is read with two
		// dimensions.
		while (next > -1 && text[next] == '[' && StringHelper.NextNonWhitespaceChar(text, next + 1) == ']')
		{
			index = text.IndexOf(']', next) + 1;
			next = StringHelper.NextNonWhitespaceIndex(text, index);
		}
		if (index > arrayStart && arrayStart > -1)
			arrayDims = text.Substring(arrayStart, index - arrayStart).Replace(" ", "");
		fullType = typeName + genericArgs + arrayDims;
		names = text.Substring(index).Trim();
	}

	// the type name of a full type, without type arguments and array dimensions
	public static string GetFirstType(string fullType)
	{
		// Reuses the full parse and keeps only the bare name, so "List<T>[]" gives "List".
		ParseDeclaration(fullType, out _, out string typeName, out _, out _, out _);
		return typeName;
	}
}

// JavaTypeConversion's members under the names the TypeConverter and JavaScopeUtilities callers use (h10).
internal static partial class JavaTypeConversion
{
	public static string ToCSharpTypeName(string javaTypeName) => ConvertTypeName(javaTypeName);

	// "final Map<K, V>[] name" -> base type "Map", its C# name, generics "<K, V>", array suffix "[]", remainder " name"
	public static void SplitDeclaration(string declaration, out string baseType, out string convertedType, out string generics, out string arraySuffix, out string remainder)
	{
		string text = declaration.TrimStart();
		int index = 0;
		while (index < text.Length && (char.IsLetterOrDigit(text[index]) || text[index] == '_' || text[index] == '.' || text[index] == '$'))
			index++;
		baseType = text.Substring(0, index);
		generics = "";
		arraySuffix = "";
		int next = index;
		while (next < text.Length && text[next] == ' ')
			next++;
		if (next < text.Length && text[next] == '<')
		{
			int genericsEnd = PatternMatchingHelperMethods.FindClosingGenericBracket(text, next);
			if (genericsEnd > -1)
			{
				generics = text.Substring(next, 1 + genericsEnd - next);
				index = genericsEnd + 1;
			}
		}
		while (true)
		{
			next = index;
			while (next < text.Length && text[next] == ' ')
				next++;
			if (next + 1 < text.Length && text[next] == '[' && text[next + 1] == ']')
			{
				arraySuffix += "[]";
				index = next + 2;
			}
			else
				break;
		}
		remainder = text.Substring(index);
		convertedType = ConvertTypeName(baseType);
	}
}

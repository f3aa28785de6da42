using System.Collections.Generic;

/// <summary>Type-name tests used by the static data lookups.</summary>
internal static partial class CSParse_TypeFunctions
{
	// "List" matches "java.util.List"; a name always matches itself
	public static bool IsQualifiedNameMatch(string name, string qualifiedName) =>
		name == qualifiedName || (qualifiedName.Length > name.Length && qualifiedName.EndsWith(name) && qualifiedName[qualifiedName.Length - name.Length - 1] == '.');

	// the stored object whose full name matches the key and whose generic parameter count is the one asked for (-1: any)
	public static T CS_Class_Keys_Match<T>(string key, int genericParameterCount, List<T> objects) where T : CS_MigratedGeneratedObject
	{
		// the first match in list order wins; the names are compared both ways, so a short key
		// finds a full name and a full key finds a short one.
		foreach (T item in objects)
		{
			if ((genericParameterCount == -1 || item.GenericParameterCount == genericParameterCount)
				&& (IsQualifiedNameMatch(key, item.FullName) || IsQualifiedNameMatch(item.FullName, key)))
			{
				return item;
			}
		}
		return null;
	}
}

/// <summary>Key and argument-list parsing used by the static data lookups.</summary>
internal static partial class CSParse_FunctionsAndVbConversions
{
	// objects are stored under their simple class name: "a.b.Outer.Inner<T>" -> "Inner"
	public static string CS_GetClassNameFromKey(string key)
	{
		string name = key;
		// type arguments are cut first so dots inside them, as in "Map<a.B, c.D>", are not taken
		// as the qualifier.
		int genericStart = name.IndexOf('<');
		if (genericStart > -1)
			name = name.Substring(0, genericStart);
		// without a dot LastIndexOf gives -1 and the whole name is kept.
		return name.Substring(name.LastIndexOf('.') + 1).Trim();
	}

	public static void SplitTypeName(string typeName, out string name, out string typeArguments, out string arraySuffix) =>
		GenericTypeHelper.SplitTypeName(typeName, out name, out typeArguments, out arraySuffix);

	// index of the '(' that opens the argument list of the call to memberName, or -1
	public static int IndexOfArgumentList(string expression, int startIndex, string memberName)
	{
		for (int index = StringHelper.IndexOfOutsideLiterals(expression, memberName, startIndex); index > -1;
			index = StringHelper.IndexOfOutsideLiterals(expression, memberName, index + 1))
		{
			// occurrences not followed by '(' (after any blanks), such as a field of the same
			// name, are passed over and the search goes on.
			int open = StringHelper.NextNonWhitespaceIndex(expression, index + memberName.Length);
			if (open > -1 && expression[open] == '(')
				return open;
		}
		return -1;
	}
}

/// <summary>Splits a member access expression into qualifier, member and argument list.</summary>
internal static class MemberAccessParsing
{
	// "a.b.get(x)[2]" -> expression "a.b.get(x)", member "get", qualifier "a.b", element access
	public static void SplitMemberAccess(ref string expression, out string memberName, out string qualifier, out bool isQualified, out bool isElementAccess)
	{
		expression = expression.Trim();
		isElementAccess = false;
		while (expression.EndsWith(']'))
		{
			int open = PatternMatchingHelperMethods.FindOpeningBracket(expression, expression.Length - 1);
			// stops when no bracket is found or it is the first character, so at least one
			// character remains.
			if (open < 1)
				break;
			expression = expression.Substring(0, open).TrimEnd();
			isElementAccess = true;
		}

		string name = expression;
		// only the last argument list is dropped, so dots inside the arguments are not taken for
		// the member's qualifier.
		if (name.EndsWith(')'))
		{
			int open = PatternMatchingHelperMethods.FindOpeningBracket(name, name.Length - 1);
			if (open > -1)
				name = name.Substring(0, open).TrimEnd();
		}

		int dot = StringHelper.LastIndexOfOutsideLiterals(name, '.');
		memberName = name.Substring(dot + 1).Trim();
		qualifier = dot > -1 ? name.Substring(0, dot).Trim() : "";
		isQualified = qualifier.Length > 0;
	}

	// true if the expression ends in a member without an argument list or with an empty one
	public static bool HasNoArguments(string expression, out bool isLengthAccess)
	{
		string arguments = GetArguments(expression, out isLengthAccess);
		return arguments == null || arguments.Trim().Length == 0;
	}

	public static bool ArgumentCountMatches(string expression, int minimumCount, int maximumCount, bool variableArguments, out bool isLengthAccess)
	{
		string arguments = GetArguments(expression, out isLengthAccess);
		// an empty list counts as zero arguments, not as one empty argument.
		int count = arguments == null || arguments.Trim().Length == 0 ? 0 : StringHelper.SplitOutsideBrackets(arguments, ',').Count;
		if (variableArguments)
			return count >= minimumCount - 1;
		return count >= minimumCount && count <= maximumCount;
	}

	// the text inside the trailing argument list, or null if the expression does not end with one
	private static string GetArguments(string expression, out bool isLengthAccess)
	{
		string text = expression.Trim();
		// set before the ')' test, so "arr.length" is reported even though it returns null.
		isLengthAccess = text.EndsWith(".length") || text.EndsWith(".length()");
		if (!text.EndsWith(')'))
			return null;
		int open = PatternMatchingHelperMethods.FindOpeningBracket(text, text.Length - 1);
		return open > -1 ? PatternMatchingHelperMethods.GetBracketContents(text, open, text.Length - 1) : null;
	}
}

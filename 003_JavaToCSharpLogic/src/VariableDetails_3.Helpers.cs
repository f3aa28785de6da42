/*
 * Maps Java collection type names to their .NET generic types and converts type arguments to C#
 * form, finds a member after a variable reference, and detects a reference inside a parenthesized
 * cast. TryGetMappedGenericType removes a java.util or java.util.concurrent prefix, looks up the
 * name, and passes the arguments through ConvertTypeArguments, which swaps wrapper names for
 * keywords and removes wildcards. TryFindConversionItem reads the line after a reference's end to
 * match a field or method item. TryGetEnclosingReference reads the text before the reference's
 * start to find a cast and its enclosing parentheses.
 */
using System.Collections.Generic;

/// <summary>The C# collection types that replace Java generic types.</summary>
internal static class JavaGenericLogic
{
	/// <summary>
	/// Keys are simple names, plus "Map.Entry"; the values carry no type arguments, since those are
	/// returned separately. "Entry" and "Map.Entry" both map to KeyValuePair.
	/// </summary>
	private static readonly Dictionary<string, string> mappedTypes = new Dictionary<string, string>
	{
		{ "ArrayList", "System.Collections.Generic.List" },
		{ "Vector", "System.Collections.Generic.List" },
		{ "List", "System.Collections.Generic.IList" },
		{ "LinkedList", "System.Collections.Generic.LinkedList" },
		{ "HashMap", "System.Collections.Generic.Dictionary" },
		{ "Hashtable", "System.Collections.Generic.Dictionary" },
		{ "Map", "System.Collections.Generic.IDictionary" },
		{ "TreeMap", "System.Collections.Generic.SortedDictionary" },
		{ "ConcurrentHashMap", "System.Collections.Concurrent.ConcurrentDictionary" },
		{ "HashSet", "System.Collections.Generic.HashSet" },
		{ "Set", "System.Collections.Generic.ISet" },
		{ "TreeSet", "System.Collections.Generic.SortedSet" },
		{ "Stack", "System.Collections.Generic.Stack" },
		{ "Collection", "System.Collections.Generic.ICollection" },
		{ "Iterable", "System.Collections.Generic.IEnumerable" },
		{ "Iterator", "System.Collections.Generic.IEnumerator" },
		{ "Map.Entry", "System.Collections.Generic.KeyValuePair" },
		{ "Entry", "System.Collections.Generic.KeyValuePair" }
	};

	public static bool TryGetMappedGenericType(string javaTypeName, string javaTypeArguments, out string mappedTypeName, out string mappedTypeArguments)
	{
		// The concurrent prefix is tested first because it also starts with "java.util."; the
		// other order would leave "concurrent.ConcurrentHashMap", which is not a key.
		string name = javaTypeName.StartsWith("java.util.concurrent.") ? javaTypeName.Substring("java.util.concurrent.".Length)
			: javaTypeName.StartsWith("java.util.") ? javaTypeName.Substring("java.util.".Length) : javaTypeName;
		mappedTypeArguments = "";
		// An unknown name gives false, with both outputs empty.
		if (!mappedTypes.TryGetValue(name, out mappedTypeName))
		{
			mappedTypeName = "";
			return false;
		}
		mappedTypeArguments = javaTypeArguments;
		ParameterHandling.ConvertTypeArguments(ref mappedTypeArguments);
		return true;
	}
}

/// <summary>Java type arguments in their C# form.</summary>
internal static class ParameterHandling
{
	/// <summary>
	/// Byte maps to sbyte because Java's byte is signed.
	/// </summary>
	private static readonly Dictionary<string, string> typeArgumentNames = new Dictionary<string, string>
	{
		{ "Integer", "int" }, { "Long", "long" }, { "Short", "short" }, { "Byte", "sbyte" }, { "Character", "char" },
		{ "Boolean", "bool" }, { "Float", "float" }, { "Double", "double" }, { "String", "string" }, { "Object", "object" }
	};

	// "<Integer, List<String>>" -> "<int, List<string>>"; "? extends T" -> "T", "?" -> "object"
	public static void ConvertTypeArguments(ref string typeArguments)
	{
		foreach (KeyValuePair<string, string> name in typeArgumentNames)
		{
			// The qualified form is replaced before the simple one, so "java.lang.Integer" becomes
			// "int" as a whole.
			typeArguments = StringHelper.ReplaceWord(typeArguments, "java.lang." + name.Key, name.Value, true);
			typeArguments = StringHelper.ReplaceWord(typeArguments, name.Key, name.Value, true);
		}
		// Bounds are dropped before the bare "?" is replaced, so "? super T" gives "T"; replacing
		// "?" first would leave "object super T".
		typeArguments = typeArguments.Replace("? extends ", "").Replace("? super ", "").Replace("?", "object");
	}
}

/// <summary>Member look-ups on a variable reference.</summary>
internal static class ScopeMethods
{
	// the ".member" (or ".method(") of one of the items right after the reference; end moves past the member name
	public static bool TryFindConversionItem(ref string line, IReadOnlyList<ConversionItem> items, string reference, ref int start, ref int end, out ConversionItem item)
	{
		// Whitespace is allowed between the reference and the '.', and between the '.' and the
		// name.
		int dot = StringHelper.NextNonWhitespaceIndex(line, end);
		if (dot > -1 && line[dot] == '.')
		{
			int nameStart = StringHelper.NextNonWhitespaceIndex(line, dot + 1);
			foreach (ConversionItem candidate in items)
			{
				if (nameStart < 0 || !StringHelper.IsNextToken(line, nameStart, candidate.JavaName, false))
					continue;
				int nameEnd = nameStart + candidate.JavaName.Length;
				// Rejects a longer identifier, so an item "size" does not match "sizeLimit".
				if (nameEnd < line.Length && (char.IsLetterOrDigit(line[nameEnd]) || line[nameEnd] == '_'))
					continue;
				int next = StringHelper.NextNonWhitespaceIndex(line, nameEnd);
				bool isCall = next > -1 && line[next] == '(';
				// A method item matches only when '(' follows the name, and a field item only when
				// it does not; the first match in list order wins, and end stops just past the
				// name.
				if (candidate.IsMethod != isCall)
					continue;
				end = nameEnd;
				item = candidate;
				return true;
			}
		}
		item = null;
		return false;
	}
}

/// <summary>References wrapped in a cast.</summary>
internal static class JavaLambdaLogic
{
	// "((Type) reference)": the span of the outer parentheses around the cast reference
	public static bool TryGetEnclosingReference(string line, int start, int end, out int outerStart, out int outerEnd)
	{
		// For "((Foo) x).bar" with start at x: castClose is the ')' after Foo, castOpen the '('
		// before Foo, and open the outer '('.
		outerStart = -1;
		outerEnd = -1;
		int castClose = start - 1;
		while (castClose > -1 && char.IsWhiteSpace(line[castClose]))
			castClose--;
		if (castClose < 0 || line[castClose] != ')')
			return false;
		int castOpen = PatternMatchingHelperMethods.FindOpeningBracket(line, castClose);
		// A cast at index 0 is rejected too, because an outer '(' must come before it.
		if (castOpen < 1)
			return false;
		string castType = line.Substring(castOpen + 1, castClose - castOpen - 1).Trim();
		// The cast text must look like a type name: a letter or underscore first, then only
		// identifier, dot, angle bracket, square bracket, comma or space characters, so "(a + b)
		// x" fails.
		if (castType.Length == 0 || !(char.IsLetter(castType[0]) || castType[0] == '_'))
			return false;
		foreach (char c in castType)
		{
			if (!char.IsLetterOrDigit(c) && c != '_' && c != '.' && c != '<' && c != '>' && c != '[' && c != ']' && c != ',' && c != ' ')
				return false;
		}
		int open = castOpen - 1;
		while (open > -1 && char.IsWhiteSpace(line[open]))
			open--;
		if (open < 0 || line[open] != '(')
			return false;
		int close = PatternMatchingHelperMethods.FindClosingBracket(line, open);
		// The outer ')' must be at or after end, with only whitespace between; a missing match
		// gives -1, which also fails here.
		if (close < end || line.Substring(end, close - end).Trim().Length > 0)
			return false;
		outerStart = open;
		outerEnd = close;
		return true;
	}
}

using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>Declarations whose initializer runs over several lines ("Type name = new Type() {" ... "};"), recorded per type.</summary>
internal static class LocalDeclarations
{
	/// <summary>
	/// The "(?!:)" keeps the "::" of a method reference from being read as the for-each colon. The
	/// type may carry generic arguments and array brackets.
	/// </summary>
	private static readonly Regex forEachHeader = new Regex(@"^\s*for\s*\(\s*(?<declaration>(final\s+)?(?<type>[\w.$]+\s*(<.*>)?(\s*\[\s*\])*)\s+\w+)\s*:(?!:)\s*(?<value>.+)\)\s*\{?\s*$");
	private static readonly Regex resourceHeader = new Regex(@"^\s*using\s*\(\s*(?<declaration>(final\s+)?(?<type>[\w.$]+\s*(<.*>)?)\s+\w+)\s*=\s*(?<value>.+)$");
	private static readonly string[] modifiers = { "final", "static", "public", "protected", "private", "transient", "volatile" };

	// declared names per type (field declarations) and per method body (locals, under the type name + "(Type.method)")
	private static readonly Dictionary<string, HashSet<string>> declaredNames = new Dictionary<string, HashSet<string>>();

	/// <summary>
	/// The names live in a static dictionary, so this must run before each new conversion.
	/// </summary>
	public static void Reset() => declaredNames.Clear();

	// the declarations of the type that ends are no longer in scope
	public static void EndClass()
	{
		string typeName = Inheritance.Instance.CurrentTypeName();
		// Matching "typeName(" instead of the bare prefix keeps the scopes of a type such as
		// "FooBar" when "Foo" ends. ToList copies the keys first because the loop removes entries
		// from the dictionary.
		foreach (string scope in declaredNames.Keys.Where(scope => scope == typeName || scope.StartsWith(typeName + "(")).ToList())
			declaredNames.Remove(scope); // its fields and its methods' locals
	}

	// "Type name = ..." whose statement does not end on the line: the type, the name, the span of "Type name" in the line and the line holding the closing ';'
	public static bool IsMultiLineDeclaration(string line, IReadOnlyList<string> lines, int lineIndex, out string declaredType, out string declaredName, out int declarationStart, out int declarationEnd, out int declarationEndIndex)
	{
		declaredType = "";
		declaredName = "";
		declarationStart = -1;
		declarationEnd = -1;
		declarationEndIndex = -1;
		int equalsIndex = AssignmentIndex(line);
		// An '=' at position 0 leaves no room for "Type name", so the line is not a declaration.
		if (equalsIndex < 1 || !SplitDeclaration(line.Substring(0, equalsIndex), out declaredType, out declaredName, out declarationStart))
			return false;
		// The search runs backwards from the '=', so it finds the name nearest to it. For
		// "List<String> names = ...", declarationEnd is the index just after "names".
		declarationEnd = line.LastIndexOf(declaredName, equalsIndex) + declaredName.Length;
		int depth = 0;
		for (int index = lineIndex; index < lines.Count; index++)
		{
			// On the first line only the initializer is scanned. The depth it leaves carries over
			// to the following lines.
			string text = index == lineIndex ? line.Substring(equalsIndex + 1) : lines[index];
			if (StatementEnds(text, ref depth))
			{
				// A ';' on the declaration's own line means the statement ends there, so it is not
				// multi-line.
				if (index == lineIndex)
					return false;
				declarationEndIndex = index;
				return true;
			}
		}
		return false;
	}

	// records the declared name in the current type (or method body); false when the name is already declared there
	public static bool Register(string line, bool inMethodBody, bool methodIsStatic, IReadOnlyDictionary<string, string> outerAliases, IReadOnlyDictionary<string, string> innerAliases, string declaredType, IReadOnlyList<string> lines, int lineIndex, int declarationEndIndex)
	{
		int equalsIndex = AssignmentIndex(line);
		if (equalsIndex < 1 || !SplitDeclaration(line.Substring(0, equalsIndex), out _, out string declaredName, out _))
			return false;
		string typeName = declaredType;
		// Inner aliases win over outer ones. A type with no alias is kept as written.
		if (innerAliases != null && innerAliases.TryGetValue(typeName, out string innerType))
			typeName = innerType;
		else if (outerAliases != null && outerAliases.TryGetValue(typeName, out string outerType))
			typeName = outerType;
		// A method-body scope is the type name followed by the method in parentheses. EndClass
		// removes these together with the type.
		string scope = Inheritance.Instance.CurrentTypeName() + (inMethodBody ? "(" + TypeRegistry.Current.Method + ")" : "");
		if (!declaredNames.TryGetValue(scope, out HashSet<string> names))
			declaredNames.Add(scope, names = new HashSet<string>());
		// A second declaration of the same name in one scope is refused, and the first one stays
		// recorded.
		if (!names.Add(declaredName))
			return false;
		if (inMethodBody)
		{
			_g1688._g1732(typeName, out string baseType, out string typeArguments, out string arraySuffix);
			TypeRegistry.Current.AddLocalVariable(declaredName, JavaTypeConversion.ConvertTypeName(baseType), lineIndex, line.Contains("final "), typeArguments, arraySuffix, baseType);
		}
		return true;
	}

	// "for (Type name : collection)" and "using (Type name = value)" (a try-with-resources): the loop or resource variable is recorded as a local declared "Type name = value;"
	public static void RegisterHeaderVariable(string line, bool methodIsStatic, IReadOnlyDictionary<string, string> outerAliases, IReadOnlyDictionary<string, string> innerAliases, IReadOnlyList<string> lines, int lineIndex)
	{
		Match header = forEachHeader.Match(line);
		if (!header.Success)
			header = resourceHeader.Match(line);
		if (header.Success)
			Register(header.Groups["declaration"].Value + " = " + header.Groups["value"].Value + ";", true, methodIsStatic, outerAliases, innerAliases, header.Groups["type"].Value, lines, lineIndex, lineIndex);
	}

	// the '=' of an assignment (not '==', '<=', '+=' ...) outside brackets and literals, or -1
	private static int AssignmentIndex(string line)
	{
		int depth = 0;
		for (int index = 0; index < line.Length; index++)
		{
			char c = line[index];
			// An '=' inside a literal is skipped. Inside brackets (arguments, indexers) it does
			// not belong to the declaration.
			if (c == '"' || c == '\'')
				index = SkipLiteral(line, index);
			else if (c == '(' || c == '[')
				depth++;
			else if (c == ')' || c == ']')
				depth--;
			else if (c == '=' && depth == 0)
			{
				// The first '=' at depth 0 decides the result. "a == b" rejects the whole line
				// rather than looking further.
				if (index + 1 < line.Length && line[index + 1] == '=')
					return -1;
				// Compound and comparison operators such as "+=", "<=" and "!=" are not
				// assignments.
				if (index > 0 && "!<>=+-*/%&|^".IndexOf(line[index - 1]) > -1)
					return -1;
				return index;
			}
			else if (c == ';' || c == '{')
				return -1;
		}
		return -1;
	}

	// "final List<String> names " -> "List<String>", "names", start of the type
	private static bool SplitDeclaration(string text, out string declaredType, out string declaredName, out int typeStart)
	{
		declaredType = "";
		declaredName = "";
		typeStart = 0;
		string trimmed = text.TrimEnd();
		int nameStart = trimmed.Length;
		// The name is the trailing run of letters, digits, '_' and '$'.
		while (nameStart > 0 && (char.IsLetterOrDigit(trimmed[nameStart - 1]) || trimmed[nameStart - 1] == '_' || trimmed[nameStart - 1] == '$'))
			nameStart--;
		// If the text ends in ']' or ')', or the run starts with a digit, there is no identifier
		// and so no declaration.
		if (nameStart == trimmed.Length || char.IsDigit(trimmed[nameStart]))
			return false;
		declaredName = trimmed.Substring(nameStart);
		while (typeStart < nameStart && char.IsWhiteSpace(trimmed[typeStart]))
			typeStart++;
		bool foundModifier = true;
		while (foundModifier)
		{
			foundModifier = false;
			foreach (string modifier in modifiers)
			{
				// A modifier must be followed by a space, so a type beginning with "final" is
				// kept. The loop repeats until no modifier is left, in any order: "private static
				// final int count" gives the type "int".
				if (string.CompareOrdinal(trimmed, typeStart, modifier + " ", 0, modifier.Length + 1) == 0)
				{
					typeStart += modifier.Length;
					while (typeStart < nameStart && char.IsWhiteSpace(trimmed[typeStart]))
						typeStart++;
					foundModifier = true;
				}
			}
		}
		declaredType = trimmed.Substring(typeStart, nameStart - typeStart).Trim();
		// An empty type means a plain assignment such as "count = 0". A name after "return" or
		// "throw" belongs to a statement, not a declaration.
		if (declaredType.Length == 0 || declaredType == "return" || declaredType == "throw")
			return false;
		foreach (char c in declaredType)
		{
			// Any other character, such as the '(' in "get(i).value", marks an expression, not a
			// type.
			if (!char.IsLetterOrDigit(c) && "_$.<>[]?, ".IndexOf(c) == -1)
				return false;
		}
		return true;
	}

	// true when the text holds the ';' that ends the statement; depth carries the open brackets over lines
	private static bool StatementEnds(string text, ref int depth)
	{
		for (int index = 0; index < text.Length; index++)
		{
			char c = text[index];
			if (c == '"' || c == '\'')
				index = SkipLiteral(text, index);
			else if (c == '/' && index + 1 < text.Length && text[index + 1] == '/')
				return false;
			else if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
				depth--;
			else if (c == ';' && depth <= 0)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the index of the closing quote and steps over escaped characters. An unterminated
	/// literal returns the last index, which ends the caller's loop.
	/// </summary>
	private static int SkipLiteral(string text, int index)
	{
		char quote = text[index];
		for (int i = index + 1; i < text.Length; i++)
		{
			if (text[i] == '\\')
				i++;
			else if (text[i] == quote)
				return i;
		}
		return text.Length - 1;
	}
}

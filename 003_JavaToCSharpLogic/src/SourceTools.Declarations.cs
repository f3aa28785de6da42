/*
 * Classifies one line of Java source by what it declares and pulls names, return types, parameter
 * text and interface lists out of it. GetHeaderKind strips leading modifiers and annotations and
 * checks keyword prefixes for package, import and type headers. It then rejects statements, and
 * separates method headers from field declarations by whether '(' comes before any '=' outside
 * literals. The name helpers share NameAfterKeyword and StripModifiers. SetInterfaceBaseTypes
 * reuses GetHeaderKind to name the type whose permits list it records.
 */
using System;
using System.Collections.Generic;

// What a line of Java source declares, and the names in it.
public static partial class SourceTools
{
	/// <summary>
	/// Words StripModifiers drops from the front of a line; "sealed" and "non-sealed" are included
	/// so sealed type headers still begin with "class " or "interface ".
	/// </summary>
	private static readonly HashSet<string> s_modifiers = new(StringComparer.Ordinal)
	{
		"public", "protected", "private", "static", "final", "abstract", "synchronized", "native", "strictfp", "default",
		"transient", "volatile", "sealed", "non-sealed"
	};

	/// <summary>
	/// First words that make GetHeaderKind return None; "return" and "new" keep lines like "return
	/// foo(x);" from reading as method headers.
	/// </summary>
	private static readonly HashSet<string> s_statementKeywords = new(StringComparer.Ordinal)
	{
		"if", "else", "while", "for", "do", "switch", "case", "catch", "try", "finally", "return", "throw", "new", "synchronized",
		"break", "continue", "yield", "assert", "this", "super"
	};

	public static HeaderKind GetHeaderKind(string line, bool followedByBlock, string currentTypeName)
	{
		// Stripping first lets "public static final class X" match the "class " prefix below.
		string code = StripModifiers(line.Trim());
		if (code.Length == 0 || code[0] == '{' || code[0] == '}')
			return HeaderKind.None;
		if (code.StartsWith("package ", StringComparison.Ordinal))
			return HeaderKind.PackageStatement;
		if (code.StartsWith("import ", StringComparison.Ordinal))
			return HeaderKind.ImportStatement;
		if (code.StartsWith("class ", StringComparison.Ordinal))
			return HeaderKind.ClassHeader;
		// A leading "@interface" survives StripModifiers, so annotation type headers reach this
		// check.
		if (code.StartsWith("interface ", StringComparison.Ordinal) || code.StartsWith("@interface ", StringComparison.Ordinal))
			return HeaderKind.InterfaceHeader;
		if (code.StartsWith("enum ", StringComparison.Ordinal))
			return HeaderKind.EnumHeader;
		if (code.StartsWith("record ", StringComparison.Ordinal))
			return HeaderKind.RecordHeader;

		string firstWord = StringHelper.FirstWord(code);
		// Without a following block, assignments and calls such as "x = f(1);" would otherwise
		// fall into the method branch below.
		if (s_statementKeywords.Contains(firstWord) || (!followedByBlock && IsExpressionStatement(code)))
			return HeaderKind.None;
		int openParen = code.IndexOf('(');
		int equalsIndex = StringHelper.IndexOfOutsideLiterals(code, '=');
		// '(' before any '=' means a method: "int f(int a) {" is one, while "int x = f(1);" has
		// '=' first and goes on to the field check.
		if (openParen > -1 && (equalsIndex == -1 || openParen < equalsIndex))
		{
			string name = MethodName(code);
			// A name alone is not enough; "foo(a)" without a block, ';' or '{' is not a header.
			if (name.Length == 0 || !(followedByBlock || code.EndsWith(';') || code.EndsWith('{')))
				return HeaderKind.None;
			// "Foo(int a) {" has no return type and becomes ConstructorMethodHeader; "void run()
			// {" gives "void" and StandardMethodHeader.
			return MethodReturnType(code).Length == 0 ? HeaderKind.ConstructorMethodHeader : HeaderKind.StandardMethodHeader;
		}
		string declaration = equalsIndex > -1 ? code.Substring(0, equalsIndex).Trim() : code.TrimEnd(';', ' ');
		// The space demands a type before the name: "int count;" is a field, "count;" is not.
		if ((code.EndsWith(';') || equalsIndex > -1) && GetDeclarationVariableName(declaration).Length > 0 && declaration.IndexOf(' ') > -1)
			return HeaderKind.FieldDeclaration;
		return HeaderKind.None;
	}

	public static bool IsClassOrInterfaceOrRecordHeader(HeaderKind kind) =>
		kind == HeaderKind.ClassHeader || kind == HeaderKind.InterfaceHeader || kind == HeaderKind.RecordHeader;

	// the identifier before the parameter list
	public static string MethodName(string line)
	{
		int openParen = line.IndexOf('(');
		// openParen < 1 also rejects a line that starts with '(', where no identifier can come
		// before it.
		return openParen < 1 ? "" : IdentifierHelper.GetIdentifierBefore(line, openParen - 1);
	}

	// what is between the modifiers (and type parameters) and the method name; "" for a constructor
	public static string MethodReturnType(string line)
	{
		string name = MethodName(line);
		if (name.Length == 0)
			return "";
		string beforeName = line.Substring(0, line.IndexOf('(')).TrimEnd();
		// Cuts the name and modifiers: "public static <T> List<T> of(" becomes "<T> List<T>", then
		// the type parameters are cut below, leaving "List<T>".
		beforeName = StripModifiers(beforeName.Substring(0, beforeName.Length - name.Length).Trim());
		if (beforeName.StartsWith('<'))
		{
			int typeParametersEnd = PatternMatchingHelperMethods.FindClosingGenericBracket(beforeName, 0);
			// Unclosed type parameters make the return type "".
			beforeName = typeParametersEnd > -1 ? beforeName.Substring(typeParametersEnd + 1).Trim() : "";
		}
		return beforeName;
	}

	// the text inside the parameter list's parentheses
	public static string ParameterString(string line)
	{
		int openParen = line.IndexOf('(');
		if (openParen == -1)
			return "";
		int closeParen = PatternMatchingHelperMethods.FindClosingBracket(line, openParen);
		// An unclosed parameter list gives "".
		return closeParen == -1 ? "" : line.Substring(openParen + 1, closeParen - openParen - 1).Trim();
	}

	// "abstract" or an interface method without a body
	public static bool IsAbstractMethod(string line) =>
		StringHelper.IndexOfOutsideLiterals(line, "abstract") > -1 || (MethodName(line).Length > 0 && line.TrimEnd().EndsWith(';'));

	// the '{' line opens a "static" block (not where one cannot be: in a method body or an interface)
	public static bool IsStaticInitializerBlock(List<string> lines, int lineIndex, bool notAllowedHere)
	{
		if (notAllowedHere)
			return false;
		string line = lines[lineIndex].Trim();
		// The one-line form "static {".
		if (line.StartsWith("static", StringComparison.Ordinal) && line.Substring("static".Length).Trim() == "{")
			return true;
		// Otherwise a lone "{" opens the block when the nearest earlier line that is neither blank
		// nor a comment is exactly "static".
		for (int i = lineIndex - 1; i > -1; i--)
		{
			string previous = lines[i].Trim();
			if (previous.Length > 0 && !previous.StartsWith(CommentConstants.Comment, StringComparison.Ordinal))
				return previous == "static";
		}
		return false;
	}

	// a class, interface, enum or record header, and the name it declares
	public static bool IsTypeDeclarationHeader(string line, HeaderKind kind, out string typeName)
	{
		typeName = kind switch
		{
			HeaderKind.ClassHeader => GetClassName(line),
			HeaderKind.InterfaceHeader => GetInterfaceName(line, out _),
			HeaderKind.EnumHeader => GetEnumName(line),
			HeaderKind.RecordHeader => GetTypeName(line),
			_ => ""
		};
		return typeName.Length > 0;
	}

	// the implemented interfaces ("implements", or "extends" of an interface) and the "permits" list by type name
	public static void SetInterfaceBaseTypes(string line, out List<string> interfaces, out Dictionary<string, List<string>> permittedClasses)
	{
		interfaces = new List<string>();
		permittedClasses = new Dictionary<string, List<string>>();
		// Drops the trailing "{" so the last listed name carries no brace.
		string code = line.TrimEnd().TrimEnd('{').TrimEnd();
		int permitsIndex = StringHelper.IndexOfOutsideLiterals(code, "permits");
		if (permitsIndex > -1)
		{
			// The permits list is keyed by the declaring type's own name, found by classifying the
			// header again.
			string typeName = GetHeaderKind(code, true, "") switch
			{
				HeaderKind.InterfaceHeader => GetInterfaceName(code, out _),
				HeaderKind.RecordHeader => GetTypeName(code),
				_ => GetClassName(code)
			};
			List<string> permitted = new();
			foreach (string name in StringHelper.SplitOutsideBrackets(code.Substring(permitsIndex + "permits".Length), ','))
				permitted.Add(name.Trim());
			permittedClasses[typeName] = permitted;
			// Removing the permits clause keeps its names out of the implements/extends list read
			// next.
			code = code.Substring(0, permitsIndex).TrimEnd();
		}
		// An interface's "extends" list names its base interfaces and is read in place of
		// "implements"; a class's "extends" base class is not collected.
		bool isInterface = StringHelper.IndexOfOutsideLiterals(code, "interface") > -1;
		int listIndex = StringHelper.IndexOfOutsideLiterals(code, isInterface ? "extends" : "implements");
		if (listIndex == -1)
			return;
		string list = code.Substring(listIndex + (isInterface ? "extends" : "implements").Length);
		foreach (string name in StringHelper.SplitOutsideBrackets(list, ','))
		{
			if (name.Trim().Length > 0)
				interfaces.Add(name.Trim());
		}
	}

	public static string GetClassName(string line) => NameAfterKeyword(line, "class");
	public static string GetEnumName(string line) => NameAfterKeyword(line, "enum");
	public static string GetTypeName(string line) => NameAfterKeyword(line, "record");

	// the interface name; isAnnotation for "@interface"
	public static string GetInterfaceName(string line, out bool isAnnotation)
	{
		isAnnotation = line.Contains("@interface");
		return NameAfterKeyword(line, isAnnotation ? "@interface" : "interface");
	}

	// "package a.b.c;" -> "a.b.c"
	public static string GetPackageName(string line)
	{
		string code = line.Trim();
		return code.StartsWith("package ", StringComparison.Ordinal) ? code.Substring("package ".Length).TrimEnd(';', ' ') : "";
	}

	// "final int[] count" / "String name[]" -> the declared name
	public static string GetDeclarationVariableName(string declaration)
	{
		string code = declaration.Trim();
		// Strips C-style dimensions: "String name[][]" becomes "String name", giving "name"; a ']'
		// with no '[' before it stops the loop.
		while (code.EndsWith(']'))
		{
			int openBracket = code.LastIndexOf('[');
			if (openBracket == -1)
				break;
			code = code.Substring(0, openBracket).TrimEnd();
		}
		return IdentifierHelper.GetIdentifierBefore(code);
	}

	// "new Runnable() {"
	public static bool IsAnonymousClassDeclaration(string line)
	{
		// The line must hold "new" outside literals and end in "(...) {", as in "new Runnable()
		// {".
		int newIndex = StringHelper.IndexOfOutsideLiterals(line, "new");
		if (newIndex == -1)
			return false;
		string code = line.TrimEnd();
		return code.EndsWith('{') && code.Substring(0, code.Length - 1).TrimEnd().EndsWith(')');
	}

	// assignment, increment or method call statement: "x = 1;", "i++;", "list.add(x);"
	public static bool IsExpressionStatement(string line)
	{
		string code = line.Trim().TrimEnd(';').TrimEnd();
		if (code.Length == 0)
			return false;
		if (code.StartsWith("++", StringComparison.Ordinal) || code.StartsWith("--", StringComparison.Ordinal) || code.EndsWith("++", StringComparison.Ordinal) || code.EndsWith("--", StringComparison.Ordinal))
			return true;
		int equalsIndex = StringHelper.IndexOfOutsideLiterals(code, '=');
		// The first '=' outside literals counts as an assignment unless it belongs to "!=" or
		// "==".
		if (equalsIndex > 0 && code[equalsIndex - 1] != '!' && (equalsIndex + 1 >= code.Length || code[equalsIndex + 1] != '='))
		{
			// no type before the assigned name
			string target = code.Substring(0, equalsIndex).TrimEnd('+', '-', '*', '/', '%', '&', '|', '^', '<', '>', ' ');
			// Compound operators are trimmed first: "total += 1" leaves "total", one word, so it
			// is a statement, while "int total = 1" leaves "int total", a declaration.
			return target.IndexOf(' ') == -1;
		}
		int openParen = code.IndexOf('(');
		// A call statement has one token before '(' that is not a keyword and ends in ')':
		// "list.add(x)" qualifies, "if (x)" does not.
		return openParen > 0 && code.EndsWith(')') && code.Substring(0, openParen).Trim().IndexOf(' ') == -1 && !s_statementKeywords.Contains(code.Substring(0, openParen).Trim());
	}

	private static string NameAfterKeyword(string line, string keyword)
	{
		int keywordIndex = StringHelper.IndexOfOutsideLiterals(line, keyword);
		// If "@interface" is not found outside literals, a plain ordinal search is tried instead.
		if (keywordIndex == -1 && keyword == "@interface")
			keywordIndex = line.IndexOf(keyword, StringComparison.Ordinal);
		return keywordIndex == -1 ? "" : IdentifierHelper.GetIdentifierAt(line, keywordIndex + keyword.Length);
	}

	// without the leading modifiers and annotations
	private static string StripModifiers(string code)
	{
		while (code.Length > 0)
		{
			// Annotations are skipped with their argument list, so "@SuppressWarnings(\"x\")
			// public int f()" becomes "int f()"; "@interface" is kept because it begins an
			// annotation type header.
			if (code[0] == '@' && !code.StartsWith("@interface", StringComparison.Ordinal))
			{
				string annotation = IdentifierHelper.GetQualifiedIdentifierAt(code, 1);
				int end = 1 + annotation.Length;
				if (end < code.Length && code[end] == '(')
				{
					int closeParen = PatternMatchingHelperMethods.FindClosingBracket(code, end);
					// An unclosed argument list drops the rest of the line.
					end = closeParen == -1 ? code.Length : closeParen + 1;
				}
				code = code.Substring(end).TrimStart();
				continue;
			}
			int space = code.IndexOf(' ');
			// Stops at the first word that is not a modifier, and a line without a space is
			// returned whole.
			if (space == -1 || !s_modifiers.Contains(code.Substring(0, space)))
				break;
			code = code.Substring(space + 1).TrimStart();
		}
		return code;
	}
}

using System;
using System.Collections.Generic;

// SourceTools' numbered members (_g991 … _g1041, declaration order) and the readable ones the source information pass calls.
public static partial class SourceTools
{
	// Java's unboxing calls and the primitive type each gives
	private static readonly Dictionary<string, CorrespondenceSearch.MetadataType> s_unboxingMethods = new()
	{
		{"byteValue()", CorrespondenceSearch.MetadataType.Byte}, {"shortValue()", CorrespondenceSearch.MetadataType.Short}, {"intValue()", CorrespondenceSearch.MetadataType.Int},
		{"longValue()", CorrespondenceSearch.MetadataType.Long}, {"floatValue()", CorrespondenceSearch.MetadataType.Float}, {"doubleValue()", CorrespondenceSearch.MetadataType.Double}
	};

	internal static IReadOnlyDictionary<string, CorrespondenceSearch.MetadataType> Copyright_LorriVik_g991 => s_unboxingMethods;

	// the length argument of C#'s Substring(start, length) for Java's substring(start, end); a start that has side effects
	// or calls something must first go into a helper variable
	public static string _g994(string startIndex, string endIndex, out bool needsHelperVariable)
	{
		// The start expression appears twice in the result (as the start argument and inside "end
		// - start"), so one with calls, increments or assignments would run twice.
		needsHelperVariable = startIndex.IndexOf('(') > -1 || startIndex.Contains("++") || startIndex.Contains("--") || StringHelper.IndexOfOutsideLiterals(startIndex, '=') > -1;
		if (needsHelperVariable)
			return "";
		// A start of "0" makes the end itself the length.
		if (startIndex == "0")
			return endIndex;
		// Two numeric literals are folded: start "2" and end "5" give "3".
		if (int.TryParse(startIndex, out int start) && int.TryParse(endIndex, out int end))
			return (end - start).ToString();
		bool isSimple = IdentifierHelper.IsValidIdentifier(startIndex.Replace(".", "")) || int.TryParse(startIndex, out _);
		// Dotted names such as "this.pos" count as simple. Anything else is parenthesized: start
		// "a + 1" gives "end - (a + 1)".
		return endIndex + " - " + (isSimple ? startIndex : "(" + startIndex + ")");
	}

	// the name declared by a field declaration line ("int count = 0;" -> "count")
	public static string _g997(string line)
	{
		string code = line.Trim().TrimEnd(';').TrimEnd();
		int equalsIndex = StringHelper.IndexOfOutsideLiterals(code, '=');
		// Example: "String names[] = null;" gives "names".
		return GetDeclarationVariableName(equalsIndex > -1 ? code.Substring(0, equalsIndex) : code);
	}

	// the type written in a field declaration or method header, without the modifiers
	public static string Copyright_LorriVik_g1001(string declaration)
	{
		string code = declaration.Trim().TrimEnd(';').TrimEnd();
		int equalsIndex = StringHelper.IndexOfOutsideLiterals(code, '=');
		int openParen = code.IndexOf('(');
		// A '(' before any '=' marks a method header, whose return type is returned.
		if (openParen > -1 && (equalsIndex == -1 || openParen < equalsIndex))
			return MethodReturnType(code);
		if (equalsIndex > -1)
			code = code.Substring(0, equalsIndex).TrimEnd();
		string name = GetDeclarationVariableName(code);
		int nameIndex = name.Length == 0 ? -1 : code.LastIndexOf(name, StringComparison.Ordinal);
		// Example: "private final int count = 0" gives "int". With no text before the name, the
		// result is "".
		return nameIndex < 1 ? "" : StripModifiers(code.Substring(0, nameIndex).Trim());
	}



	// "if (...)", "else", "for (...)", "while (...)", "do": a control statement whose single-statement body is on the next line
	public static bool _g1014(string line)
	{
		string code = line.Trim();
		// A line ending with ';', '{' or '}' carries its own body. A "for (...; ...; ...)" header
		// still passes because it ends with ')'.
		if (code.Length == 0 || code.EndsWith(';') || code.EndsWith('{') || code.EndsWith('}'))
			return false;
		string firstWord = StringHelper.FirstWord(code);
		if (firstWord == "else" || firstWord == "do")
			return code == firstWord || code.StartsWith("else if", StringComparison.Ordinal) && code.EndsWith(')');
		return (firstWord == "if" || firstWord == "for" || firstWord == "while" || firstWord == "foreach") && code.EndsWith(')');
	}



	// the line is complete: the next line does not continue it
	public static bool _g1023(string line)
	{
		string code = line.Trim();
		// ':' ends label and case lines. A braceless control header is also complete, because its
		// body is a statement of its own.
		return code.Length == 0 || code.EndsWith(';') || code.EndsWith('{') || code.EndsWith('}') || code.EndsWith(':') || _g1014(code);
	}


	// suffixes of the labels that replace Java's labelled 'continue' and 'break'
	public const string Copyright_LorriVik_g1031 = "Continue";
	public const string _g1032 = "Break";


	// a switch expression ("x = switch (y) ...", "return switch (y) ..."), not a switch statement
	public static bool Copyright_LorriVik_g1036(string line, List<string> lines, int lineIndex, out int switchIndex)
	{
		switchIndex = StringHelper.IndexOfOutsideLiterals(line, "switch");
		if (switchIndex == -1)
			return false;
		string before = line.Substring(0, switchIndex).Trim();
		// Nothing before "switch", or text ending in a label or case ':', makes a statement. A
		// trailing "::" does not count as a label.
		if (before.Length == 0 || before.EndsWith(':') && !before.EndsWith("::"))
		{
			switchIndex = -1;
			return false;
		}
		return true;
	}


	public static void Copyright_LorriVik_g1041(string line, out List<string> argumentNames, out Dictionary<string, List<string>> namedArguments) => GetConstructorArgumentNames(line, out argumentNames, out namedArguments);

	// the nested types of the declared base classes are in scope in the derived type
	internal static void ResolveBaseClass(EnumTypeInfo type)
	{
		// A null type is ignored.
		if (type == null)
			return;
		foreach (EnumTypeInfo baseType in Source.Convert.DeclarationRegistry._g2332._g1685(type))
		{
			foreach (string nestedType in baseType._g1470)
			{
				if (!type._g1460(nestedType))
					type._g1463("class " + nestedType, true, Field.OriginKind.UserCode, false);
			}
		}
	}

	// the parameters that have a default value ("name = value"), and their values by name; both null when there are none
	public static void GetConstructorArgumentNames(string line, out List<string> argumentNames, out Dictionary<string, List<string>> namedArguments)
	{
		argumentNames = null;
		namedArguments = null;
		string parameters = ParameterString(line);
		// With no parameters, both outputs stay null.
		if (parameters.Length == 0)
			return;
		foreach (string parameter in StringHelper.SplitOutsideBrackets(parameters, ','))
		{
			int equalsIndex = StringHelper.IndexOfOutsideLiterals(parameter, '=');
			// Parameters without '=' (or starting with it) are skipped, so both outputs stay null
			// when none has a default.
			if (equalsIndex < 1)
				continue;
			string name = GetDeclarationVariableName(parameter.Substring(0, equalsIndex));
			if (name.Length == 0)
				continue;
			argumentNames ??= new List<string>();
			namedArguments ??= new Dictionary<string, List<string>>();
			argumentNames.Add(name);
			// Each list holds one value. A repeated name replaces the earlier value in the
			// dictionary but appears twice in argumentNames.
			namedArguments[name] = new List<string> {parameter.Substring(equalsIndex + 1).Trim()};
		}
	}

	// a method header inside an interface; isBaseClassTypeDeclaration when it has a body (default, static or private method)
	public static bool GetTypeDeclarationClassOrInterfaceHeader(string line, string typeName, out bool isBaseClassTypeDeclaration)
	{
		// A block is assumed to follow unless the line ends with ';'.
		HeaderKind kind = GetHeaderKind(line, !line.TrimEnd().EndsWith(';'), typeName);
		bool isMethod = kind == HeaderKind.StandardMethodHeader || kind == HeaderKind.ConstructorMethodHeader;
		isBaseClassTypeDeclaration = isMethod && !IsAbstractMethod(line);
		return isMethod;
	}

	// "#if", "#region" … lines; directiveEndIndex is the last line of the directive ('\' continues it)
	public static bool IsBlockLevelPreprocessorDirective(string line, List<string> lines, int lineIndex, out int directiveEndIndex)
	{
		directiveEndIndex = -1;
		string code = line.TrimStart();
		if (!code.StartsWith('#'))
			return false;
		string directive = StringHelper.FirstWord(code.Substring(1).TrimStart());
		// Only these directives count. Any other '#' line gives false.
		if (directive is not ("if" or "elif" or "else" or "endif" or "region" or "endregion" or "define" or "undef" or "pragma" or "ifdef" or "ifndef"))
			return false;
		directiveEndIndex = lineIndex;
		// Lines ending in '\' extend the directive, but never beyond the last line.
		while (directiveEndIndex + 1 < lines.Count && lines[directiveEndIndex].TrimEnd().EndsWith('\\'))
			directiveEndIndex++;
		return true;
	}

	// "import a.b.C;" makes C stand for a.b.C (outer aliases); "import a.b.C.D;" of a nested type makes D stand for C.D (inner aliases)
	public static void AddImportAliases(string line, Dictionary<string, string> outerAliases, Dictionary<string, string> innerAliases, out bool aliasAdded)
	{
		aliasAdded = false;
		string code = line.Trim();
		if (code.StartsWith("import ", StringComparison.Ordinal))
			code = code.Substring("import ".Length);
		string qualifiedName = code.TrimEnd(';', ' ').Trim();
		string[] parts = qualifiedName.Split('.');
		// Single-part names and wildcard imports add nothing.
		if (parts.Length < 2 || parts[^1] == "*")
			return;
		string simpleName = parts[^1];
		// An upper-case second-to-last segment is read as a type: "import a.b.Outer.Inner;" maps
		// Inner to "Outer.Inner", while "import a.b.C;" maps C to "a.b.C".
		if (char.IsUpper(parts[^2][0]))
		{
			string nestedName = parts[^2] + "." + simpleName;
			// TryAdd keeps the first import of a simple name. A later one sets aliasAdded to
			// false.
			aliasAdded = innerAliases.TryAdd(simpleName, nestedName);
		}
		else
			aliasAdded = outerAliases.TryAdd(simpleName, qualifiedName);
	}
}

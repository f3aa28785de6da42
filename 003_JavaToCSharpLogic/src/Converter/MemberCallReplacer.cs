// The names the files use for this class.
global using ConversionMethods = MemberCallReplacer;
global using MethodConversion = MemberCallReplacer;
global using MethodCallConverter = MemberCallReplacer;

using System.Collections.Generic;

/// <summary>Replaces a Java member call on an expression at a known position with its C# equivalent.
/// The position given to the methods with a position argument is the index of the '.' after the expression
/// (or, for ReplaceMethodWithIndexOperator, the index where the name of the expression starts).</summary>
internal static class MemberCallReplacer
{
	// ".javaMember" at position --> ".replacement" (javaMember may include the parentheses, e.g. "size()" --> "Count")
	public static bool ReplaceMethodWithExpression(ref string line, int position, string javaMember, string replacement)
	{
		// Only the name is checked at the dot. Nothing is verified about the expression before it.
		if (position < 0 || !StringHelper.IsNext(line, position, "." + javaMember, false, true))
			return false;
		// Replaces just the member text after the dot. For "list.size()" at position 4, the 6
		// chars "size()" become "Count", giving "list.Count".
		line = StringExtensions.ReplaceRange(line, position + 1, javaMember.Length, replacement);
		return true;
	}

	// ".javaMethod(...)" at position, with argumentCount arguments --> ".csMethod(...)"
	public static bool ReplaceMethod(ref string line, int position, string javaMethod, string csMethod, int argumentCount)
	{
		if (position < 0 || !StringHelper.IsNext(line, position, "." + javaMethod + "(", false, true))
			return false;
		// position + 1 + javaMethod.Length is the index of '('. For "s.equals(t)" at position 1,
		// that is 8.
		List<string> arguments = GetArguments(line, position + 1 + javaMethod.Length, out _);
		// A call with the wrong number of arguments, or with no closing bracket, is left
		// unchanged. This lets overloads with the same name but other arities be told apart.
		if (arguments == null || arguments.Count != argumentCount)
			return false;
		// Only the name is swapped, and the argument list stays as written: "s.equals(t)" becomes
		// "s.Equals(t)".
		line = StringExtensions.ReplaceRange(line, position + 1, javaMethod.Length, csMethod);
		return true;
	}

	/// <summary>
	/// The names below and their twins further down are aliases that forward unchanged. The same
	/// position rules and return values hold for them.
	/// </summary>
	public static bool ReplaceMember(ref string line, int position, string javaMember, string replacement) =>
		ReplaceMethodWithExpression(ref line, position, javaMember, replacement);

	public static bool FindAndPotentiallyReplaceOnce(ref string line, int position, string javaMethod, string csMethod, int argumentCount) =>
		ReplaceMethod(ref line, position, javaMethod, csMethod, argumentCount);

	public static bool ReplaceFunctionName(ref string line, int position, string javaName, string csName) =>
		ReplaceMethodWithExpression(ref line, position, javaName, csName);

	public static bool ReplaceFunctionName(ref string line, int position, string javaName, string csName, int argumentCount) =>
		ReplaceMethod(ref line, position, javaName, csName, argumentCount);

	// "name.javaMethod(index)" at position --> "name[index]"
	public static bool ReplaceMethodWithIndexOperator(ref string line, string name, int position, string javaMethod)
	{
		// The dot is found from position plus the name length. The caller must pass the index
		// where name really starts, since the text of name itself is not compared.
		int dot = position + name.Length;
		if (position < 0 || !StringHelper.IsNext(line, dot, "." + javaMethod + "(", false, true))
			return false;
		List<string> arguments = GetArguments(line, dot + 1 + javaMethod.Length, out int close);
		if (arguments == null || arguments.Count != 1)
			return false;
		// Replaces from the dot through ')'. For "list.get(i)" with dot 4 and close 10, the 7
		// chars ".get(i)" become "[i]".
		line = StringExtensions.ReplaceRange(line, dot, close + 1 - dot, "[" + arguments[0].Trim() + "]");
		return true;
	}

	// "name.javaMethod(index, value)" --> "name[index] = value"
	public static bool ReplaceMethodWithIndexAssignment(ref string line, string name, string javaMethod)
	{
		// Only the first occurrence outside literals is converted. A second call on the same line
		// needs another call to this method.
		int start = StringHelper.IndexOfOutsideLiterals(line, name + "." + javaMethod + "(", 0);
		if (start == -1)
			return false;
		int dot = start + name.Length;
		List<string> arguments = GetArguments(line, dot + 1 + javaMethod.Length, out int close);
		if (arguments == null || arguments.Count != 2)
			return false;
		// For "list.set(i, v);" the dot is 4 and close is 13. The result is "list[i] = v;" with
		// both arguments trimmed.
		line = StringExtensions.ReplaceRange(line, dot, close + 1 - dot, "[" + arguments[0].Trim() + "] = " + arguments[1].Trim());
		return true;
	}

	// "name.javaMethod(value)" --> "name.csProperty = value"
	public static bool ReplaceMethodWithPropertyAssignment(ref string line, string name, string javaMethod, string csProperty)
	{
		int start = StringHelper.IndexOfOutsideLiterals(line, name + "." + javaMethod + "(", 0);
		if (start == -1)
			return false;
		int dot = start + name.Length;
		List<string> arguments = GetArguments(line, dot + 1 + javaMethod.Length, out int close);
		if (arguments == null || arguments.Count != 1)
			return false;
		// For example, "b.setText(s)" becomes "b.Text = s".
		line = StringExtensions.ReplaceRange(line, dot, close + 1 - dot, "." + csProperty + " = " + arguments[0].Trim());
		return true;
	}

	// "expression.javaMethod()" --> "csStaticMethod(expression)", e.g. "x.isNaN()" --> "float.IsNaN(x)"
	public static bool ReplaceStaticMethod(ref string line, string javaMethod, string csStaticMethod)
	{
		string call = "." + javaMethod + "()";
		int dot = StringHelper.IndexOfTextOutsideLiterals(line, call);
		// A dot at 0 has nothing before it to move into the argument. Only the first match is
		// tried, so a later match on the line is not reached when this one fails.
		if (dot < 1)
			return false;
		// When no qualified identifier ends just before the dot, the line is left unchanged.
		string expression = IdentifierHelper.GetQualifiedIdentifierBefore(line, dot - 1);
		if (expression.Length == 0)
			return false;
		// Searching backwards from the dot finds the occurrence of the expression that ends at the
		// dot, rather than an earlier one on the line.
		int start = line.LastIndexOf(expression, dot - 1, System.StringComparison.Ordinal);
		// For "x.isNaN()" with dot 1, the range from 0 through ')' (9 chars) becomes
		// "float.IsNaN(x)".
		line = StringExtensions.ReplaceRange(line, start, dot + call.Length - start, csStaticMethod + "(" + expression + ")");
		return true;
	}

	// every call "javaCall(...)" with argumentCount arguments --> "csCall(...)", e.g. "System.exit(0)" --> "System.Environment.Exit(0)"
	public static void ModifyAndReplaceMethodParameters(ref string line, string javaCall, string csCall, int argumentCount)
	{
		for (int start = StringHelper.IndexOfTextOutsideLiterals(line, javaCall + "("); start > -1;
			start = StringHelper.IndexOfTextOutsideLiterals(line, javaCall + "(", start + 1))
		{
			// A match preceded by an identifier char or a '.' is part of a longer name, such as
			// "MySystem.exit(" or "a.System.exit(", and is skipped.
			if (start > 0 && (IdentifierHelper.IsIdentifierChar(line[start - 1]) || line[start - 1] == '.'))
				continue;
			// start + javaCall.Length is the index of '('.
			List<string> arguments = GetArguments(line, start + javaCall.Length, out _);
			if (arguments == null || arguments.Count != argumentCount)
				continue;
			// Only the call name is replaced. For "System.exit(0);" the 11 chars "System.exit"
			// become "System.Environment.Exit", and the search goes on from start + 1 in the new
			// line.
			line = StringExtensions.ReplaceRange(line, start, javaCall.Length, csCall);
		}
	}

	public static bool TryConvertRandomGenerationMethodExpression(ref string line, int position, string javaMethod, string csMethod, int argumentCount) =>
		ReplaceMethod(ref line, position, javaMethod, csMethod, argumentCount);

	public static bool ReplaceMethodCallAtPosition(ref string line, int position, string javaMember, string replacement) =>
		ReplaceMethodWithExpression(ref line, position, javaMember, replacement);

	/// <summary>
	/// open must be the index of '('. The method returns null when no closing bracket is found, and
	/// every caller treats that as no match.
	/// </summary>
	private static List<string> GetArguments(string line, int open, out int close)
	{
		close = PatternMatchingHelperMethods.FindClosingBracket(line, open);
		if (close == -1)
			return null;
		// Takes the text strictly between the brackets, which is close - open - 1 chars.
		string arguments = line.Substring(open + 1, close - open - 1);
		// A blank argument list gives an empty list, so "()" counts as 0 arguments, not 1. Commas
		// inside nested brackets do not split an argument.
		return arguments.Trim().Length == 0 ? new List<string>() : StringHelper.SplitOutsideBrackets(arguments, ',');
	}
}

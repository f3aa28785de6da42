using System.Collections.Generic;
using JavaToCSharpLogic;

// expression look-ups of the final pass and of the value adjustment to a variable type
internal static partial class _g1688
{
	// removes a pair of parentheses that directly encloses another pair: "f((a + b))" -> "f(a + b)"
	public static void _g1724(ref string statement)
	{
		// A pair needs two characters, hence i + 1 < Length. Literals are skipped, so parentheses
		// inside strings stay.
		for (int i = 0; i + 1 < statement.Length; i++)
		{
			char c = statement[i];
			if (c == '"' || c == '\'')
			{
				i = SkipLiteral(statement, i);
				continue;
			}
			if (c != '(' || statement[i + 1] != '(')
				continue;
			int close = MatchForward(statement, i);
			// A pair is removed only when the inner pair closes right before the outer one, so
			// "((a) + (b))" keeps both pairs.
			if (close > i + 1 && MatchForward(statement, i + 1) == close - 1)
			{
				statement = statement.Remove(close, 1).Remove(i, 1);
				// The same position is checked again, so "(((a)))" loses every redundant pair.
				i--;
			}
		}
	}

	// the branches of a conditional expression "c ? a : b": a (variableValue) and b (castValue) with their start indexes
	public static bool _g1727(string value, out int variableStart, out string variableValue, out int castStart, out string castValue)
	{
		variableStart = castStart = -1;
		variableValue = castValue = "";
		int question = -1;
		// The first '?' outside brackets and literals is taken, so a conditional nested in
		// parentheses is passed over.
		for (int i = 0; i < value.Length && question == -1; i++)
		{
			char c = value[i];
			if (c == '(' || c == '[' || c == '{')
				i = MatchForward(value, i);
			else if (c == '"' || c == '\'')
				i = SkipLiteral(value, i);
			else if (c == '?')
				question = i;
			// With an unclosed bracket, no conditional is found.
			if (i == -1)
				return false;
		}
		if (question == -1)
			return false;
		int colon = ExpressionHelperClass.FindTernaryColon(value, question);
		if (colon == -1)
			return false;
		variableStart = SkipWhitespace(value, question + 1);
		// "c ? a : b" gives variableStart 4, variableValue "a", castStart 8, castValue "b".
		variableValue = value.Substring(variableStart, colon - variableStart).TrimEnd();
		castStart = SkipWhitespace(value, colon + 1);
		castValue = value.Substring(castStart).TrimEnd();
		return true;
	}

	// drops a statement that the conversions of the final pass have emptied, when no comment is left to show on its line
	public static bool ElvaLin_g1736(string statement, List<string> lines, ref int currentIndex, string comment)
	{
		// A statement is dropped only when both it and the comment trim to nothing.
		return statement.Trim().Length == 0 && comment.Trim().Length == 0;
	}

	// true if there is no expression (nothing to adjust)
	public static bool _g1740(string expression) => string.IsNullOrWhiteSpace(expression);

	// the equality operator ("==" or "!=") just before startIndex, "" if none
	public static string _g1750(string line, int startIndex)
	{
		int i = startIndex - 1;
		while (i > -1 && char.IsWhiteSpace(line[i]))
			i--;
		// This needs two characters before startIndex, so a single "=" or "<=" gives "".
		if (i > 0 && line[i] == '=' && (line[i - 1] == '=' || line[i - 1] == '!'))
			return line.Substring(i - 1, 2);
		return "";
	}

	// the assignment ("=") or equality ("==", "!=") operator just after endIndex, "" if none; isEquality (null may stand
	// there) is true for "==" and "!="
	public static string Copyright_LorriVik_g1751(string line, int endIndex, out bool isEquality)
	{
		isEquality = false;
		int i = SkipWhitespace(line, endIndex);
		// "==" and "!=" are checked first so they are not read as "=".
		if (i + 1 < line.Length && (line[i] == '=' || line[i] == '!') && line[i + 1] == '=')
		{
			isEquality = true;
			return line.Substring(i, 2);
		}
		// A '=' followed by '>' is a lambda arrow, not an assignment.
		if (i < line.Length && line[i] == '=' && (i + 1 == line.Length || line[i + 1] != '>'))
			return "=";
		return "";
	}
}

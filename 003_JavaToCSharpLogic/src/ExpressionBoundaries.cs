/*
 * Finds the text of one operand next to an operator by scanning forward or backward from an index.
 * It skips string and character literals and any bracketed group, and stops at the first boundary
 * character at depth zero, or at an unmatched bracket. The boundary characters are separators,
 * assignment, logical and comparison operators. OperatorLevel.Multiplicative also stops at '+',
 * '-' and '^', but not at the sign of an exponent such as "1e-5". So "a * b + c", read from 'b',
 * gives "b" at that level and "b + c" at None.
 */
namespace JavaToCSharpLogic;

/// <summary>The lowest operator precedence an operand may contain.</summary>
internal enum OperatorLevel
{
	None,
	Multiplicative
}

/// <summary>Finds the operand before or after an operator in a line of code.</summary>
internal static class ExpressionBoundaries
{
	// the operand that starts at (or after the operator at) the index
	public static string GetValueAfter(string text, int index, OperatorLevel level)
	{
		int start = index;
		// An operator at the index is skipped only when the character before it is not an operator
		// or '(', ','. For "a+b" at '+', the operand is "b". In "x=-5" at '-', the '-' is kept as
		// a sign and "-5" is returned.
		bool operatorAtIndex = start < text.Length && "+-*/%&|^".IndexOf(text[start]) > -1 && (index == 0 || "=+-*/%&|^<>!(,".IndexOf(text[index - 1]) == -1);
		if (operatorAtIndex)
			start++;
		while (start < text.Length && char.IsWhiteSpace(text[start]))
			start++;
		int depth = 0;
		int i = start;
		for (; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				i = SkipLiteralForward(text, i);
				continue;
			}
			if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
			{
				// An unmatched closing bracket ends the operand, so from 'a' in "(a + b)" the
				// result is "a + b".
				if (depth == 0)
					break;
				depth--;
			}
			else if (depth == 0 && IsBoundary(text, i, i > start, level))
				break;
		}
		return text.Substring(start, i - start).Trim();
	}

	// the operand that ends before the operator at the index
	public static string GetValueBefore(string text, int index, OperatorLevel level)
	{
		int end = index - 1;
		while (end >= 0 && char.IsWhiteSpace(text[end]))
			end--;
		int depth = 0;
		int i = end;
		for (; i >= 0; i--)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				i = SkipLiteralBackward(text, i);
				continue;
			}
			if (c == ')' || c == ']' || c == '}')
				depth++;
			else if (c == '(' || c == '[' || c == '{')
			{
				if (depth == 0)
					break;
				depth--;
			}
			else if (depth == 0 && IsBoundary(text, i, i < end, level))
				break;
		}
		// When nothing precedes the operator, end is -1 and i is -1, so the result is "".
		return text.Substring(i + 1, end - i).Trim();
	}

	private static bool IsBoundary(string text, int i, bool insideOperand, OperatorLevel level)
	{
		char c = text[i];
		if (c == ';' || c == ',' || c == '?' || c == ':')
			return true;
		// These stop at any such character, so "==", "&&" and "||" end the operand too.
		if (c == '=' || c == '&' || c == '|')
			return true;
		if (c == '!' && i + 1 < text.Length && text[i + 1] == '=')
			return true;
		// Angle brackets always end an operand, so an operand is never scanned through type
		// arguments.
		if (c == '<' || c == '>')
			return true;
		// '+', '-' and '^' end an operand only at the Multiplicative level, and only after its
		// first character.
		if (level == OperatorLevel.Multiplicative && insideOperand && (c == '+' || c == '-' || c == '^'))
			return !IsExponentSign(text, i);
		return false;
	}

	// the sign in a numeric literal such as 1e-5
	private static bool IsExponentSign(string text, int i) =>
		i >= 2 && (text[i - 1] == 'e' || text[i - 1] == 'E') && char.IsDigit(text[i - 2]);

	private static int SkipLiteralForward(string text, int start)
	{
		char quote = text[start];
		for (int i = start + 1; i < text.Length; i++)
		{
			// A backslash skips the escaped character, so "\"" does not end the literal.
			if (text[i] == '\\')
				i++;
			else if (text[i] == quote)
				return i;
		}
		// An unterminated literal runs to the end of the text.
		return text.Length - 1;
	}

	private static int SkipLiteralBackward(string text, int end)
	{
		char quote = text[end];
		for (int i = end - 1; i >= 0; i--)
		{
			// A quote preceded by a backslash is treated as escaped. An unterminated literal runs
			// back to index 0.
			if (text[i] == quote && (i == 0 || text[i - 1] != '\\'))
				return i;
		}
		return 0;
	}
}

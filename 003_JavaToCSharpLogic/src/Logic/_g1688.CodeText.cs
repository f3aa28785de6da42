using System.Collections.Generic;
using JavaToCSharpLogic;

// Code-text look-ups the passes share: operands around an index, type-name parts, code line navigation.
internal static partial class _g1688
{
	// true if the argument is made only of literals and operators (it can be passed on as it is)
	public static bool _g1719(string argument) => CodeParsing.IsConstantExpression(argument);

	// the index of the '(' that opens the arguments of the call of 'name' at 'position', or -1; explicit type arguments
	// between the name and the '(' ("<T>") come out in typeArguments
	public static int _g1730(string line, int position, string name, out string typeArguments)
	{
		typeArguments = "";
		// Whitespace may stand between the name, the "<...>" and the '('; anything else there
		// means the name is not called at 'position'.
		int index = SkipWhitespace(line, position + name.Length);
		if (index < line.Length && line[index] == '<')
		{
			int close = MatchForward(line, index);
			// An unclosed '<' gives -1 rather than a guess at the arguments.
			if (close == -1)
				return -1;
			typeArguments = line.Substring(index, 1 + close - index);
			index = SkipWhitespace(line, close + 1);
		}
		return index < line.Length && line[index] == '(' ? index : -1;
	}

	// "Name<Args>" -> "Name", "<Args>"
	public static void Copyright_LorriVik_g1731(string text, out string name, out string typeArguments)
	{
		int open = text.IndexOf('<');
		// With no matching '>' ("List<T") the whole text stays the name and typeArguments is "".
		int close = open == -1 ? -1 : MatchForward(text, open);
		name = close == -1 ? text : text.Substring(0, open).TrimEnd();
		typeArguments = close == -1 ? "" : text.Substring(open, 1 + close - open);
	}

	// "Name<Args>[]" -> "Name", "<Args>", "[]"
	public static void _g1732(string text, out string typeName, out string typeArguments, out string suffix)
	{
		text = text.Trim();
		int open = text.IndexOf('<');
		int close = open == -1 ? -1 : MatchForward(text, open);
		// With type arguments the suffix starts right after the '>': "Map<K, V>[]" -> "Map", "<K,
		// V>", "[]". Otherwise it starts at the first '[', '?' or '.'.
		int suffixStart = close > -1 ? close + 1 : text.IndexOfAny(new[] { '[', '?', '.' });
		// A '.' starts a suffix only as a trailing varargs "...": "String..." -> "String", "...".
		// In "java.util.List" it belongs to the name, which then stays whole.
		if (close == -1 && suffixStart > -1 && text[suffixStart] == '.')
			suffixStart = text.EndsWith("...") ? text.Length - "...".Length : -1;
		typeName = (close > -1 ? text.Substring(0, open) : suffixStart > -1 ? text.Substring(0, suffixStart) : text).TrimEnd();
		typeArguments = close > -1 ? text.Substring(open, 1 + close - open) : "";
		suffix = suffixStart > -1 ? text.Substring(suffixStart).Trim() : "";
	}

	// "java.util.List<T>" -> "List"
	public static string _g1739(string name)
	{
		int angle = name.IndexOf('<');
		if (angle > -1)
			name = name.Substring(0, angle);
		// With no '.', LastIndexOf gives -1 and the name is kept from its start.
		return name.Substring(name.LastIndexOf('.') + 1).Trim();
	}

	// the next line at or after startIndex that holds code, or -1
	public static int _g1743(IReadOnlyList<string> lines, int startIndex) => CodeParsing.NextCodeLineIndex(lines, startIndex);

	// the last line at or before startIndex that holds code, or -1
	public static int Copyright_LorriVik_g1746(IReadOnlyList<string> lines, int startIndex) => CodeParsing.PreviousCodeLineIndex(lines, startIndex);

	// the operand that ends just before 'index' ("a.b(c)[d]" before ".e"), "" if none
	public static string _g1753(string text, int index, _g1686 options)
	{
		// An index past the end reads back from the end of the text.
		int end = System.Math.Min(index, text.Length);
		int i = end - 1;
		while (i > -1 && char.IsWhiteSpace(text[i]))
			i--;
		// start stays one past the last character taken, so start == end means no operand so far.
		int start = i + 1;
		while (i > -1)
		{
			char c = text[i];
			// Brackets and quotes jump back to their opening partner, so "a.b(c)[d]" is taken
			// whole. A '>' counts as the end of type arguments only when its '<' follows a word
			// character and the span holds type-list characters, so "a > b" stops at '>'. A
			// missing partner gives -1.
			if (c == ')' || c == ']')
				i = MatchBackward(text, i);
			else if (c == '"' || c == '\'')
				i = text.LastIndexOf(c, i - 1);
			else if (c == '>' && MatchBackward(text, i) > 0 && IsWordChar(text[MatchBackward(text, i) - 1]) && IsTypeArgumentList(text.Substring(MatchBackward(text, i), 1 + i - MatchBackward(text, i))))
				i = MatchBackward(text, i);
			else if (!IsWordChar(c) && c != '.')
			{
				// Whitespace is crossed only inside a member chain ("a .b", "a. b"); any other
				// character ends the operand.
				int previous = i;
				while (previous > -1 && char.IsWhiteSpace(text[previous]))
					previous--;
				if (previous > -1 && previous < i && (text[previous] == '.' || (start < end && text[start] == '.')))
				{
					i = previous;
					continue;
				}
				break;
			}
			// A jump that found no partner leaves i at -1; start keeps the last character
			// accepted.
			if (i < 0)
				break;
			start = i;
			i--;
		}
		string operand = start < end ? text.Substring(start, end - start).Trim() : "";
		string before = text.Substring(0, start).TrimEnd();
		// A "new" right before the operand belongs to it ("new Foo()" before ".bar()"); the word
		// check keeps names such as "renew" out.
		if (operand.Length > 0 && before.EndsWith("new") && (before.Length == 3 || !IsWordChar(before[before.Length - 4])))
			operand = "new " + operand;
		return operand;
	}

	// the operand that starts just after 'index' ("b.c(d)" after "a = "), "" if none
	public static string _g1754(string text, int index, _g1686 options)
	{
		// 'index' is the operator's last character, so reading starts after it; -1 reads from the
		// start of the text.
		int start = SkipWhitespace(text, index + 1);
		int i = start;
		// With UnaryOps, leading "-", "+", "!" and "~" belong to the operand.
		if (options == _g1686.UnaryOps)
		{
			while (i < text.Length && "-+!~".IndexOf(text[i]) > -1)
				i++;
		}
		// "new " goes with the operand, so "new Foo(x)" is not cut at the space.
		if (string.CompareOrdinal(text, i, "new ", 0, 4) == 0)
			i = SkipWhitespace(text, i + 4);
		while (i < text.Length)
		{
			char c = text[i];
			// A '<' is taken as type arguments only after a word character and with a closing '>'
			// over type-list characters, so "a < b" stops at '<'. An unterminated literal runs to
			// the end of the text.
			if (c == '(' || c == '[' || (c == '<' && i > start && IsWordChar(text[i - 1]) && MatchForward(text, i) > -1 && IsTypeArgumentList(text.Substring(i, 1 + MatchForward(text, i) - i))))
				i = MatchForward(text, i);
			else if (c == '"' || c == '\'')
				i = text.IndexOf(c, i + 1) == -1 ? text.Length - 1 : SkipLiteral(text, i);
			else if (char.IsWhiteSpace(c))
			{
				// Whitespace followed by '.' continues the chain ("a .b"); otherwise it ends the
				// operand.
				int next = SkipWhitespace(text, i);
				if (next < text.Length && text[next] == '.')
				{
					i = next;
					continue;
				}
				break;
			}
			else if (!IsWordChar(c) && c != '.')
				break;
			// With an unclosed bracket, the rest of the text is the operand.
			if (i == -1)
				return text.Substring(start).Trim();
			i++;
		}
		return text.Substring(start, i - start).Trim();
	}

	// the variable an argument refers to, without casts and unary operators: "(int) -x.y" -> "x.y"
	public static string _g1764(string argument)
	{
		// Leading unary signs and casts are peeled off in any order: "(int) -x.y" -> "-x.y" ->
		// "x.y". A bracket group counts as a cast only when text follows it, so "(x)" alone stays
		// as it is.
		string text = argument.Trim();
		while (text.Length > 0)
		{
			if ("-+!~".IndexOf(text[0]) > -1)
				text = text.Substring(1).TrimStart();
			else if (text[0] == '(' && MatchForward(text, 0) > 0 && MatchForward(text, 0) < text.Length - 1)
				text = text.Substring(MatchForward(text, 0) + 1).TrimStart();
			else
				break;
		}
		// -1 makes the operand read start at index 0.
		return _g1754(text, -1, _g1686.None);
	}

	// true if the expression has an operator outside brackets, so it needs parentheses inside another expression
	public static bool _g1765(string expression)
	{
		string text = expression.Trim();
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			// Brackets and literals are skipped whole, so "f(a + b)" needs none. Index 0 never
			// counts as an operator, so a leading sign as in "-x" does not count. A Java
			// "instanceof" after whitespace counts as an operator.
			if (c == '(' || c == '[')
				i = MatchForward(text, i);
			else if (c == '"' || c == '\'')
				i = SkipLiteral(text, i);
			else if (i > 0 && "+-*/%<>=!&|^?:".IndexOf(c) > -1)
				return true;
			else if (i > 0 && char.IsWhiteSpace(c) && string.CompareOrdinal(text, i + 1, "instanceof", 0, 10) == 0)
				return true;
			// An unclosed bracket leaves -1: everything after it is inside the bracket, so no
			// operator stands outside.
			if (i == -1)
				return false;
		}
		return false;
	}

	/// <summary>
	/// '$' is allowed in Java identifiers, and '@' starts C# verbatim identifiers.
	/// </summary>
	private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '@';

	/// <summary>
	/// Only names, commas, dots, '?', array brackets, spaces and angle brackets are allowed. Any
	/// operator or parenthesis means the span is not a type argument list.
	/// </summary>
	private static bool IsTypeArgumentList(string text)
	{
		foreach (char c in text)
		{
			if (!IsWordChar(c) && "<>,.?[] ".IndexOf(c) == -1)
				return false;
		}
		return true;
	}

	private static int SkipWhitespace(string text, int index)
	{
		while (index < text.Length && char.IsWhiteSpace(text[index]))
			index++;
		return index;
	}

	// the index of the closing quote of the literal opening at 'index'
	private static int SkipLiteral(string text, int index)
	{
		// A backslash skips the escaped character, so an escaped quote does not end the literal.
		char quote = text[index];
		int i = index + 1;
		while (i < text.Length && text[i] != quote)
			i += text[i] == '\\' ? 2 : 1;
		// An unterminated literal gives the last index of the text.
		return System.Math.Min(i, text.Length - 1);
	}

	// the bracket that closes the one at 'index' (any kind, literals skipped), or -1
	private static int MatchForward(string text, int index)
	{
		// All bracket kinds share one depth count. '<' and '>' count only when the bracket at
		// 'index' is '<', so "f(a < b)" still matches its ')'. 'index' is expected to hold an
		// opening bracket.
		int depth = 0;
		for (int i = index; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
				i = SkipLiteral(text, i);
			else if ("([{<".IndexOf(c) > -1 && (c != '<' || text[index] == '<'))
				depth++;
			else if (")]}>".IndexOf(c) > -1 && (c != '>' || text[index] == '<') && --depth == 0)
				return i;
		}
		return -1;
	}

	// the bracket that opens the one closing at 'index', or -1
	private static int MatchBackward(string text, int index)
	{
		// This mirrors MatchForward: '<' and '>' count only when starting from '>', and a literal
		// is jumped to the previous same quote.
		int depth = 0;
		for (int i = index; i > -1; i--)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
				i = text.LastIndexOf(c, System.Math.Max(i - 1, 0));
			else if (")]}>".IndexOf(c) > -1 && (c != '>' || text[index] == '>'))
				depth++;
			else if ("([{<".IndexOf(c) > -1 && (c != '<' || text[index] == '>') && --depth == 0)
				return i;
			// A quote with no earlier partner leaves i at -1.
			if (i < 0)
				return -1;
		}
		return -1;
	}
}

using System.Collections.Generic;

namespace JavaToCSharpLogic;

internal static partial class CodeParsing
{
	/// <summary>
	/// Index of the first line at or after startIndex that holds code (not blank, not only a comment), or -1.
	/// </summary>
	public static int NextCodeLineIndex(IReadOnlyList<string> lines, int startIndex)
	{
		// A negative start is clamped to 0.
		for (int i = System.Math.Max(startIndex, 0); i < lines.Count; i++)
		{
			if (IsCodeLine(lines[i]))
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Index of the last line at or before startIndex that holds code (not blank, not only a comment), or -1.
	/// </summary>
	public static int PreviousCodeLineIndex(IReadOnlyList<string> lines, int startIndex)
	{
		for (int i = System.Math.Min(startIndex, lines.Count - 1); i > -1; i--)
		{
			if (IsCodeLine(lines[i]))
				return i;
		}
		return -1;
	}

	private static bool IsCodeLine(string line)
	{
		string trimmed = line.Trim();
		return trimmed.Length > 0 && !trimmed.StartsWith("//") && !trimmed.StartsWith("/*") && !trimmed.StartsWith('*');
	}

	/// <summary>
	/// True if the expression is made only of literals (numbers, strings, chars, true/false) and operators,
	/// so it can initialize a C# const.
	/// </summary>
	public static bool IsConstantExpression(string expression)
	{
		string text = expression.Trim();
		if (text.Length == 0)
			return false;
		int i = 0;
		while (i < text.Length)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				int end = i + 1;
				while (end < text.Length && text[end] != c)
					end += text[end] == '\\' ? 2 : 1;
				// An unterminated literal makes the expression non-constant.
				if (end >= text.Length)
					return false;
				i = end + 1;
			}
			else if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
			{
				// Suffixes, exponents and hex digits are consumed too: "0x1F", "1.5e3" and "10L"
				// are each one token.
				while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '.' || text[i] == '_'))
					i++;
			}
			else if (char.IsLetter(c) || c == '_' || c == '$')
			{
				int start = i;
				while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '$'))
					i++;
				string word = text.Substring(start, i - start);
				// Any identifier other than true or false fails, including null or a named
				// constant.
				if (word != "true" && word != "false")
					return false;
			}
			else if ("+-*/%()<>=!&|^~?: \t".IndexOf(c) > -1)
				i++;
			else
				return false;
		}
		return true;
	}

}

using System.Collections.Generic;
using System.Text;

// inserting a statement ahead of the statement of a code line
internal static partial class _g1688
{
	/// <summary>
	/// "else" is handled apart, as it takes no parenthesized header.
	/// </summary>
	private static readonly string[] controlKeywords = { "if", "while", "for", "switch", "synchronized" };

	// the line with the position of its statement: after the indentation, an "else" and control headers ("if (...)") on the same line
	public static _g1687 _g1772(string line)
	{
		int start = SkipWhitespace(line, 0);
		bool found = true;
		// The loop repeats, so "else if (a) while (b) x();" stops at "x();".
		while (found && start < line.Length)
		{
			found = false;
			// The word check keeps names such as "elsewhere" from being read as "else".
			if (string.CompareOrdinal(line, start, "else", 0, 4) == 0 && (start + 4 == line.Length || !IsWordChar(line[start + 4])))
			{
				start = SkipWhitespace(line, start + 4);
				found = true;
				continue;
			}
			foreach (string keyword in controlKeywords)
			{
				if (string.CompareOrdinal(line, start, keyword, 0, keyword.Length) != 0)
					continue;
				int open = SkipWhitespace(line, start + keyword.Length);
				// A '(' must follow after optional whitespace, so "format(" is not read as "for".
				if (open >= line.Length || line[open] != '(')
					continue;
				int close = MatchForward(line, open);
				// An unclosed header is not skipped, so the statement start stays before it.
				if (close == -1)
					continue;
				start = SkipWhitespace(line, close + 1);
				found = true;
				break;
			}
		}
		return new _g1687(line, start);
	}

	// puts the declaration ahead of the statement: on its own line before it, or, when a control header precedes the
	// statement on the same line, together with the statement in a block after the header
	public static void _g1773(ref string line, _g1687 lineInfo, StringBuilder output, string declaration, List<string> lines, int lineIndex, out bool inserted, _g2119 context, string blockPrefix, string blockSuffix)
	{
		inserted = false;
		// An empty declaration inserts nothing and leaves inserted false.
		if (declaration.Trim().Length == 0)
			return;
		int indentLength = SkipWhitespace(lineInfo.OriginalLine, 0);
		// StatementStart was taken on the original line. It is clamped so that a shorter current
		// line does not make Substring throw.
		int statementStart = System.Math.Min(lineInfo.StatementStart, line.Length);
		// When the statement starts the line, the declaration goes out on its own line ahead of
		// it. Otherwise a header precedes the statement, so both go into one block: "if (a) x();"
		// -> "if (a) { decl; x(); }", with blockPrefix and blockSuffix around the block.
		if (statementStart <= indentLength)
			output.Append("\r\n" + declaration);
		else
			line = line.Substring(0, statementStart) + blockPrefix + "{ " + declaration.Trim() + " " + line.Substring(statementStart).Trim() + " }" + blockSuffix;
		inserted = true;
	}
}

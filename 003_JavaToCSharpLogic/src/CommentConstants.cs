using System.Collections.Generic;

public static partial class CommentConstants
{
	/// <summary>
	/// This contains the text used for each comment that the logic changes.
	/// </summary>
	public static string JavaComment { get; } = "//";
    public static string Comment { get; } = "//";

    /// <summary>
    /// This variable contains the text used for each comment that the logic changes.
    /// </summary>
    public static string CommentNotManual { get; private set; } = JavaComment;
		
	public static void SetCommentAsNotManual()
	{
		CommentNotManual = JavaComment;
	}
		
	public static void SetCommentAsNotManualMinimized()
	{
		CommentNotManual = Comment;
	}

	internal static int IndexOfComment(string line)
	{
		int commentIndex = -1;
		// Each search starts one past the previous hit, so every match is tried once; returns -1
		// if all matches lie inside string literals.
		while ((commentIndex = line.IndexOf(CommentNotManual, commentIndex + 1)) > -1)
		{
			// The string-literal check only runs when the line contains a double quote.
			if (!(line.IndexOf('"') > -1 && StringLiterals.IsIndexInsideStringLiteral(line, commentIndex)))
			{
				break;
			}
		}
		return commentIndex;
	}

	/// <summary>
	/// Gets the comment portion of the line and removes it.
	/// </summary>
	public static void GetCommentWhileRemovingIt(ref string line, out string comment)
	{
		comment = "";

		if (!line.Contains(CommentNotManual))
		{
			return;
		}
		if (line.StartsWith(CommentNotManual))
		{
			// A line that begins with the token at index 0 is left whole, with no comment split
			// off.
			return;
		}
		int commentIndex = IndexOfComment(line);
		if (commentIndex > -1)
		{
			// Example: "x = 1; // note" gives comment " note" and line "x = 1;".
			comment = line.Substring(commentIndex + CommentNotManual.Length).TrimEnd();
			// Only spaces are trimmed, so tabs before the comment stay on the line.
			line = line.Substring(0, commentIndex).TrimEnd(' ');
		}
	}

	/// <summary>
	/// Gets the comment portion the line and removes it where the comment begins with the specified string.
	/// </summary>
	public static void GetCommentWhileRemovingIt(ref string line, string commentStartingText, out string comment)
	{
		comment = "";

		if (!line.Contains(commentStartingText))
		{
			return;
		}
		if (line.StartsWith(commentStartingText))
		{
			return;
		}
		int commentIndex = -1;
		while ((commentIndex = line.IndexOf(commentStartingText, commentIndex + 1)) > -1)
		{
			if (!(line.IndexOf('"') > -1 && StringLiterals.IsIndexInsideStringLiteral(line, commentIndex)))
			{
				break;
			}
		}
		if (commentIndex > -1)
		{
			comment = line.Substring(commentIndex + commentStartingText.Length).TrimEnd();
			line = line.Substring(0, commentIndex).TrimEnd(' ');
		}
	}

	/// <summary>
	/// This method marks the comment lines directly above the given line as ignored.
	/// </summary>
	internal static void PutLineAfterCommentToken(List<string> lines, int line)
	{
		for (int index = line - 1; index > -1; index--)
		{
			// StartsWith checks from index 0, so an indented comment line ends the walk.
			if (!lines[index].StartsWith(Comment))
			{
				break;
			}

			lines[index] = "ignore";
		}
	}

		public static string GetCommentFromLine(string line)
		{
			return Comment + line.Trim();
		}

		public static string GetJavaCommentFromLine(string line)
		{
			return JavaComment + line.Trim();
		}

    /// <summary>
    /// Puts a comment token before the given directive's lines.
    /// </summary>
    public static void CommentDirectiveLines(List<string> lines, int directive)
	{
		// Counts open #if levels, starting at 1 for the given directive; a nested #if raises it
		// and #endif lowers it.
		int same = 1;

		for (int i = directive + 1; i < lines.Count; i++)
		{
			string directiveLine = DirectiveLogic.GetDirectiveLine(lines[i]);
			if (directiveLine.StartsWithFast("#if"))
			{
				same++;
			}
			else if (directiveLine.StartsWithFast("#endif"))
			{
				same--;
				if (same == 0)
				{
					// The matching #endif ends the walk and is not commented out.
					break;
				}
			}
			else if ((directiveLine.StartsWithFast("#elif") || directiveLine.StartsWithFast("#else")) && same == 1)
			{
				// Only an #elif or #else of the same level ends the block; one inside a nested #if
				// is commented out.
				break;
			}

			lines[i] = JavaComment + lines[i];
		}
	}
}

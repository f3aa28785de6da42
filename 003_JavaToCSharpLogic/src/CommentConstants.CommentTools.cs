using System.Collections.Generic;

// The JComments and CommentTools names callers use.
public static partial class CommentConstants
{
	public static string CommentStarter => Comment;
	public static string MetaStatementStarter { get; } = "#";

	public static string DirectiveStart => MetaStatementStarter;

	public static void PrepareForUse(ref string line, out string comment) => GetCommentWhileRemovingIt(ref line, out comment);

	public static void SplitTrailingComment(ref string line, out string comment) => GetCommentWhileRemovingIt(ref line, out comment);

	// the blank lines that set off a removed member before the given line
	public static void RemoveFormatting(List<string> lines, int lineIndex)
	{
		// Walks upward from the line above lineIndex and marks only whitespace-only lines; stops
		// at the first non-blank line, and does nothing when lineIndex is 0.
		for (int i = lineIndex - 1; i > -1 && lines[i].Trim().Length == 0; i--)
			lines[i] = "ignore";
	}
}

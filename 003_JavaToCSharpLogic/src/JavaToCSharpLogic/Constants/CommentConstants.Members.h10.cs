// CommentConstants' members under the names the CommentTools callers use (h10).
public static partial class CommentConstants
{
	// a preprocessor directive line starts with it (see GetDirectiveLine)
	public static string DirectiveStart { get; } = "#";

	// the line without its trailing comment, and the comment
	public static void PrepareForUse(ref string line, out string comment) => GetCommentWhileRemovingIt(ref line, out comment);
}

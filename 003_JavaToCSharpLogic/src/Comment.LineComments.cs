// The comment tokens and operations the block formatting calls on Comment: those of CommentConstants.
public sealed partial class Comment
{
    // a line comment starts with it
    public static string LineStart => CommentConstants.Comment;
    // put before a comment that follows code on a line
    public static string Marker => CommentConstants.Comment;

    // the line without its trailing comment, and the comment
    public static void Strip(ref string line, out string comment) => CommentConstants.GetCommentWhileRemovingIt(ref line, out comment);

    /// <summary>
    /// Keeps the leading whitespace and puts the comment token between it and the code.
    /// </summary>
    public static string CommentOut(string line) => CommentConstants.CommentOut(line);
}

// Obfuscated member names (CommentConstants).
public static partial class CommentConstants
{
	/// <summary>
	/// Each of these members forwards unchanged to the CommentConstants member it names.
	/// </summary>
	public static string Copyright_LorriVik_g141 => JavaComment;
	public static string _g142 => Comment;
	public static string _g143 => CommentNotManual;
	/// <summary>
	/// The line is passed by reference, so the removal reaches the caller's string.
	/// </summary>
	public static void _g149(ref string line, out string comment) => GetCommentWhileRemovingIt(ref line, out comment);
}

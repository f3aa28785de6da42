// Obfuscated member names (CommentConstants).
public static partial class CommentConstants
{
	public static string Copyright_LorriVik_g141 => JavaComment;
	public static string _g142 => Comment;
	public static string _g143 => CommentNotManual;
	internal static int _g147(string line) => IndexOfComment(line);
	public static void _g149(ref string line, out string comment) => GetCommentWhileRemovingIt(ref line, out comment);
	public static string Copyright_LorriVik_g151(string line) => GetCommentFromLine(line);
	public static string ElvaLin_g151(string line) => GetCommentFromLine(line);
}

using System.Collections.Generic;

// Comment tokens and comment helpers under the names the files use (Comments, CommentHelper, CodeComments, DirectiveLogic).
public static partial class CommentConstants
{
	public static string CommentStart => Comment;
	public static string LineCommentToken => Comment;
	public static string SourceLineComment => JavaComment;
	public static string TargetLineComment => Comment;
	public static string BlockCommentStart { get; } = "/*";

	public static void SplitComment(ref string line, out string comment) => GetCommentWhileRemovingIt(ref line, out comment);

	public static void ExtractTrailingComment(ref string line, out string comment) => GetCommentWhileRemovingIt(ref line, out comment);

	/// <summary>
	/// Comments out the line, keeping its indentation.
	/// </summary>
	public static string CommentOut(string line)
	{
		string code = line.TrimStart();
		// The indentation is the length difference between the line and its trimmed form, so "
		// x = 1;" becomes "    //x = 1;".
		return line.Substring(0, line.Length - code.Length) + Comment + code;
	}

	/// <summary>
	/// An incomplete (unparsable) line is kept as a comment.
	/// </summary>
	public static string FixIncompleteLine(string line) => CommentOut(line);

	/// <summary>
	/// Returns the trimmed line if it is a preprocessor directive, otherwise "".
	/// </summary>
	public static string GetDirectiveLine(string line)
	{
		string trimmed = line.Trim();
		// Whitespace on both sides is dropped, so an indented directive still counts and is
		// returned trimmed.
		return trimmed.StartsWith('#') ? trimmed : "";
	}
}

using System.Collections.Generic;
using System.Text;

// The comment tag options of the Javadoc conversion (JavadocCommentConverter, final pass) and the two passes over
// converted comment lines that use them. A tag "x" is written "<x>" ... "</x>" in the Java comments.
public sealed class JavadocOptions
{
	// "// <x>" ... "// </x>": the lines between are left out of the output
	public string ExposeTag => AppCore.OptionsSettings.ReadStringValue("expose_comment_tag", "");
	// "// <x>" ... "// </x>": the lines between are Java-only code and are commented out
	public string DocCommentTag => AppCore.OptionsSettings.ReadStringValue("doc_comment_tag", "");
	// "/*<x> ... */": the block comment is kept as is (as "//" lines), not turned into a preserved multiline comment
	public string PreservedCommentTag => AppCore.OptionsSettings.ReadStringValue("preserved_comment_tag", "preserve");
	/// <summary>
	/// Empty by default. WritePreservedCommentLine skips an empty tag, so this tag is off until it
	/// is configured.
	/// </summary>
	public string OtherPreservedCommentTag => AppCore.OptionsSettings.ReadStringValue("other_preserved_comment_tag", "");

	/// <summary>
	/// These four return the same values as the four tag properties above.
	/// </summary>
	public string _g1054 => ExposeTag;
	public string Copyright_LorriVik_g1056 => DocCommentTag;
	public string _g1058 => PreservedCommentTag;
	public string _g1060 => OtherPreservedCommentTag;

	// A converted doc comment ("///" lines) that no declaration follows (at the end of a block or of the file) is not
	// a valid C# XML comment: its lines become "//" comments. Called for each comment line; ignoreNextLyingComment is
	// set while the rest of an already checked "///" group follows; lineIndex ends on the group's last line.
	public void ConvertLyingDocComment(string currentLine, List<string> lines, int index, ref int lineIndex, ref bool ignoreNextLyingComment)
	{
		// Any line that is not "///" ends a group, so the next "///" line starts a fresh check.
		if (!IsDocCommentLine(currentLine))
		{
			ignoreNextLyingComment = false;
			return;
		}

		// A "///" line that is first in the list, or that follows a non-doc line, starts a new
		// group even if the flag was left set.
		if (index == 0 || !IsDocCommentLine(lines[index - 1]))
			ignoreNextLyingComment = false;

		if (ignoreNextLyingComment)
			return;

		// Set before the scan, so the later lines of this group return at once when they are
		// visited.
		ignoreNextLyingComment = true;

		lineIndex = index;
		while (lineIndex + 1 < lines.Count && IsDocCommentLine(lines[lineIndex + 1]))
			lineIndex++;

		// Blank lines, "ignore" lines and other comment lines between the group and the next code
		// line are skipped.
		int next = lineIndex + 1;
		while (next < lines.Count && (lines[next].Trim().Length == 0 || lines[next] == "ignore" || lines[next].TrimStart().StartsWith("//")))
			next++;

		// Any code line other than a closing brace counts as the declaration, and the group is
		// kept. When the list ends before a code line, the group is demoted.
		if (next < lines.Count && !lines[next].TrimStart().StartsWith('}'))
			return;

		for (int i = index; i <= lineIndex; i++)
		{
			int commentStart = lines[i].IndexOf("///");
			// Removing one '/' turns "///" into "//" and keeps the indentation, e.g. "    /// x"
			// becomes "    // x".
			lines[i] = lines[i].Remove(commentStart, 1);
		}
	}

	// Final pass, a comment line: the preserved-comment tag is taken out of the output; a line holding only the tag is
	// dropped, else its remaining text is written as the comment (handled: the caller writes nothing more).
	public void WritePreservedCommentLine(string statement, StringBuilder output, List<string> lines, int lineIndex, out bool handled)
	{
		handled = false;

		string text = statement.TrimStart();
		// Doc comment lines are never treated as tag lines.
		if (!text.StartsWith("//") || text.StartsWith("///"))
			return;

		text = text.Substring("//".Length).TrimStart();
		foreach (string tag in new[] { PreservedCommentTag, OtherPreservedCommentTag })
		{
			if (tag.Length == 0)
				continue;

			// Only a tag at the start of the comment text counts, in its opening or its closing
			// form.
			string marker = text.StartsWith("<" + tag + ">") ? "<" + tag + ">" : text.StartsWith("</" + tag + ">") ? "</" + tag + ">" : "";
			if (marker.Length == 0)
				continue;

			handled = true;
			string remaining = text.Substring(marker.Length).Trim();
			if (remaining.Length > 0)
			{
				// Lines are joined with "\r\n", and nothing is written before the first one.
				if (output.Length > 0)
					output.Append("\r\n");
				// The original leading whitespace is kept, e.g. "  // <preserve> note" is written
				// as "  // note".
				output.Append(statement.Substring(0, statement.Length - statement.TrimStart().Length) + "// " + remaining);
			}
			return;
		}
	}


	private static bool IsDocCommentLine(string line) => line.TrimStart().StartsWith("///");
}

// The names the desktop's custom string replacements grid shows (winCustomStringReplacements.axaml).
public sealed partial class StringReplacement
{
	/// <summary>
	/// Each binding only reads a readonly field, so the grid cannot change a replacement through
	/// these properties.
	/// </summary>
	public bool IsReplacementActive => _active;
	public bool IsRegex => _regex;
	public string FindTerm => _find;
	public string ReplacementTerm => _replace;
	/// <summary>
	/// For example, a replacement built with postConversion true shows "After conversion".
	/// </summary>
	public string Timing => _postConversion ? "After conversion" : "Before conversion";
	public bool MatchCase => _matchCase;
	public bool MatchWholeWord => _matchWholeWord;
	public bool IncludeComments => _matchInComments;
	public bool IncludeStringLiterals => _matchInStringLiterals;
}

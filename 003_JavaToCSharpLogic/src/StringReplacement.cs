public sealed partial class StringReplacement
{
	/// <summary>
	/// All nine fields are public readonly and are set only by the constructor, so changing a
	/// replacement means building a new instance.
	/// </summary>
	public readonly string _find;
	public readonly string _replace;
	public readonly bool _active;
	public readonly bool _postConversion;
	public readonly bool _matchCase;
	public readonly bool _matchWholeWord;
	public readonly bool _matchInComments;
	public readonly bool _matchInStringLiterals;
	public readonly bool _regex;

	/// <summary>
	/// Each argument is stored in its field as given, with no trimming, null checks or validation.
	/// </summary>
	public StringReplacement(string find, string replace, bool active, bool postConversion, bool matchCase,
		bool matchWholeWord, bool matchInComments, bool matchInStringLiterals, bool regex)
	{
		_find = find;
		_replace = replace;
		_active = active;
		_postConversion = postConversion;
		_matchCase = matchCase;
		_matchWholeWord = matchWholeWord;
		_matchInComments = matchInComments;
		_matchInStringLiterals = matchInStringLiterals;
		_regex = regex;
	}
}

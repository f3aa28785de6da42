/// <summary>Punctuation tokens the bracket scans look for.</summary>
internal static class Tokens
{
	/// <summary>
	/// This is kept as a string rather than a char so it can be passed to string searches.
	/// </summary>
	public const string OpenParenthesis = "(";
}

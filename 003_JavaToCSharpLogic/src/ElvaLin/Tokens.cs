/// <summary>Punctuation tokens the bracket scans look for (h4g).</summary>
internal static class Tokens
{
	public const string OpenParenthesis = "(";
}

namespace JavaToCSharpLogic;

/// <summary>Java operators written as words.</summary>
internal static class JavaOperator
{
	/// <summary>
	/// The word form of new is the keyword itself, so this constant always equals
	/// JavaKeyword.NEW_KEYWORD.
	/// </summary>
	public const string NEW_OPERATOR = JavaKeyword.NEW_KEYWORD;
}

/// <summary>Text the converter writes into generated code.</summary>
internal static class _g1932
{
	/// <summary>One level of indentation.</summary>
	public const string _g1947 = "    ";

	/// <summary>Name of the generated method that references the constants of an enum converted to a class.</summary>
	public const string _g1952 = "ReferenceEnumConstants";

	/// <summary>Name of a generated temporary variable.</summary>
	public const string _g1960 = "tempVar";
}

/// <summary>What an expression scan may step over besides operands.</summary>
internal enum _g1686
{
	None,
	UnaryOps
}

namespace JavaToCSharp {

/// <summary>Lenient number parsing: text that is not a number gives 0.</summary>
internal static class NumberParser
{
	/// <summary>
	/// Non-numeric, overflowing or null text gives 0 rather than throwing.
	/// </summary>
	public static int ParseInt(string text) => int.TryParse(text, out int value) ? value : 0;

	public static int ToInt32(string text) => ParseInt(text.Trim());
}

/// <summary>Character classes the licence key check tests.</summary>
internal static class CharacterTests
{
	public static bool IsDash(char c) => c == '-';
}
}

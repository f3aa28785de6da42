/// <summary>
/// Parses trimmed text as an int; empty, non-numeric or overflowing text yields 0.
/// </summary>
internal static class ConversionHelper
{
    internal static int ToInteger(string text) => int.TryParse(text.Trim(), out int value) ? value : 0;
}

using System.Collections.Generic;

// Obfuscated member names (LineFormatting).
internal static partial class LineFormatting
{
    /// <summary>
    /// Returns exactly what GetBracketContents returns for the same text.
    /// </summary>
    public static IReadOnlyList<string> _g455(string text) => GetBracketContents(text);
}

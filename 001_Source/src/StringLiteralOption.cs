namespace Dorbevo;

// The miscellaneous options dialog's names for the library's multiline string conversion.
internal static class StringLiteralOption
{
    /// <summary>
    /// These are constants, so each use compiles in the library's enum value.
    /// </summary>
    public const MultilineStringConversion VerbatimStrings = MultilineStringConversion.VerbatimString;
    public const MultilineStringConversion CSharp11RawStrings = MultilineStringConversion.RawStringLiteral;
}

/// <summary>
/// Two members naming C# multiline string forms: a verbatim string or a raw string literal.
/// </summary>
public enum MultilineStringConversion
{
    VerbatimString,
    RawStringLiteral
}

namespace JavaToCSharpLogic;

/// <summary>C++ names the C++ to C# checks look for.</summary>
internal static class CPlusNames
{
    public const string Printf = "printf";
    public const string Double = "double";
    public const string Float = "float";
    /// <summary>
    /// Two words with one space, so it matches only when written that way.
    /// </summary>
    public const string LongDouble = "long double";
    public const string Sizeof = "sizeof";
    public const string StaticCast = "static_cast";
}

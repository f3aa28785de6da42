/// <summary>The declarations of the code being translated.</summary>
internal static class JTranslator
{
    /// <summary>
    /// Read on each access, so it returns whatever _g2332 holds at that moment.
    /// </summary>
    public static Source.Convert.DeclarationRegistry Instance => Source.Convert.DeclarationRegistry._g2332;
}

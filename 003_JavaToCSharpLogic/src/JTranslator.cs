/// <summary>The declarations of the code being translated.</summary>
internal static class JTranslator
{
    public static Source.Convert.DeclarationRegistry Instance => _g2361._g2332;
}

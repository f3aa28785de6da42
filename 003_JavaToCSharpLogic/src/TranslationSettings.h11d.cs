/// <summary>Settings of the namespace translation (h11d).</summary>
internal static class TranslationSettings
{
    // leave a program that already carries its "Imports" lines as it is
    public static bool IgnoreProgram { get; set; }
}

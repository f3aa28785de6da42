using Sharp_Conversion_Logic;

// The snippets the converter answers itself instead of converting them, and its answer (the library's encoded strings
// that nothing else reads): the encoded kill switch and invalidated registration code, the question who made the converter.
internal static class DemoSnippets
{
    /// <summary>
    /// Each answer is fetched from the library at every call. Nothing here caches or inspects the
    /// text.
    /// </summary>
    public static string DefaultSnippetCode() => EncodedStrings.Get_string_10();
    public static string ExistingCodeRequirements() => EncodedStrings.Get_string_08();
    public static string DemoCompileJavaSnippet() => EncodedStrings.Get_string_11();
    public static string DemoCompileVBSnippet() => EncodedStrings.Get_string_12();
    public static string DemoBugDirectoryException() => EncodedStrings.Get_string_04();
}

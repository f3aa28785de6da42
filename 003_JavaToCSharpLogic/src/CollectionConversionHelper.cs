/// <summary>Recognises array initializers in converted collection arguments.</summary>
internal static class CollectionConversionHelper
{
    // "new char[] {'a', 'b'}" or "new char[]{ ... }"
    public static bool IsCharArrayInitializer(string expression)
    {
        // Whitespace is removed first, so "new char [ ] { 'a' }" matches too.
        string code = StringExtensions.RemoveWhitespace(expression);
        return code.StartsWith("newchar[]{") && code.EndsWith("}");
    }
}

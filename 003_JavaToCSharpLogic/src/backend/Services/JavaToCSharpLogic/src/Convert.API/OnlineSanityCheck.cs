/// <summary>Whether a code snippet (rather than a file with its imports) is being converted (h13).</summary>
internal static class OnlineSanityCheck
{
    public static bool Applicable => ConversionState.IsConvertingSnippet;
}

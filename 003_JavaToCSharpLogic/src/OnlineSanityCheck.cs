/// <summary>Whether a code snippet (rather than a file with its imports) is being converted.</summary>
internal static class OnlineSanityCheck
{
    public static bool Applicable => ConversionState.IsConvertingSnippet;
}

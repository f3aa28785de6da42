// The translation-thread texts of the conversion log.
internal static class ThreadCSTranslation
{
    // precedes the member and file the last logged snippet came from
    public const string ErrorHeader = "Error in: ";
}

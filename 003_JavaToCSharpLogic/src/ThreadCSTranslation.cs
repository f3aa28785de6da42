///<summary>
///Texts of the translation thread's error reports.
///</summary>
internal static class ThreadCSTranslation
{
    /// <summary>
    /// The error message is appended directly, and the trailing space separates it from this
    /// prefix.
    /// </summary>
    public const string ErrorHeader = "Error while converting: ";
}

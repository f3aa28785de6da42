internal static partial class ConversionMessages
{
    /// <summary>
    /// Built on each read, so it follows the current target language.
    /// </summary>
    public static string ConversionComplete => "The conversion to " + LanguageNames.TargetLanguage + " is complete.";
}

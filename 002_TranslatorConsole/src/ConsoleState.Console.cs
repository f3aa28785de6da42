// The console's own state of ConsoleState.cs; the rest (registration keys and messages, language names, the store's helpers)
// is in the library (003 Store/ConsoleState.cs), shared with the desktop.
// What the console is doing now. The licence is required until LicenseInfo.LoadRegistration finds a valid registration.
internal static class ConversionState
{
    public static bool LicenseRequired => LicenseInfo.LicenseRequired;
    public static bool IsConverting { get; set; }
    public static bool IsConvertingSnippet { get; set; }
    public static string CurrentFile { get; set; }
}

internal static class Constants
{
    public static string DotAppendingPattern => ProductInfo.SourceFileExtension;
    public static string NewLineMarker => ProductInfo.TargetFileExtension;
}

// Resets the conversion data before a folder conversion.
internal static class AdcCatalog
{
    public static void LoadCore() => ConversionSetup.Reset();
}

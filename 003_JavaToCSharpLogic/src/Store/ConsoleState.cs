using System.Collections.Generic;

// Keys of the registration in the settings store, and the licence messages.
public static class ProductStrings
{
    public static string UserNameKey() => "user_name";
    public static string LicenseCodeKey() => "license_code";
    public static string RegistrationDateKey() => "registration_date_ticks";
    public static string UnregisteredKey() => "unregistered";
    public static string BlockedUserNameKey() => "blocked_user_name";

    public static string InvalidUserNameMessage() => "The registration of " + AppCore.CurrentProductName + " is not valid";
    public static string ContactSupportMessage() => "Please contact support";
    public static string LicenseRequiredMessage() => "Command line conversion is only available with the Premium Edition of " + AppCore.CurrentProductName + ". Register the Premium Edition to use the console application.";
    public static string UnregisteredMessage() => "This copy of " + AppCore.CurrentProductName + " has been unregistered. Conversion is no longer available.";
}

// Source and target language names and file extensions, as the console files call them.
internal static class LanguageNames
{
    public static string SourceLanguage => ProductInfo.SourceLanguageName;
    public static string TargetLanguage => ProductInfo.TargetLanguageName;
}

public static class PseudoMigration
{
    public static string inputFileDescription => ProductInfo.SourceLanguageName;
    public static string inputFileExtension => ProductInfo.SourceFileExtension;
    public static bool CommandLineConverter => AppCore.Kind == ApplicationKind.Console;
    public static bool DefaultsNotLoaded => !DefaultsLoaded;
    // Set by the program once its options defaults are loaded (the console's OptionsFile.InitializeOptions; the desktop's options file).
    public static bool DefaultsLoaded { get; set; }
}

internal static class CommonFunctions
{
    public static int ConvertToInt(string text) => ConversionHelper.ToInteger(text);
}

// The debug log under the names the settings store uses.
internal static class JavaCore
{
    public static void consoleOutput(string message) => DebugLog.Write(message);
    public static void setRecordingOptions(bool recordConversionProcess, bool recordLastLinesParsed)
    {
        DebugLog.Recording = recordConversionProcess || recordLastLinesParsed;
        CSTranslatorLog.InitializeLogging(recordConversionProcess, recordLastLinesParsed);
    }
}

using System.Collections.Generic;

// What the console is doing now. The licence is required until LicenseInfo.LoadRegistration finds a valid registration.
internal static class ConversionState
{
    public static bool LicenseRequired { get; set; } = true;
    public static bool IsConverting { get; set; }
    public static bool IsConvertingSnippet { get; set; }
    public static string CurrentFile { get; set; }
}

// Keys of the registration in the settings store, and the licence messages.
internal static class ProductStrings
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

internal static class Constants
{
    public static string DotAppendingPattern => ProductInfo.SourceFileExtension;
    public static string NewLineMarker => ProductInfo.TargetFileExtension;
}

internal static class PseudoMigration
{
    public static string inputFileDescription => ProductInfo.SourceLanguageName;
    public static string inputFileExtension => ProductInfo.SourceFileExtension;
    public static bool CommandLineConverter => AppCore.Kind == ApplicationKind.Console;
    public static bool DefaultsNotLoaded => !OptionsFile.DefaultsLoaded;
}

internal static class CommonFunctions
{
    public static int ConvertToInt(string text) => ConversionHelper.ToInteger(text);
}

// Resets the conversion data before a folder conversion.
internal static class AdcCatalog
{
    public static void LoadCore() => ConversionSetup.Reset();
}

// The debug log under the names the settings store uses.
internal static class JavaCore
{
    public static void consoleOutput(string message) => DebugLog.Write(message);
    public static void setRecordingOptions(bool recordConversionProcess, bool recordLastLinesParsed) => DebugLog.Recording = recordConversionProcess || recordLastLinesParsed;
}

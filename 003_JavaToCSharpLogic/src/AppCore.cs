/*
 * Holds the converter's process-wide state: edition and licence flags, the cancel flag, the
 * application kind, the build date and version, and the Free Edition line limit with its notice
 * text. Initialize sets the kind and clears cancellation, and SetConverterType sets the
 * CodeInserter flags that LineLimitNotice and AddFreeEditionNotices later read. Activate and
 * SetPremiumEdition set the flags that IsLicensed combines. The line limit comes from settings on
 * first use and is then cached. Many alias members forward to the same cancel flag or limit
 * helpers, so every alias reads identical state.
 */
using System;
using System.Diagnostics;
using System.Linq;

public static partial class AppCore
{
    /// <summary>
    /// ExceedsLineLimit compares a line count against the configured limit only when that limit
    /// equals this value.
    /// </summary>
    private const int FreeEditionMaxLines = 250;
    /// <summary>
    /// Build date stored as DateTime ticks (100-nanosecond units from year 1). DateOfLastUpdate,
    /// VersionDateText and both update checks read it.
    /// </summary>
    private static readonly long TheDateOfLastUpdate = 639040807523730008;
    /// <summary>
    /// Changed only through SetEdition. Until that is called, it holds the enum's default member.
    /// </summary>
    public static LicenseEdition Edition { get; private set; }
    public const string CurrentProductVersion = "26.1.1513";
    public static ConverterProduct _currentProductEnum { get; } = ConverterProduct.JavaToCSharpConverter;

    public static void SetEdition(LicenseEdition edition)
    {
        Edition = edition;
    }

    /// <summary>
    /// Clears only the activation state. premiumEdition is left as it is, so IsLicensed stays true
    /// after SetPremiumEdition.
    /// </summary>
    public static void ResetActivation()
    {
        activated = false;
        activationDate = null;
    }

    public static string CurrentProductName => ProductDetails.GetProductName(_currentProductEnum);

    /// <summary>
    /// Returns true on an exact name match or the all-product combo. Each other combo names its
    /// member products, and it matches only when CurrentProductName is one of them. For example, a
    /// two-product combo passes only if the current name equals one of its two listed names. Any
    /// other string falls through to false.
    /// </summary>
    public static bool IsCoveredByLicense(string licensedProduct)
    {
        string productName = CurrentProductName;

        if (licensedProduct == productName)
        {
            return true;
        }
        else if (licensedProduct == "All Product Combo")
        {
            return true;
        }
        else if (licensedProduct == "Python Target Combo" && (productName == "C++ to Python Converter" || productName == "Java to Python Converter" || productName == "C# to Python Converter"))
        {
            return true;
        }
        else if (licensedProduct == "VB + C# Combo" && (productName == "Instant C#" || productName == "Instant VB"))
        {
            return true;
        }
        else if (licensedProduct == "Java + C# Combo" && (productName == "Java to C# Converter" || productName == "C# to Java Converter"))
        {
            return true;
        }
        else if (licensedProduct == "C# + C++ Combo" && (productName == "C++ to C# Converter" || productName == "C# to C++ Converter"))
        {
            return true;
        }
        else if (licensedProduct == "Java + C++ Combo" && (productName == "Java to C++ Converter" || productName == "C++ to Java Converter"))
        {
            return true;
        }
        else if (licensedProduct == "VB to C++ Combo" && (productName == "Instant C#" || productName == "C# to C++ Converter"))
        {
            return true;
        }
        else if (licensedProduct == "VB to Java Combo" && (productName == "Instant C#" || productName == "C# to Java Converter"))
        {
            return true;
        }
        else if (licensedProduct == "C++ to VB Combo" && (productName == "C++ to C# Converter" || productName == "Instant VB"))
        {
            return true;
        }
        else if (licensedProduct == "Java to VB Combo" && (productName == "Java to C# Converter" || productName == "Instant VB"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// _currentProductEnum never changes after initialisation, so this result is fixed for the
    /// process.
    /// </summary>
    public static bool IsCoreProduct => _currentProductEnum == ConverterProduct.JavaToCSharpConverter || _currentProductEnum == ConverterProduct.CSharpToJavaConverter || _currentProductEnum == ConverterProduct.JavaToCPlusConverter || _currentProductEnum == ConverterProduct.CSharpToCPlusConverter;

    /// <summary>
    /// The DateTime is built from raw ticks, so its Kind is Unspecified.
    /// </summary>
    public static DateTime DateOfLastUpdate => new DateTime(TheDateOfLastUpdate);

    public static long TicksOfDateOfLastUpdate => TheDateOfLastUpdate;

    public static string CompanyName => "Bluefield Code Works";

    /// <summary>
    /// A value of 0 means the limit has not been read yet. A stored limit of 0 would therefore be
    /// re-read on every access.
    /// </summary>
    private static int cachedMaxLines;

    /// <summary>
    /// Reads and parses the setting on first access. int.Parse throws if the stored text is not an
    /// integer.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    private static int MaxLines
    {
        get
        {
            if (cachedMaxLines == 0)
            {
                cachedMaxLines = int.Parse(SettingsReader.ReadValue(SettingsReader.Decode("utili.ybtime")));
            }
            return cachedMaxLines;
        }
    }

    /// <summary>
    /// Built from NoticeText fragments and MaxLines. The closing wording depends on
    /// CodeInserter.IsFileConversion, so SetConverterType should run before this is read.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static string LineLimitNotice
    {
        get
        {
            string output = "The " + NoticeText.FreeEdition() + " of " + CurrentProductName + " " + NoticeText.IsLimited() + " to " + MaxLines.ToString() + " ";

            if (CodeInserter.IsFileConversion)
            {
                return output + NoticeText.LinesPerFile() + ".";
            }
            else
            {
                return output + NoticeText.LinesPerSnippet() + ".";
            }
        }
    }

    /// <summary>
    /// If the configured limit differs from FreeEditionMaxLines, this returns true for any count
    /// and does not set the flag. Otherwise 250 lines return false and 251 lines set
    /// CodeInserter.LineLimitExceeded and return true.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static bool ExceedsLineLimit(int lineCount)
    {
        if (MaxLines != FreeEditionMaxLines)
        {
            return true;
        }
        else if (lineCount > MaxLines)
        {
            CodeInserter.LineLimitExceeded = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Mutates the caller's builder in place. Python targets use "#" as the comment prefix; other
    /// targets use TargetSyntax.CommentPrefix. Lines end in CRLF regardless of platform.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static void AddFreeEditionNotices(System.Text.StringBuilder output)
    {
        string startChars;
        if (ProductInfo.TargetIsPython)
        {
            startChars = "#";
        }
        else
        {
            startChars = TargetSyntax.CommentPrefix;
        }
        // Only file conversions get the leading banner, which holds the limit notice. Snippets get
        // only the trailing banner.
        if (CodeInserter.IsFileConversion)
        {
            string ch2CommsPrependText = startChars + " " + ("".PadRight(100, '=') + "\r\n" + startChars + " " + LineLimitNotice) + "\r\n\r\n" + startChars + " " + NoticeText.PurchaseLicenseAt() + ":\r\n" + startChars + " " + ProductDetails.GetOrderPage(_currentProductEnum) + "\r\n" + startChars + " " + ("".PadRight(100, '=')) + "\r\n\r\n";

            // Inserting at index 0 puts the banner ahead of everything already in the builder.
            output.Insert(0, ch2CommsPrependText);
        }

        // Appended on every call, so calling twice adds the trailer twice.
        string ch2CommsAppendText = "\r\n\r\n" + startChars + " " + ("".PadRight(100, '=') + "\r\n" + startChars + " " + NoticeText.ProducedByFreeEdition() + " of " + CurrentProductName + ".\r\n\r\n" + startChars + " " + NoticeText.PurchaseLicenseAt() + ":\r\n" + startChars + " " + ProductDetails.GetOrderPage(_currentProductEnum) + "\r\n" + startChars + " " + ("".PadRight(100, '=') + "\r\n"));

        output.Append(ch2CommsAppendText);
    }

    /// <summary>
    /// Uses the same banner layout as AddFreeEditionNotices but with fixed English text instead of
    /// NoticeText. It returns a string rather than changing a builder.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static string FreeEditionHeader
    {
        get
        {
            string startChars;
            if (ProductInfo.TargetIsPython)
            {
                startChars = "#";
            }
            else
            {
                startChars = TargetSyntax.CommentPrefix;
            }
            return startChars + " " + "".PadRight(100, '=') + "\r\n" + startChars + " Produced by the Free Edition of " + CurrentProductName + ".\r\n" + startChars + " Purchase a Premium Edition license at:\r\n" + startChars + " " + ProductDetails.GetOrderPage(_currentProductEnum) + "\r\n" + startChars + " " + "".PadRight(100, '=') + "\r\n\r\n";
        }
    }

    public static void SetPremiumEdition()
    {
        premiumEdition = true;
    }

    /// <summary>
    /// Null until the first Activate call after startup or after ResetActivation.
    /// </summary>
    private static DateTime? activationDate = null;

    public static DateTime? ActivationDate
    {
        get
        {
            return activationDate;
        }
        private set
        {
            activationDate = value;
        }
    }

    /// <summary>
    /// The ??= keeps the first activation time across repeated calls until ResetActivation clears
    /// it. DateTime.Now is local time.
    /// </summary>
    public static void Activate()
    {
        activated = true;
        activationDate ??= DateTime.Now;
    }

    private static bool premiumEdition = false;

    private static bool activated = false;

    /// <summary>
    /// True after either Activate or SetPremiumEdition. IsFreeEdition also requires Edition to be
    /// Premium.
    /// </summary>
    public static bool IsLicensed
    {
        get
        {
            return activated || premiumEdition;
        }
    }

    /// <summary>
    /// Only the label differs between Trial and other editions. ToLongDateString formats with the
    /// current culture.
    /// </summary>
    public static string VersionDateText => Edition == LicenseEdition.Trial ? "Version date: " + new DateTime(TheDateOfLastUpdate).ToLongDateString() : "Installed version date: " + new DateTime(TheDateOfLastUpdate).ToLongDateString();

    /// <summary>
    /// Any latest-version tick count later than the build ticks makes this true.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static bool IsNewerVersionInstalled
    {
        get
        {
            return UpdateInfo.LatestVersionTicks > TheDateOfLastUpdate;
        }
    }

    /// <summary>
    /// Trial editions always return false. Otherwise the latest version must be more than three
    /// days newer than the build. Exactly three days later gives false, because the comparison is
    /// strict.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public static bool IsRetainedVersion
    {
        get
        {
            if (Edition == LicenseEdition.Trial)
            {
                return false;
            }
            DateTime retentionDate = new DateTime(TheDateOfLastUpdate).AddDays(3);
            return UpdateInfo.LatestVersionTicks > retentionDate.Ticks;
        }
    }

    // Members that callers use under other names, and the run state: cancel flag, kind of application, edition.
    private static bool cancelRequested;

    /// <summary>
    /// The only setter for the flag besides Initialize. All the read-only aliases below return this
    /// same field.
    /// </summary>
    public static bool CancelRequested { get => cancelRequested; set => cancelRequested = value; }
    public static bool _g43 => cancelRequested;
    public static bool ExitRequested => cancelRequested;
    public static bool conversionCanceled => cancelRequested;
    public static bool appHasTerminated => cancelRequested;
    public static bool IsCancelled => cancelRequested;
    public static bool IsCanceled => cancelRequested;
    public static bool Cancelled => cancelRequested;
    public static bool Canceled => cancelRequested;
    public static bool Cancel => cancelRequested;
    public static bool ShouldCancel => cancelRequested;
    public static bool StopRequested => cancelRequested;
    public static bool StopConversionOccurring => cancelRequested;
    public static bool STOP_CONVERSION => cancelRequested;
    public static bool HaltExecutionDueToUnexpectedError => cancelRequested;
    public static bool IsErrorAbort => cancelRequested;
    public static bool cancelAllConversion => cancelRequested;
    public static bool IsCancellationRequested => cancelRequested;
    public static bool ThreadHasCanceled => cancelRequested;
    public static bool Aborter => cancelRequested;

    public static ApplicationKind Kind { get; private set; }

    /// <summary>
    /// Clears cancellation so a new run does not start already cancelled by a previous one.
    /// </summary>
    public static void Initialize(ApplicationKind kind = ApplicationKind.Desktop)
    {
        Kind = kind;
        cancelRequested = false;
    }

    // the console writes no conversion log
    public static bool NoConversionLog => Kind == ApplicationKind.Console;

    public static bool UseSourceLanguage { get; set; } = true; // the Java (source) types of variables are kept beside their C# types

    /// <summary>
    /// Snippet clears both flags. File sets only IsFileConversion. Project sets both flags.
    /// </summary>
    public static void SetConverterType(ConverterType converterType)
    {
        CodeInserter.IsFileConversion = converterType != ConverterType.Snippet;
        CodeInserter.IsProjectConversion = converterType == ConverterType.Project;
    }

    // only a licensed Premium Edition lifts the Free Edition limits
    public static bool IsFreeEdition => !(IsLicensed && Edition == LicenseEdition.Premium);

    /// <summary>
    /// Forwards to ProductInfo.TargetIsJava despite its parser-based name.
    /// </summary>
    public static bool IsJavaParser => ProductInfo.TargetIsJava;
    /// <summary>
    /// These aliases forward directly to the named members and add no logic.
    /// </summary>
    public static bool _g28 => IsCoreProduct;
    public static string _g33 => LineLimitNotice;
    internal static bool _g34(int lineCount) => ExceedsLineLimit(lineCount);
    internal static void _g35(System.Text.StringBuilder output) => AddFreeEditionNotices(output);
    public static string ElvaLin_g36 => FreeEditionHeader;

    public static string VersionText => CurrentProductVersion;
    public static long BuildTicks => TheDateOfLastUpdate;
    public static long BuildDateTicks => TheDateOfLastUpdate;
    public static DateTime BuildDate => DateOfLastUpdate;
    public static string VersionDate => VersionDateText;
    public static string UserBuildDateText => VersionDateText;

    /// <summary>
    /// Checks Linux first, then macOS, and treats any other platform as Windows. The enum shares
    /// its name with System.OperatingSystem, so the platform checks are fully qualified.
    /// </summary>
    public static OperatingSystem OperatingSystem => System.OperatingSystem.IsLinux() ? OperatingSystem.Linux : System.OperatingSystem.IsMacOS() ? OperatingSystem.MacOS : OperatingSystem.Windows;

    /// <summary>
    /// An empty string returns false. char.IsDigit accepts any Unicode decimal digit, while signs,
    /// spaces and separators fail. A null argument throws when Length is read.
    /// </summary>
    public static bool IsNumber(string text) => text.Length > 0 && text.All(char.IsDigit);
}


/// <summary>
/// Passed to Initialize. Console makes NoConversionLog true.
/// </summary>
public enum ApplicationKind
{
    Desktop,
    Console
}

/// <summary>
/// Passed to SetConverterType, which maps it onto the CodeInserter file and project flags.
/// </summary>
public enum ConverterType
{
    Snippet,
    File,
    Project
}

/// <summary>
/// Only the value returned by AppCore.OperatingSystem.
/// </summary>
public enum OperatingSystem
{
    Windows,
    Linux,
    MacOS
}

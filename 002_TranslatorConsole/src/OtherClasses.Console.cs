// The console's own classes of OtherClasses.cs (the folder preferences and the conversion messages);
// FileHelper and ConversionRecord are in the library (003 Store/OtherClasses.cs), shared with the desktop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Each property reads or writes one value in AppSettings under its own fixed key, and returns an
/// empty string, 0 or false when nothing is stored. Stored values are found by these key strings,
/// so changing a key loses whatever was kept under the old one.
/// </summary>
internal static class UserSettings
{
    private const string LastSaveSnippetDirKey = "last_save_snippet_dir";
    public static string LastSaveSnippetDir
    {
        get
        {
            return AppSettings.GetString(LastSaveSnippetDirKey, "");
        }

        set
        {
            AppSettings.SetString(LastSaveSnippetDirKey, value);
        }
    }

    private const string LastInsertFileDirKey = "last_insert_file_dir";
    public static string LastInsertFileDir
    {
        get
        {
            return AppSettings.GetString(LastInsertFileDirKey, "");
        }

        set
        {
            AppSettings.SetString(LastInsertFileDirKey, value);
        }
    }

    private const string LastOptionsFolderKey = "last_options_folder";
    public static string LastOptionsFolder
    {
        get
        {
            return AppSettings.GetString(LastOptionsFolderKey, "");
        }

        set
        {
            AppSettings.SetString(LastOptionsFolderKey, value);
        }
    }

    private const string LastSourceFolderKey = "last_source_folder";
    public static string LastSourceFolder
    {
        get
        {
            return AppSettings.GetString(LastSourceFolderKey, "");
        }

        set
        {
            AppSettings.SetString(LastSourceFolderKey, value);
        }
    }

    private const string LastTargetFolderKey = "last_target_folder";
    public static string LastTargetFolder
    {
        get
        {
            return AppSettings.GetString(LastTargetFolderKey, "");
        }

        set
        {
            AppSettings.SetString(LastTargetFolderKey, value);
        }
    }

    private const string PreferredHistorySortColumnKey = "preferred_history_sort_column";
    /// <summary>
    /// A column index, 0 when never stored.
    /// </summary>
    public static int PreferredHistorySortColumn
    {
        get
        {
            return AppSettings.GetInt(PreferredHistorySortColumnKey, 0);
        }

        set
        {
            AppSettings.SetInt(PreferredHistorySortColumnKey, value);
        }
    }

    private const string PreferHistorySortDescendingKey = "prefer_history_sort_descending";
    /// <summary>
    /// false, meaning not descending, when never stored.
    /// </summary>
    public static bool PreferHistorySortDescending
    {
        get
        {
            return AppSettings.GetBool(PreferHistorySortDescendingKey, false);
        }

        set
        {
            AppSettings.SetBool(PreferHistorySortDescendingKey, value);
        }
    }
}

internal static partial class ConversionMessages
{
    public static string ConvertingMessage
    {
        get
        {
            return "Code is being converted - please wait ...";
        }
    }

    public static string CancelledMessage
    {
        get
        {
            // Any non-null CurrentFile, even an empty one, is named in the message.
            if (ConversionState.CurrentFile is object)
            {
                return "The conversion was cancelled (while processing file: " + ConversionState.CurrentFile + ").";
            }

            return "The conversion was cancelled.";
        }
    }

    /// <summary>
    /// startTickCount is an earlier Environment.TickCount reading; a lineCount of zero or less
    /// gives the no-lines message.
    /// </summary>
    public static string GetCompletedMessage(int startTickCount, int lineCount)
    {
        if (lineCount > 0)
        {
            // Whole seconds by integer division: 2500 ms gives 2 and "in 2 seconds", 1500 ms gives
            // "in 1 second", and 800 ms gives 0, which leaves the time out. In the default
            // unchecked context the int subtraction wraps, so the difference stays correct across
            // TickCount's wrap for intervals under about 24.9 days.
            int x = (Environment.TickCount - startTickCount) / 1000;
            if (x == 0)
            {
                return "The conversion to " + LanguageNames.TargetLanguage + " is complete. " + AppCore.CurrentProductName + " converted " + lineCount.ToString() + " lines of code.";
            }
            else
            {
                return "The conversion to " + LanguageNames.TargetLanguage + " is complete. " + AppCore.CurrentProductName + " converted " + lineCount.ToString() + " lines of code in " + x.ToString() + (x > 1 ? " seconds" : " second") + ".";
            }
        }
        else
        {
            return "No lines of code were converted.";
        }
    }
}

/*
 * Keeps the converter's options in a per-product file in the app data folder and moves them
 * between that file, a temporary file and imported files. InitializeOptions has to run first: it
 * sets both file paths, then loads the saved file or falls back to defaults. Every load goes
 * through LoadOptions, which first copies the main file to a weekday backup and then hands the
 * text to OptionsSerializer.Parse. SaveTempOptions and RestoreTempOptions pair up to snapshot and
 * bring back the current options; the temp file is deleted once restored.
 */
using System;
using System.IO;
using System.Text;

static partial class OptionsFile
{
    public const string OptionsExtension = ".opt";

    private static string _optionsFileName;
    private static string _tempOptionsFileName;

    public static void InitializeOptions()
    {
        DebugLog.Write("+ InitializeOptions");

        // Slashes in the product name become spaces so it can serve as a file name. For example,
        // 'A/B' gives 'A B.opt'.
        var fileName = AppCore.CurrentProductName.Replace('/', ' ') + OptionsExtension;
        _optionsFileName = FileHelper.AppDataFolder + Path.DirectorySeparatorChar + fileName;
        PseudoMigration.DefaultsLoaded = true;
        _tempOptionsFileName = FileHelper.AppDataFolder + Path.DirectorySeparatorChar + "temp.opt";

        if (File.Exists(_optionsFileName))
            LoadOptions(_optionsFileName, out _);
        else
            OptionsSerializer.SetDefaults();

        DebugLog.Write("- InitializeOptions");
    }

    public static void SaveTempOptions()
    {
        SaveOptions(_tempOptionsFileName);
    }

    public static void RestoreTempOptions()
    {
        if (File.Exists(_tempOptionsFileName))
        {
            LoadOptions(_tempOptionsFileName, out _);
            File.Delete(_tempOptionsFileName);
        }
    }

    public static bool ImportOptions(string fileName)
    {
        // Short-circuits, so a missing file or one not ending in .opt (in any case) is never read.
        return File.Exists(fileName) && TextHelper.EndsWith(fileName.ToLower(), OptionsExtension) && LoadOptions(fileName, out _);
    }

    public static void SaveOptions()
    {
        FileHelper.WriteAllText(_optionsFileName, OptionsSerializer.OptionsText, Encoding.UTF8);
    }

    public static void SaveOptions(string fileName)
    {
        FileHelper.WriteAllText(fileName, OptionsSerializer.OptionsText, Encoding.UTF8);
    }

    /// <summary>
    /// An empty name returns false without reading anything or making a backup. Otherwise the
    /// result and optionsChanged both come from Parse.
    /// </summary>
    public static bool LoadOptions(string fileName, out bool optionsChanged)
    {
        optionsChanged = false;
        if (fileName.Length > 0)
        {
            MakeOptionsFileBackup();
            FileHelper.ReadAllText(fileName, out var optionsText);
            return OptionsSerializer.Parse(optionsText, ref optionsChanged);
        }

        return false;
    }

    private static void MakeOptionsFileBackup()
    {
        DebugLog.Write("+ MakeOptionsFileBackup");

        if (File.Exists(_optionsFileName))
        {
            // The weekday goes before the extension, so 'X.opt' becomes 'X - Monday.opt'. Because
            // the copy overwrites, at most seven backups exist and each is replaced a week later.
            var backupFileName = _optionsFileName.Replace(OptionsExtension, " - " + DateTime.Now.DayOfWeek + OptionsExtension);
            File.Copy(_optionsFileName, backupFileName, true);
        }

        DebugLog.Write("- MakeOptionsFileBackup");
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal static class DorbevoCopyright
{
    public static void SaveMigratedFile(CopyrightRemover copyrightRemover)
    {
        // Each item's text is written to its SourcePath in its own Encoding; ConvertFolderAsync
        // fills SourcePath with a path under the target folder.
        foreach (MoveMeMigratedFileItem item in copyrightRemover.MigratedFiles)
        {
            FileIO.saveFileFromString(item.SourcePath, item.Original, item.Encoding);
        }
    }

    // the helper class the converted code calls (RectangularArrays): written beside the converted files when they use it
    public static void SaveHelperFiles(string targetFolder, Encoding encoding)
    {
        string helperClass = Rectangular_Array_Methods.GetFileContents;
        // An empty helper text writes nothing, so no helper file appears in the target folder.
        if (helperClass.Length > 0)
            FileIO.saveFileFromString(Path.Combine(targetFolder, Rectangular_Array_Methods.GetHelperFilenameWithExtension), helperClass, encoding);
    }

    /// <summary>
    /// Returns false for each early failure below and for cancellation, and otherwise true only
    /// when the remover reported at least one warning, so false alone does not tell a failure from
    /// a warning-free run.
    /// </summary>
    public static async System.Threading.Tasks.Task<bool> ConvertFolderAsync(string sourceFolderName, string targetFolderName,
        bool aspect, bool unused = false)
    {
        // An empty name is rejected before Directory.Exists is checked, so the two cases get
        // different messages.
        if (sourceFolderName.Length == 0)
        {
            Console.WriteLine("No folder was specified for the " + PseudoMigration.inputFileDescription + " source files.");
            return false;
        }
        if (!Directory.Exists(sourceFolderName))
        {
            Console.WriteLine("The " + PseudoMigration.inputFileDescription + " source folder specified was not found.");
            return false;
        }

        if (!FileIO.ensureInputAndOutputFolders(targetFolderName, sourceFolderName, out string errorMessage))
        {
            Console.WriteLine(errorMessage);
            return false;
        }

        Statistics.initialize();

        AdcCatalog.LoadCore();

        List<string> filesToBeProcessed = new List<string>();
        // The pattern is '*' followed by the input extension, e.g. '*.java' when that extension is
        // '.java'.
        FileIO.getFilesInFolderStartingWithWildcard(sourceFolderName, "*" + PseudoMigration.inputFileExtension, filesToBeProcessed);
        if (filesToBeProcessed.Count == 0)
        {
            Console.WriteLine("No " + PseudoMigration.inputFileDescription + " source files were found in the folder specified.");
            return false;
        }

        List<string> obsoleteFiles = new List<string>();
        // The list is gathered before any output is written and is used only after saving, when
        // removeObsoleteFilesInFolder deletes those entries from the target folder.
        FileIO.getObsoleteFilesInFolder(sourceFolderName, targetFolderName, sourceFolderName, targetFolderName, obsoleteFiles);

        CopyrightRemover copyrightRemover = new CopyrightRemover(filesToBeProcessed, sourceFolderName, targetFolderName);
        copyrightRemover.SetProgress(new Progress<string>(ConsoleCommon.SetPass));
        // RunAsync runs on a thread-pool thread; progress strings reach ConsoleCommon.SetPass
        // through Progress<string>, which posts to the synchronization context captured here, or
        // to the thread pool when there is none, as in a plain console app.
        await System.Threading.Tasks.Task.Run(copyrightRemover.RunAsync);

        // A cancellation returns before anything is saved, so no files are written, no obsolete
        // files removed and no history recorded.
        if (AppCore.conversionCanceled)
        {
            return false;
        }

        int warningsGenerated = copyrightRemover.WarningCount;

        foreach (FileUpgradeDataCopyright.FileResult fileResult in FileUpgradeDataCopyright.Files)
        {
            // Each result gets a fresh UTF-8 encoding whose BOM follows the user setting, and its
            // path is the stripped file path joined under the target folder.
            copyrightRemover.MigratedFiles.Add(new MoveMeMigratedFileItem(fileResult.Original, new UTF8Encoding(DorbevoUser.IncludeUTF8BOM), Path.Combine(targetFolderName, fileResult.StrippedFilePath)));
        }

        SaveMigratedFile(copyrightRemover);
        SaveHelperFiles(targetFolderName, new UTF8Encoding(DorbevoUser.IncludeUTF8BOM));

        FileIO.removeObsoleteFilesInFolder(targetFolderName, obsoleteFiles);

        if (Options.soleInstance.copyFoldersAndFilesWithoutTranslation)
        {
            FileIO.copyFoldersAndFilesWithoutTranslation(sourceFolderName, targetFolderName, filesToBeProcessed);
        }

        Console.WriteLine(Statistics.Report);

        int noteCount = 0;
        int warningCount = 0;
        int taskCount = 0;
        // The counters start at zero and are filled through ref, then stored as one history entry
        // for this source and target pair.
        Statistics.IncrementUserStatistics(ref noteCount, ref warningCount, ref taskCount);
        DorbevoUser.AddVisibleConversionHistory(sourceFolderName, targetFolderName, noteCount, warningCount, taskCount);

        return warningsGenerated > 0;
    }
}

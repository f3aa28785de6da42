/*
 * Loads, saves, backs up and restores the converter's options file, and drives conversion of a
 * whole source folder into a target folder. PerformConversionAsync checks its inputs and collects
 * the source files. It then runs ConversionLogic.DoTheWork on a background task, and afterwards
 * writes every ExportFile it collected, including per-source comment files. Each WorkingFile keeps
 * its file's intermediate text in a temporary file beside the converted file's path, between the
 * conversion pass and the later passes. ConversionStatus.PerformingConversion is shared state:
 * each DoTheWork sets it while it runs, and PerformConversionAsync refuses to start while it is
 * set.
 */
namespace Avalonia.Controls.CalnoTia.CodeConverter;

using Dorbevo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

#nullable disable

/// <summary>
/// Static holder of the options file paths. InitializeOptions must run first, because the other
/// members use the paths it sets.
/// </summary>
internal static class OptionsFileManager
{
    /// <summary>
    /// Suffix used to build the options file name, to recognise options files in
    /// ConvertWithOptionsFile, and to form the weekday backup name.
    /// </summary>
    public const string OptionsFile = ".opt";

    /// <summary>
    /// Full path of the main options file, set by InitializeOptions and read by ExportOptionsFile()
    /// and MakeOptionsFileBackup.
    /// </summary>
    private static string _optionsFilePath;
    /// <summary>
    /// Path of the temporary options snapshot, in the same settings folder as the main file.
    /// </summary>
    private static string OptionsTempFilePath;

    //--------------------------------------------------------------------------------------------------------------------

    public static void InitializeOptions()
    {
        Logging.LogLine("+ InitializeOptions");

        // Slashes in the product name become spaces so the name is usable as a file name, e.g.
        // "A/B" gives "A B.opt".
        var _optionsFileName = AppCore.CurrentProductName.Replace('/', ' ') + OptionsFile;
        // The path is assigned before the import below, because ImportOptionsFile calls
        // MakeOptionsFileBackup, which reads this field.
        _optionsFilePath = FileNameManipulations.SettingsFolder + Path.DirectorySeparatorChar + _optionsFileName;
        PseudoMigration.DefaultsLoaded = true;
        OptionsTempFilePath = FileNameManipulations.SettingsFolder + Path.DirectorySeparatorChar + "temp.opt";

        // With no saved file, the options list is filled by OptionsList.InitializeOptionsList
        // instead of being parsed from disk.
        if (File.Exists(_optionsFilePath))
        {
            ImportOptionsFile(_optionsFilePath, out _);
        }
        else
        {
            OptionsList.InitializeOptionsList();
        }

        Logging.LogLine("- InitializeOptions");
    }

    //--------------------------------------------------------------------------------------------------------------------

    public static void SaveTempOptionsFile()
    {
        // Writes the current options to the temp path so a later DeleteTempOptionsFile can restore
        // them.
        ExportOptionsFile(OptionsTempFilePath);
    }

    public static void DeleteTempOptionsFile()
    {
        // The snapshot is imported before it is deleted, so the options return to what
        // SaveTempOptionsFile recorded. With no snapshot on disk nothing changes.
        if (File.Exists(OptionsTempFilePath))
        {
            ImportOptionsFile(OptionsTempFilePath, out _);
            File.Delete(OptionsTempFilePath);
        }
    }

    public static bool ConvertWithOptionsFile(string fileName)
    {
        // The && chain short-circuits: the import runs only for an existing file whose lower-cased
        // name ends with the options suffix, so "X.OPT" is accepted too. The result is the
        // import's return value.
        return File.Exists(fileName) &&
               StringHelperClass.EndsWith(fileName.ToLower(), OptionsFile) &&
               ImportOptionsFile(fileName, out _);
    }

    //--------------------------------------------------------------------------------------------------------------------
    // Export and Import Options:
    //--------------------------------------------------------------------------------------------------------------------
    public static void ExportOptionsFile()
    {
        // Persists the current options to the main options path set during InitializeOptions.
        FileNameManipulations.WriteFile(_optionsFilePath, OptionsList.OptionsFileContents, Encoding.UTF8);
    }

    public static void ExportOptionsFile(string fileName)
    {
        // Same export, but to a caller-chosen path; SaveTempOptionsFile uses it for the snapshot.
        FileNameManipulations.WriteFile(fileName, OptionsList.OptionsFileContents, Encoding.UTF8);
    }

    /// <summary>
    /// Returns the parser's result. parseResult is set to false first and may then be updated by
    /// ParseExportedOptionsFile through its ref parameter. An empty file name returns false without
    /// touching any file.
    /// </summary>
    public static bool ImportOptionsFile(string fileName, out bool parseResult)
    {
        parseResult = false;

        if (fileName.Length > 0)
        {
            // Every import, including the one at startup, first copies the current main options
            // file to a backup, so the settings before the import can be recovered.
            MakeOptionsFileBackup();

            FileNameManipulations.ReadAllText(fileName, out string optionsFileContents);
            return OptionsList.ParseExportedOptionsFile(optionsFileContents, ref parseResult);
        }

        return false;
    }

    /// <summary>
    /// Copies the main options file to a name that carries the current weekday, e.g. "P.opt"
    /// becomes "P - Monday.opt". Because overwrite is true, at most one backup exists per weekday,
    /// and each is replaced a week later.
    /// </summary>
    public static void MakeOptionsFileBackup()
    {
        Logging.LogLine("+ MakeOptionsFileBackup");

        // Nothing is copied when the main options file does not exist yet.
        if (File.Exists(_optionsFilePath))
        {
            var backupOptionsFilePath = _optionsFilePath.Replace(OptionsFile, " - " + DateTime.Now.DayOfWeek + OptionsFile);

            File.Copy(_optionsFilePath, backupOptionsFilePath, overwrite: true);
        }

        Logging.LogLine("- MakeOptionsFileBackup");
    }
}
//**********************************************************************************************************************

public sealed class ExportFile
{
    /// <summary>
    /// Immutable record of one output file: its target path, its text and the encoding used to
    /// write it. CreateConvertedFiles writes each one.
    /// </summary>
    public string ConvertedFileName { get; private set; }
    public Encoding FileEncoding { get; private set; }
    public string CreatedContent { get; private set; }

    public ExportFile(string createdContent, Encoding fileEncoding, string convertedFileName)
    {
        CreatedContent = createdContent;
        ConvertedFileName = convertedFileName;
        FileEncoding = fileEncoding;
    }
}

//**********************************************************************************************************************

internal static class ProjectConversion // Logic to support converting a whole project
{
    /// <summary>
    /// Writes every collected ExportFile to disk in list order, each with its own encoding.
    /// </summary>
    public static void CreateConvertedFiles(ConversionLogic conversionLogic)
    {
        foreach (var exportFile in conversionLogic.ExportFiles)
        {
            FileNameManipulations.WriteFile(exportFile.ConvertedFileName, exportFile.CreatedContent, exportFile.FileEncoding);
        }
    }

    /// <summary>
    /// Returns help text for the folder converter. The language-direction checks are tried in order
    /// and the first true one wins; if none holds, a generic folder-only text is returned.
    /// </summary>
    public static string FolderConverterToolTipText {
        get {
            if (LanguageInfo.CurrentLanguageIsVB2CS)
            {
                return "The Project & Folder Converter tab allows you to convert all VB code within a project, solution, or folder. Once the conversion is finished, you can then view Instant C# comments, compare converted code files to original code files, and view the new project or solution folder.\n" +
                "\n" +
                "The folder conversion option allows you to convert all VB code within a folder hierarchy.\n" +
                "\n" +
                "The Conversion History listview displays previously converted projects and allows you view remaining Instant C# comments and view the project folder.\n" +
                "\n" +
                "Project conversions will never copy the bin, obj, or vs folders.\n" +
                "\n" +
                "Project conversions will never copy assemblies from outside of the project folder. Any assembly dlls outside of the original project folder that you also want in the converted project folder need to be copied manually.\n" +
                "\n" +
                "Project conversions never produce auto-generated files, such as the Resources.Designer.cs or Settings.Designer.cs files. For .NET Core projects, these should be automatically re-generated (may require saving the resources or settings), but for .NET Framework projects, after conversion you will need to right-click on the 'Settings.settings' file within Visual Studio and select 'Run Custom Tool' to force auto-generation of the Settings.Designer.cs code file. Similarly, you will need to right-click on the 'Resources.resx' file within Visual Studio and select 'Run Custom Tool' to force auto-generation of the Resources.Designer.cs file.";
            }
            else if (LanguageInfo.CurrentLanguageIsCS2VB)
            {
                return "The Project & Folder Converter tab allows you to convert all C# code within a project, solution, or folder. Once the conversion is finished, you can then view Instant VB comments, compare converted code files to original code files, and view the new project or solution folder.\n" +
                "\n" +
                "The folder conversion option allows you to convert all C# code within a folder hierarchy.\n" +
                "\n" +
                "The Conversion History listview displays previously converted projects and allows you to view remaining Instant VB comments and view the project folder.\n" +
                "\n" +
                "Project conversions will never copy the bin, obj, or vs folders.\n" +
                "\n" +
                "Project conversions will never copy assemblies from outside of the project folder. Any assembly dlls outside of the original project folder that you also want in the converted project folder need to be copied manually.\n" +
                "\n" +
                "Project conversions never produce auto-generated files, such as the Resources.Designer.vb or Settings.Designer.vb files. For .NET Core projects, these should be automatically re-generated (may require saving the resources or settings), but for .NET Framework projects, after conversion you will need to right-click on the 'Settings.settings' file within Visual Studio and select 'Run Custom Tool' to force auto-generation of the Settings.Designer.vb code file. Similarly, you will need to right-click on the 'Resources.resx' file within Visual Studio and select 'Run Custom Tool' to force auto-generation of the Resources.Designer.vb file.";
            }
            else if (LanguageInfo.CurrentLanguageIsCS2Java)
            {
                return "The Project & Folder Converter tab allows you to convert all C# code within a project or folder. Once the files are converted, you can then view C# to Java Converter comments, compare converted code files to original code files, and view the converted code folder.\n" +
                "\n" +
                "The Conversion History listview displays previously converted sources and allows you to view remaining C# to Java Converter comments and view the converted code folder.\n" +
                "\n" +
                "Note that due to the lack of similarity between C# and Java project types and project files, C# to Java Converter does not generate Java project files. You need to assemble the resulting .java files generated by C# to Java Converter into a new Java project.";
            }
            else if (LanguageInfo.CurrentLanguageIsCS2Cpp)
            {
                return "The Project & Folder Converter tab allows you to convert all C# code within a project or folder. Once the files are converted, you can then view C# to C++ Converter comments, compare converted code files to original code files, and view the converted code folder.\n" +
                "\n" +
                "The Conversion History listview displays previously converted sources and allows you to view remaining C# to C++ Converter comments and view the converted code folder.\n" +
                "\n" +
                "Note that due to the lack of similarity between C# and C++ project types and project files, C# to C++ Converter does not generate C++ project files. You need to assemble the resulting header and .cpp files generated by C# to C++ Converter.\n" +
                "\n" +
                "The default output of the conversion is the traditional .h and .cpp file separation, but you can select the option of outputting to just header files (with combined declaration and implementation details).";
            }
            else if (LanguageInfo.CurrentLanguageIsCS2Python)
            {
                return "The Project & Folder Converter tab allows you to convert all C# code within a project or folder. Once the files are converted, you can then view C# to Python Converter comments, compare converted code files to original code files, and view the converted code folder.\n" +
                "\n" +
                "The Conversion History listview displays previously converted sources and allows you to view remaining C# to Python Converter comments and view the converted code folder.";
            }
            else
            {
                return "The Folder Converter tab allows you to convert all code within a folder. Once the files are converted, you can then view converter comments, compare converted code files to original code files, and view the converted code folder.\n" +
                "\n" +
                "The Conversion History listview displays previously converted sources and allows you to view remaining converter comments and view the converted code folder.";
            }
        }
    }

    /// <summary>
    /// Returns true only when the conversion finished, was not cancelled, and converted a count
    /// above zero. Each failed check shows a message, moves focus to the relevant field where there
    /// is one, and returns false.
    /// </summary>
    public static async Task<bool> PerformConversionAsync(string source, string target, bool hideResultMessage, bool runTests = false)
    {
        // Only one conversion may run at a time, because DoTheWork sets this shared flag for its
        // whole run.
        if (ConversionStatus.PerformingConversion)
        {
            await MainWindow.ShowMessageAsync(CommonStrings.ConversionInProgress);

            return false;
        }

        if (source.Length == 0)
        {
            await MainWindow.ShowMessageAsync("Select a folder for the " + LanguageInfo.SourceLanguageName + " source files.");

            MainWindow.FolderConverter.FocusOnFolderSource();

            return false;
        }
        else if (!Directory.Exists(source))
        {
            await MainWindow.ShowMessageAsync("The " + LanguageInfo.SourceLanguageName + " source folder specified was not found.");

            MainWindow.FolderConverter.FocusOnFolderSource();

            return false;
        }

        // IsValidTargetFolder supplies the message shown to the user when the target is rejected.
        if (!FileNameManipulations.IsValidTargetFolder(target, source, out string targetFolderMessage))
        {
            await MainWindow.ShowMessageAsync(targetFolderMessage);

            MainWindow.FolderConverter.FocusOnTarget();

            return false;
        }

        // Everything after the checks runs inside try/finally, so the folder conversion control is
        // re-enabled on every path, including the early return when no files are found and any
        // exception.
        try
        {
            MainWindow.FolderConverter.FolderConversionEnabled = false;

            // Start tick count, later passed to ConvertedFileCount along with the converted count
            // for the result message.
            var startTimeInMilliSeconds = Environment.TickCount;

            ConversionHistory.CurrentProjectTarget = target;
            ConversionHistory.CurrentProjectSource = source;

            // Clear data for next conversion
            AppCore.CancelRequested = false;
            // Statistics and conversion data are reset before any file is read, so counts from an
            // earlier run do not leak into this one's history entry.
            Statistics.InitializeStatistics();
            ConversionData.Reset();

            var originalFiles = new List<string>();
            var origFolders = new List<string>();

            // Recursively collects files matching the source extension into originalFiles; this
            // list decides which files are converted.
            FileNameManipulations.FolderSearch(source, "*" + LanguageInfo.SourceExtension, originalFiles);

            if (originalFiles.Count == 0)
            {
                await MainWindow.ShowMessageAsync("No " + LanguageInfo.SourceLanguageName + " source files were found in the folder specified.");

                MainWindow.FolderConverter.FocusOnFolderSource();

                return false;
            }

            // origFolders is filled from the source hierarchy here and handed to
            // CreateNewSubFolders after the files are written.
            FileNameManipulations.GetSubFolders(source, target, source, target, origFolders);

            var conversionLogic = new ConversionLogic(originalFiles, source, target);

            // In test runs the work runs on a background task with no dialog. Otherwise the wait
            // dialog owns the run and is shown modally over the folder converter until the task
            // completes.
            if (runTests)
            {
                await Task.Run(conversionLogic.DoTheWork);
            }
            else
            {
                await new winWait("Converting...", "", true, async () => await Task.Run(conversionLogic.DoTheWork)).ShowDialog(MainWindow.FolderConverter);
            }

            // On cancel nothing is written: DoTheWork has already deleted its temp files, and the
            // collected ExportFiles are dropped.
            if (AppCore.IsCancelled)
            {
                CSTranslatorLog.WriteMostRecentLogs();
                await MainWindow.ShowMessageAsync(CommonStrings.ConversionCancelled);

                return false;
            }
            else
            {
                // GeneratedFilesCount is the sum of the nodesConverted counts from each file's
                // conversion pass, not a count of files.
                var convertedCount = conversionLogic.GeneratedFilesCount;

                foreach (var comments in ProgramComments.CommentsForAllSourceFiles)
                {
                    // One extra UTF-8 output per source file's comments, written to the target
                    // folder root. Whether it has a byte order mark follows
                    // ProgramSettings.UseUtf8Bom.
                    conversionLogic.ExportFiles.Add(new ExportFile(comments.ProgramCommentsContent, new UTF8Encoding(ProgramSettings.UseUtf8Bom), Path.Combine(target, comments.ProgramCommentsFileName)));
                }

                // Writes the converted files and comment files together, after the conversion run
                // has completed without cancellation.
                ProjectConversion.CreateConvertedFiles(conversionLogic);

                FileNameManipulations.CreateNewSubFolders(target, origFolders);

                if (Options.ProjectOptions.CopyNugets)
                {
                    // Optional step controlled by the CopyNugets project option. It receives the
                    // original file list as well as both folders.
                    FileNameManipulations.CopyNugetFiles(source, target, originalFiles);
                }

                if (!hideResultMessage)
                {
                    await MainWindow.ShowMessageAsync(CommonStrings.ConvertedFileCount(startTimeInMilliSeconds, convertedCount));
                }

                int fileCount = 0, lineCount = 0, commentCount = 0;
                // The totals are read after CreateConvertedFiles; ConversionLogic added each
                // converted file's final text to Statistics as it was produced.
                Statistics.GetStatistics(ref fileCount, ref lineCount, ref commentCount);
                ProgramSettings.AddConversionHistoryEntry(source, target, fileCount, lineCount, commentCount);

                // The flag is cleared before the dialog is shown, so the free-edition notice
                // appears at most once while the flag stays false.
                if (convertedCount > 0 && ConversionStatus.IsFreeEdition && ConversionStatus.ShowFreeEditionNag)
                {
                    ConversionStatus.ShowFreeEditionNag = false;
                    await new winFreeEditionNag().ShowDialog((Window)MainWindow.FolderConverter);
                }

                return convertedCount > 0;
            }
        }
        finally
        {
            MainWindow.FolderConverter.FolderConversionEnabled = true;
        }
    }
}
//**********************************************************************************************************************

internal sealed class WorkingFile
{
    /// <summary>
    /// Path of this file's temporary copy. It is set only when the converted file name contains a
    /// dot after its last separator; otherwise it stays null.
    /// </summary>
    private readonly string _tempFilePath;
    /// <summary>
    /// False until SetCreatedContent is first called. It decides whether CreatedContent reads the
    /// original source or the temporary copy.
    /// </summary>
    private bool _hasTempContent;

    public string FileName { get; }
    public string ConvertedFileName { get; }
    public string ShortFileName { get; }
    public string ShortConvertedFileName { get; }
    public string DisplayName { get; }
    public Encoding FileEncoding { get; private set; }

    public WorkingFile(string fileName, string convertedFileName)
    {
        FileName = fileName;
        DisplayName = fileName;
        ConvertedFileName = convertedFileName;
        ShortFileName = Path.GetFileName(fileName);
        ShortConvertedFileName = Path.GetFileName(convertedFileName);

        // separatorIndex + 1 marks where the bare file name begins within the converted path.
        var separatorIndex = StringHelperClass.LastIndexOfSeparator(convertedFileName, -1);
        var convertedNameOnly = convertedFileName.Substring(separatorIndex + 1);
        var dotIndex = convertedNameOnly.LastIndexOf('.');
        if (dotIndex > -1)
        {
            // The temp file sits beside the converted file and drops the extension. For example,
            // "out\Form1.cs" gives "out\ConverterTemp_Form1.tmp".
            _tempFilePath = convertedFileName.Substring(0, separatorIndex + 1) + "ConverterTemp_" + convertedNameOnly.Substring(0, dotIndex) + ".tmp";
        }
    }

    /// <summary>
    /// Each read goes to disk. Before any SetCreatedContent it reads the original source file and
    /// records its encoding; after that it reads the temp file, and returns "" if the temp file has
    /// gone.
    /// </summary>
    public string CreatedContent
    {
        get
        {
            string content;
            if (!_hasTempContent)
            {
                // This first read is the only place FileEncoding is set. It must happen before the
                // first SetCreatedContent, which writes with that encoding.
                FileNameManipulations.ReadFile(FileName, out content, out Encoding encoding);
                FileEncoding = encoding;
            }
            else if (File.Exists(_tempFilePath))
            {
                FileNameManipulations.ReadFile(_tempFilePath, out content);
            }
            else
            {
                content = "";
            }

            return content;
        }
    }

    /// <summary>
    /// Replaces the file's working text by writing it to the temp file. From then on CreatedContent
    /// returns this text rather than the original source.
    /// </summary>
    public void SetCreatedContent(string content)
    {
        _hasTempContent = true;
        FileNameManipulations.WriteFile(_tempFilePath, content, FileEncoding);
    }

    /// <summary>
    /// Removes the temp copy if it exists. DoTheWork calls this for every file in its finally
    /// block, whether the run finished, was cancelled or threw.
    /// </summary>
    public void DeleteTempFileWithContent()
    {
        if (File.Exists(_tempFilePath))
        {
            File.Delete(_tempFilePath);
        }
    }
}
//**********************************************************************************************************************

internal sealed class ConversionLogic
{
    /// <summary>
    /// Accumulates nodesConverted from the conversion pass over all files. PerformConversionAsync
    /// uses it as the converted count.
    /// </summary>
    public int GeneratedFilesCount { get; private set; }

    private readonly List<WorkingFile> _workingFiles = new List<WorkingFile>();

    /// <summary>
    /// Output files gathered by the last pass of DoTheWork. PerformConversionAsync appends the
    /// comment files and then writes them all.
    /// </summary>
    public List<ExportFile> ExportFiles { get; } = new List<ExportFile>();

    /// <summary>
    /// Maps each source path to its target path by replacing the source folder with the target
    /// folder. A trailing source extension is then swapped for the target one: with source
    /// "C:\src", target "C:\out" and extensions ".vb" to ".cs", "C:\src\a\b.vb" becomes
    /// "C:\out\a\b.cs".
    /// </summary>
    public ConversionLogic(IReadOnlyList<string> workingFileNames, string source, string target)
    {
        for (var i = 0; i < workingFileNames.Count; i++)
        {
            var convertedFileName = StringFunctions.ReplaceString(workingFileNames[i], source, target, false, true);
            if (StringFunctions.IsMatchEndingAt(convertedFileName, convertedFileName.Length - 1, LanguageInfo.SourceExtension, false, false))
            {
                convertedFileName = convertedFileName.Substring(0, convertedFileName.Length - LanguageInfo.SourceExtension.Length) + LanguageInfo.TargetExtension;
            }

            _workingFiles.Add(new WorkingFile(workingFileNames[i], convertedFileName));
        }
    }

    /// <summary>
    /// Runs a series of passes, each over every file before the next pass starts. Each later step
    /// therefore sees all files after the previous step, not just the current one. Cancellation is
    /// checked before each file in every pass; a return there still runs the finally block.
    /// </summary>
    public async Task DoTheWork()
    {
        // Shared flag checked by PerformConversionAsync to refuse a second run; the finally block
        // clears it.
        ConversionStatus.PerformingConversion = true;

        try
        {
            foreach (var workingFile in _workingFiles)
            {
                if (AppCore.IsCancelled)
                {
                    return;
                }

                // Published so the wait dialog or other observers can show which file is in
                // progress.
                ConversionStatus.CurrentlyConvertingFile = workingFile.DisplayName;

                // First pass: converts each file's original text and stores the result in its temp
                // file, which also fixes FileEncoding from the original read.
                var returnData = SharedLogic.PerformConversion(workingFile.CreatedContent, out int nodesConverted, false, false, workingFile.ShortFileName, false);
                GeneratedFilesCount += nodesConverted;
                workingFile.SetCreatedContent(returnData);
            }

            foreach (var workingFile in _workingFiles)
            {
                if (AppCore.IsCancelled)
                {
                    return;
                }

                ConversionStatus.CurrentlyConvertingFile = workingFile.DisplayName;
                // The post-processing passes below read each file's current text. Their results
                // are not stored back here; only the conversion pass and the comment-out pass call
                // SetCreatedContent.
                PostProcessing.DoPerFileConversions(workingFile.CreatedContent, PostProcessingStep.NullableValueTypes, false, workingFile.ShortConvertedFileName);
            }

            foreach (var workingFile in _workingFiles)
            {
                if (AppCore.IsCancelled)
                {
                    return;
                }

                ConversionStatus.CurrentlyConvertingFile = workingFile.DisplayName;
                PostProcessing.DoPerFileConversions(workingFile.CreatedContent, PostProcessingStep.Attributes, false, workingFile.ShortConvertedFileName);
            }

            foreach (var workingFile in _workingFiles)
            {
                if (AppCore.IsCancelled)
                {
                    return;
                }

                ConversionStatus.CurrentlyConvertingFile = workingFile.DisplayName;
                PostProcessing.DoPerFileConversions(workingFile.CreatedContent, PostProcessingStep.Validations, false, workingFile.ShortConvertedFileName);
            }

            foreach (var workingFile in _workingFiles)
            {
                if (AppCore.IsCancelled)
                {
                    return;
                }

                ConversionStatus.CurrentlyConvertingFile = workingFile.DisplayName;
                PostProcessing.DoPerFileConversions(workingFile.CreatedContent, PostProcessingStep.Normalizations, false, workingFile.ShortConvertedFileName);
            }

            foreach (var workingFile in _workingFiles)
            {
                if (AppCore.IsCancelled)
                {
                    return;
                }

                ConversionStatus.CurrentlyConvertingFile = workingFile.DisplayName;
                PostProcessing.DoPerFileConversions(workingFile.CreatedContent, PostProcessingStep.Unknowns, false, workingFile.ShortConvertedFileName);
            }

            foreach (var workingFile in _workingFiles)
            {
                if (AppCore.IsCancelled)
                {
                    return;
                }

                ConversionStatus.CurrentlyConvertingFile = workingFile.DisplayName;
                PostProcessing.DoPerFileConversions(workingFile.CreatedContent, PostProcessingStep.Cleanup, false, workingFile.ShortConvertedFileName);
            }

            foreach (var workingFile in _workingFiles)
            {
                if (AppCore.IsCancelled)
                {
                    return;
                }

                ConversionStatus.CurrentlyConvertingFile = workingFile.DisplayName;

                // Yields briefly before each file in this pass; this await makes the method
                // asynchronous.
                await Task.Delay(5);

                // Rewrites each file's working text with the comment-out result, so the final
                // comment pass reads this version.
                workingFile.SetCreatedContent(CommentOutUnconvertedCode.DoPerFileConversions(workingFile.CreatedContent, false, false, false, workingFile.ShortConvertedFileName));
            }

            foreach (var workingFile in _workingFiles)
            {
                if (AppCore.IsCancelled)
                {
                    return;
                }

                ConversionStatus.CurrentlyConvertingFile = workingFile.DisplayName;

                // Last pass: processes comments, trims leading line breaks, records the text in
                // Statistics, and queues it for writing with the original file's encoding and the
                // target path.
                var returnData = CommentProcessing.ProcessComments(workingFile.CreatedContent, workingFile.ShortConvertedFileName, false).TrimStart('\n', '\r');
                Statistics.Add(returnData);
                ExportFiles.Add(new ExportFile(returnData, workingFile.FileEncoding, workingFile.ConvertedFileName));
            }
        }
        finally
        {
            // Runs on success, cancel or exception, so the in-progress flag and current-file name
            // never stay set after the run.
            ConversionStatus.PerformingConversion = false;
            ConversionStatus.CurrentlyConvertingFile = null;

            // Every temp file is removed here. Once this block has run, CreatedContent would
            // return "" for converted files, so ExportFiles holds the only copy of the final text.
            foreach (var workingFile in _workingFiles)
            {
                workingFile.DeleteTempFileWithContent();
            }
        }
    }
}
//**********************************************************************************************************************

internal sealed class WorkingFiles
{
    /// <summary>
    /// Single-snippet counterpart of ConversionLogic: it converts one in-memory source string with
    /// no files on disk.
    /// </summary>
    private readonly string _sourceCode;
    private readonly bool _ignoreComments;
    private readonly string _fileName;

    public string CreatedContent { get; private set; } = "";

    public WorkingFiles(string sourceCode, bool ignoreComments, string fileName)
    {
        _sourceCode = sourceCode;
        _ignoreComments = ignoreComments;
        _fileName = fileName;
    }

    /// <summary>
    /// Sets the same shared in-progress flag as the folder conversion for the length of the snippet
    /// conversion. CreatedContent stays "" if Convert throws.
    /// </summary>
    public void DoTheWork()
    {
        ConversionStatus.PerformingConversion = true;
        try
        {
            // the one snippet conversion (the console's, in the library)
            var snippetConversion = new SnippetConversionLogic(_sourceCode, _ignoreComments, _fileName);
            snippetConversion.Convert();
            CreatedContent = snippetConversion.ConvertedCode;
        }
        finally
        {
            ConversionStatus.PerformingConversion = false;
        }
    }
}

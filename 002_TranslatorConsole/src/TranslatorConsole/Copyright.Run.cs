using System.Collections.Generic;
using System.Threading.Tasks;

// The folder conversion run (CopyrightRemover): converts the files, then hands the results to FileUpgradeDataCopyright.Files
// and counts the notes, warnings and tasks of the converted files.
partial class MultipleFileConversionLogic
{
    public List<MoveMeMigratedFileItem> MigratedFiles { get; } = [];

    public int WarningCount { get; private set; }

    public async Task RunAsync()
    {
        FileUpgradeDataCopyright.Files.Clear();
        await ProcessFilesAsync();

        foreach (var result in ConversionResults)
        {
            Statistics.Add(result.Original);
            FileUpgradeDataCopyright.Files.Add(result);
        }

        WarningCount = Statistics.WarningCount;
    }
}

// The converted files of the last folder conversion.
internal static class FileUpgradeDataCopyright
{
    public static List<FileResult> Files { get; } = [];

    internal sealed class FileResult
    {
        public string Original { get; }
        public string FileName { get; }
        public string TargetFullFileName { get; }

        // The target path; it is rooted, so Path.Combine(targetFolder, StrippedFilePath) gives it unchanged.
        public string StrippedFilePath => TargetFullFileName;

        public FileResult(string original, string fileName, string targetFullFileName)
        {
            Original = original;
            FileName = fileName;
            TargetFullFileName = targetFullFileName;
        }
    }
}

// Counts of the last folder conversion: files, and the notes, warnings and tasks the converter wrote into them.
internal static class Statistics
{
    public static int FileCount { get; private set; }
    public static int NoteCount { get; private set; }
    public static int WarningCount { get; private set; }
    public static int TaskCount { get; private set; }

    public static void initialize()
    {
        FileCount = 0;
        NoteCount = 0;
        WarningCount = 0;
        TaskCount = 0;
    }

    public static void Add(string convertedCode)
    {
        FileCount++;
        NoteCount += Count(convertedCode, OptionDeclarations.BaseOptions.NoteMessage);
        WarningCount += Count(convertedCode, OptionDeclarations.BaseOptions.WarningMessage);
        TaskCount += Count(convertedCode, OptionDeclarations.BaseOptions.TaskMessage);
    }

    private static int Count(string text, string marker)
    {
        var count = 0;
        if (marker.Length > 0)
            for (var i = text.IndexOf(marker, System.StringComparison.Ordinal); i > -1; i = text.IndexOf(marker, i + marker.Length, System.StringComparison.Ordinal))
                count++;
        return count;
    }

    public static string Report => FileCount + (FileCount == 1 ? " file" : " files") + " converted: " + NoteCount + " notes, " + WarningCount + " warnings, " + TaskCount + " tasks.";

    public static void IncrementUserStatistics(ref int noteCount, ref int warningCount, ref int taskCount)
    {
        noteCount += NoteCount;
        warningCount += WarningCount;
        taskCount += TaskCount;
    }
}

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

using System.Collections.Generic;
using System.IO;
using System.Text;

// FileSystem under the names the folder conversion, the compare window and the messages list call it by
// (FileNameManipulations, FileSearch, FileUtils, FileUtilities, SourceFile).
internal static partial class FileSystem
{
    /// <summary>
    /// Reading this creates the product folder on first use.
    /// </summary>
    public static string SettingsFolder => ProductDataFolder;

    /// <summary>
    /// The configured default code page is used unless a byte order mark names another encoding.
    /// The encoding actually used is returned.
    /// </summary>
    public static void ReadFile(string fileName, out string contents, out Encoding encoding) => ReadFileDetectEncoding(fileName, out contents, out encoding);
    public static void ReadFileToEnd(string fileName, out string contents) => ReadFileDetectEncoding(fileName, out contents);
    /// <summary>
    /// This reads as UTF-8 unless a byte order mark names another encoding. ReadFileToEnd uses the
    /// default code page instead.
    /// </summary>
    public static void ReadAllText(string fileName, out string contents) => ReadFile(fileName, out contents);
    public static void WriteFile(string fileName, string contents, Encoding encoding) => SaveFile(fileName, contents, encoding);
    public static void WriteAllText(string fileName, string contents, Encoding encoding) => SaveFile(fileName, contents, encoding);
    /// <summary>
    /// This only makes the path absolute against the current directory. The file is neither opened
    /// nor checked.
    /// </summary>
    public static void ParseFile(string fileName, out string filePath) => filePath = Path.GetFullPath(fileName);

    public static bool IsValidTargetFolder(string targetFolder, string sourceFolder, out string errorMessage) => ValidateTargetFolder(targetFolder, sourceFolder, out errorMessage);
    /// <summary>
    /// Both append matches to files and never clear it first.
    /// </summary>
    public static void FolderSearch(string folder, string searchPattern, List<string> files) => GetFilesRecursively(folder, searchPattern, files);
    public static void FindFiles(string folder, string searchPattern, List<string> files) => GetFilesRecursively(folder, searchPattern, files);
    // Makes the source's sub-folders in the target and lists the ones it made.
    public static void GetSubFolders(string sourceFolder, string targetFolder, string searchText, string replacementText, List<string> newFolders) => CopyFolderStructure(sourceFolder, targetFolder, searchText, replacementText, newFolders);
    // Of the sub-folders the conversion made, removes those no converted file went into.
    public static void CreateNewSubFolders(string targetFolder, List<string> newFolders) => DeleteEmptyFolders(targetFolder, newFolders);
    // Copies the source folder's other files (not converted) to the target folder.
    public static void CopyNugetFiles(string sourceFolder, string targetFolder, List<string> convertedFiles) => CopyFolderFiles(sourceFolder, targetFolder, convertedFiles);
}

// The string helpers FileSystem calls, over the library's.
internal static class FileSystemStringExtensions
{
    /// <summary>
    /// This is a case-insensitive prefix test with no wildcards.
    /// </summary>
    public static bool Like(this string path, string folderStart) => path.StartsWithIgnoreCase(folderStart);
    public static bool ContainsIgnoreCase(this List<string> values, string value) => JavaToCSharp.ConversionUtilities.ContainsIgnoreCase(values, value);
    /// <summary>
    /// CopyFolderFiles calls this with replaceAll false and caseSensitive true, so only the first
    /// exact match is replaced.
    /// </summary>
    public static string ReplaceFirst(this string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringExtensions.ReplaceString(text, oldValue, newValue, replaceAll, caseSensitive);
    public static int IndexOfDirectorySeparator(this string path, int startIndex) => path.IndexOfPathSeparator(startIndex);
    public static int LastIndexOfDirectorySeparator(this string path, int startIndex) => path.LastIndexOfPathSeparator(startIndex);
    public static List<string> SplitToList(this string text, char separator, bool ignoreParenAndChevron) => StringExtensions.Split(text, separator, ignoreParenAndChevron);
}

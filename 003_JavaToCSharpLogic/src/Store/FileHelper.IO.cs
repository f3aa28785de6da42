/*
 * Gives FileHelper's read, write and folder routines the other names that callers use. Each member
 * passes its arguments unchanged to one FileHelper method, so results, out values and failures are
 * those of that method. Reads split two ways: ReadSourceFile, loadFileIntoString and
 * readFileIntoString go to ReadFile, while ReadAllText goes to ReadUtf8File.
 */
using System.Collections.Generic;
using System.Text;

// FileHelper members under the names the console files call them (FileIO is FileHelper).
public static partial class FileHelper
{
    /// <summary>
    /// Backups use the application data folder itself, read again on each access, not a separate
    /// sub-folder.
    /// </summary>
    public static string UserFilesBackupFolder => AppDataFolder;

    public static void ReadSourceFile(string path, out string text) => ReadFile(path, out text);
    /// <summary>
    /// This is the one read here that calls ReadUtf8File rather than ReadFile, so it may decode a
    /// file differently from ReadSourceFile.
    /// </summary>
    public static void ReadAllText(string path, out string text) => ReadUtf8File(path, out text);
    public static void WriteAllText(string path, string text, Encoding encoding) => WriteFile(path, text, encoding);

    public static void loadFileIntoString(string path, out string text) => ReadFile(path, out text);
    public static void readFileIntoString(string path, out string text) => ReadFile(path, out text);
    /// <summary>
    /// This overload also returns, through its second out parameter, the Encoding that ReadFile
    /// reports.
    /// </summary>
    public static void readFileIntoString(string path, out string text, out Encoding encoding) => ReadFile(path, out text, out encoding);
    /// <summary>
    /// saveFileFromString and WriteAllText make the same WriteFile call, so both write with the
    /// encoding the caller passes.
    /// </summary>
    public static void saveFileFromString(string path, string text, Encoding encoding) => WriteFile(path, text, encoding);

    /// <summary>
    /// The target folder comes first and the source folder second, in the same order
    /// ValidateTargetFolder takes them; its message comes back through the out parameter.
    /// </summary>
    public static bool ensureInputAndOutputFolders(string targetFolder, string sourceFolder, out string message) => ValidateTargetFolder(targetFolder, sourceFolder, out message);
    /// <summary>
    /// The caller owns the list, and GetFilesRecursive receives that same instance rather than a
    /// new one.
    /// </summary>
    public static void getFilesInFolderStartingWithWildcard(string folder, string searchPattern, List<string> files) => GetFilesRecursive(folder, searchPattern, files);
    // Recreates the source sub-folders under the target folder and lists the folders it created.
    public static void getObsoleteFilesInFolder(string sourceFolder, string targetFolder, string oldText, string newText, List<string> createdFolders) => CreateRenamedFolders(sourceFolder, targetFolder, oldText, newText, createdFolders);
    // Deletes the created folders that stayed empty.
    public static void removeObsoleteFilesInFolder(string folder, List<string> createdFolders) => DeleteEmptyFolders(folder, createdFolders);
    public static void copyFoldersAndFilesWithoutTranslation(string sourceFolder, string targetFolder, List<string> convertedFiles) => CopyOtherFiles(sourceFolder, targetFolder, convertedFiles);
}

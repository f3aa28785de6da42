using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Platform.Storage;
using System.Text;
using System;

internal static partial class FileSystem
{
    /// <summary>
    /// Gets the company folder in the application data folder. If the folder does not exist, it is created.
    /// </summary>
    public static string CompanyDataFolder
    {
        // Three locations are tried in turn: ApplicationData, then LocalApplicationData, then
        // CommonApplicationData. The first non-empty path wins and is kept for later calls. If all
        // three fail, the field stays null and every later read tries again.
        get
        {
            if (companyDataFolder != null)
            {
                return companyDataFolder;
            }

            // Every caller finds its folder under this name, so changing it points them all at a
            // different folder.
            var baseFolderName = AppCore.CompanyName + " Inc";

            var loadFailed = false;
            try
            {
                // First, try to get the path to the Application Data folder.
                var appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
                if (string.IsNullOrEmpty(appDataFolder))
                {
                    loadFailed = true;
                }
                else
                {
                    companyDataFolder = Path.Combine(appDataFolder, baseFolderName);
                }
            }
            catch
            {
                loadFailed = true;
            }
            if (loadFailed)
            {
                // The flag is reset so that this second attempt's failure is tracked on its own.
                loadFailed = false;
                try
                {
                    // Second, try to get the path to the Local Application Data folder.
                    var appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                    if (string.IsNullOrEmpty(appDataFolder))
                        loadFailed = true;
                    else
                    {
                        companyDataFolder = Path.Combine(appDataFolder, baseFolderName);
                    }
                }
                catch
                {
                    loadFailed = true;
                }
                if (loadFailed)
                {
                    // Third, fallback to the Common Application Data folder.
                    try
                    {
                        // This is the last attempt. Its failure is swallowed, which leaves
                        // companyDataFolder null.
                        var commonDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);
                        if (!string.IsNullOrEmpty(commonDataFolder))
                            companyDataFolder = Path.Combine(commonDataFolder, baseFolderName);
                    }
                    catch
                    {
                    }
                }
            }

            // Create the company folder if it is not yet present.
            if (!string.IsNullOrEmpty(companyDataFolder) && !Directory.Exists(companyDataFolder))
            {
                // Exceptions from this call, such as missing write access, are not caught here.
                Directory.CreateDirectory(companyDataFolder);
            }
            return companyDataFolder;
        }
    }
    private static string companyDataFolder;

    /// <summary>
    /// Gets the product folder in the company data folder. If the folder does not exist, it is created.
    /// </summary>
    public static string ProductDataFolder
    {
        get
        {
            // Path.Combine never returns null, so once set, this path is kept for all later reads.
            if (productDataFolder != null)
            {
                return productDataFolder;
            }

            productDataFolder = Path.Combine(CompanyDataFolder, AppCore.CurrentProductName);
            // Create the folder if it is not yet present.
            if (!string.IsNullOrEmpty(productDataFolder) && !Directory.Exists(productDataFolder))
            {
                Directory.CreateDirectory(productDataFolder);
            }
            return productDataFolder;
        }
    }
    private static string productDataFolder;

    /// <summary>
    /// Verifies a target folder has been specified and is valid.
    /// </summary>
    /// <param name="targetFolder">The target folder.</param>
    /// <param name="sourceFolder">The source folder.</param>
    /// <param name="errorMessage">An error message (outgoing).</param>
    /// <returns><c>true</c> if the target folder is acceptable; otherwise, <c>false</c>.</returns>
    public static bool ValidateTargetFolder(string targetFolder, string sourceFolder, out string errorMessage)
    {
        // The checks run in this order: empty, same as source, inside source, then create. The
        // first failure sets errorMessage and returns false.
        errorMessage = "";
        if (targetFolder.Length == 0)
        {
            errorMessage = "A folder was not selected for the converted files.";
            return false;
        }
        if (sourceFolder.Length > 0 && targetFolder == sourceFolder)
        {
            errorMessage = "The target folder cannot be the same as the " + Language.SourceLanguageName + " folder.";
            return false;
        }
        // The added separator keeps a sibling such as "src2" from counting as inside "src". The
        // prefix test ignores case.
        if (sourceFolder.Length > 0 && targetFolder.Like(sourceFolder + Path.DirectorySeparatorChar))
        {
            errorMessage = "The target folder cannot be within the " + Language.SourceLanguageName + " folder.";
            return false;
        }

        // Ensure that the target folder exists.
        if (!Directory.Exists(targetFolder))
        {
            try
            {
                // A successful validation leaves the target folder on disk, even if the conversion
                // is not run afterwards.
                Directory.CreateDirectory(targetFolder);
            }
            catch (Exception ex)
            {
                errorMessage = "The target folder specified could not be created. Exception: " + ex.Message;
                return false;
            }
        }

        // Everything checks out. The target value is valid!
        return true;
    }

    /// <summary>
    /// Copies all files in the specified folder hierarchy to the specified folder.
    /// </summary>
    /// <param name="sourceFolder">The source folder path and name.</param>
    /// <param name="targetFolder">The target folder path and name.</param>
    /// <param name="filesToSkip">List of files not to copy.</param>
    public static void CopyFolderFiles(string sourceFolder, string targetFolder, List<string> filesToSkip)
    {
        // Every file under sourceFolder that is not in filesToSkip (compared ignoring case) is
        // copied to the same relative place under targetFolder.
        var sourceFiles = new List<string>();
        GetFilesRecursively(sourceFolder, "*.*", sourceFiles);
        for (var i = 0; i < sourceFiles.Count; i++)
        {
            var sourceFile = sourceFiles[i];
            // Don't copy the files we are skipping.
            if (!filesToSkip.ContainsIgnoreCase(sourceFile))
            {
                // Only the first case-sensitive occurrence is replaced. Example:
                // "C:\src\a\src\x.cs" with "C:\src" → "D:\out" gives "D:\out\a\src\x.cs".
                var targetFile = sourceFile.ReplaceFirst(sourceFolder, targetFolder, false, true);
                // If the source folder text was not found, the path is unchanged. The file is then
                // skipped rather than copied onto itself.
                if (!targetFile.EqualsIgnoreCase(sourceFiles[i]))
                {
                    // Ensure all the folders in the file path exist.
                    var fileInfo = new FileInfo(targetFile);
                    // This creates every missing folder on the path and does nothing when the
                    // folder already exists.
                    fileInfo.Directory.Create();

                    // Copy file.
                    CopyFile(sourceFile, targetFile);
                }
            }
        }
    }

    /// <summary>
    /// Reads indicated file.
    /// </summary>
    /// <param name="fileName">File name.</param>
    /// <param name="contents">File contents (outgoing).</param>
    public static void ReadFile(string fileName, out string contents)
    {
        // The true argument lets a byte order mark override UTF-8.
        using var tr = new StreamReader(fileName, Encoding.UTF8, true);
        contents = tr.ReadToEnd();
    }

    /// <summary>
    /// Reads indicated file, and detects the encoding used to save it.
    /// </summary>
    /// <param name="fileName">File name.</param>
    /// <param name="contents">File contents (outgoing).</param>
    /// <param name="encoding">Encoding used to save the file (outgoing).</param>
    public static void ReadFileDetectEncoding(string fileName, out string contents, out Encoding encoding)
    {
        // Without a byte order mark the text is decoded with the default code page.
        // CurrentEncoding is read only after ReadToEnd, once detection has happened.
        using var tr = new StreamReader(fileName, Encoding.GetEncoding(Settings.DefaultCodePage), true);
        contents = tr.ReadToEnd();
        encoding = tr.CurrentEncoding;
    }

    /// <summary>
    /// Reads indicated file, detecting the encoding used to save it.
    /// </summary>
    /// <param name="fileName">File name.</param>
    /// <param name="contents">File contents (outgoing).</param>
    public static void ReadFileDetectEncoding(string fileName, out string contents)
    {
        // The decoding rules are the same as the overload above; only the encoding is not
        // returned.
        using var tr = new StreamReader(fileName, Encoding.GetEncoding(Settings.DefaultCodePage), true);
        contents = tr.ReadToEnd();
    }

    /// <summary>
    /// Saves indicated file, using indicated encoding.
    /// </summary>
    /// <param name="fileName">File name.</param>
    /// <param name="contents">File contents.</param>
    /// <param name="encoding">Encoding to use to save the file.</param>
    public static void SaveFile(string fileName, string contents, Encoding encoding)
    {
        // A read-only file is made writable and deleted first, because StreamWriter cannot open it
        // for writing. A writable file is simply truncated below.
        if (File.Exists(fileName))
        {
            var fileInfo = new FileInfo(fileName);
            if (fileInfo.IsReadOnly)
            {
                fileInfo.IsReadOnly = false;
                File.Delete(fileName);
            }
        }
        else
        {
            // Ensure all the folders in the file path exist.
            var folderPath = Path.GetDirectoryName(fileName);
            // Only a new file needs its folder made; an existing file's folder already exists.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
        }

        // Create the file.
        Encoding enc;
        // 65001 is the UTF-8 code page. Its encoder is rebuilt so that the byte order mark follows
        // EmitUtf8Identifier, not the encoding passed in.
        if (encoding.CodePage == 65001)
        {
            enc = new UTF8Encoding(Settings.EmitUtf8Identifier);
        }
        else
        {
            enc = encoding;
        }
        using var tw = new StreamWriter(fileName, false, enc);
        // Only CRLF pairs become LF; a lone CR is left as it is.
        if (Options.Current.ConvertLineEndingsToLf)
            contents = contents.Replace("\r\n", "\n");
        tw.Write(contents);
    }

    /// <summary>
    /// Appends indicated content to indicated file, using indicated encoding.
    /// </summary>
    /// <param name="fileName">File name.</param>
    /// <param name="contents">File contents.</param>
    /// <param name="encoding">Encoding to use to save the file.</param>
    public static void AppendToFile(string fileName, string contents, Encoding encoding)
    {
        Encoding enc;
        // If a byte order mark is enabled, StreamWriter writes it only into a new or empty file,
        // never in the middle of an existing one.
        if (encoding.CodePage == 65001)
        {
            enc = new UTF8Encoding(Settings.EmitUtf8Identifier);
        }
        else
        {
            enc = encoding;
        }
        // The true argument keeps the existing contents and creates the file if it is missing.
        using var tw = new StreamWriter(fileName, true, enc);
        if (Options.Current.ConvertLineEndingsToLf)
            contents = contents.Replace("\r\n", "\n");
        tw.Write(contents);
    }

    /// <summary>
    /// Copies a file.
    /// </summary>
    /// <param name="sourceFile">Source file.</param>
    /// <param name="targetFile">Target file.</param>
    public static void CopyFile(string sourceFile, string targetFile)
    {
        // Empty names, identical strings or a missing source make this return silently with
        // nothing copied.
        if (sourceFile.Length == 0 || targetFile.Length == 0 || sourceFile == targetFile || !File.Exists(sourceFile))
        {
            return;
        }
        // Full paths catch one file written two ways, such as relative and absolute. Letter case
        // still counts.
        if (Path.GetFullPath(sourceFile) == Path.GetFullPath(targetFile))
        {
            // Source & target are the same file.
            return;
        }
        if (File.Exists(targetFile))
        {
            var fileInfo = new FileInfo(targetFile);
            if (fileInfo.IsReadOnly)
            {
                fileInfo.IsReadOnly = false;
                File.Delete(targetFile);
            }
        }
        // Overwrite is true, so an existing writable target is replaced.
        File.Copy(sourceFile, targetFile, true);
    }

    /// <summary>
    /// Copies all files in the specified folder to another specified folder.
    /// Files will be copied recursively including any existing subfolders.
    /// </summary>
    /// <param name="sourceFolder">The source folder path and name.</param>
    /// <param name="targetFolder">The target folder path and name.</param>
    /// <param name="excludedExtensions">Optional list of extensions the files to be copied can't have.</param>
    /// <seealso cref="Directory.GetFiles(string)"/>
    /// <seealso cref="Directory.GetDirectories(string)"/>
    public static void CopyFolder(string sourceFolder, string targetFolder, List<string> excludedExtensions = null)
    {
        // Empty names, identical strings or a missing source folder make this return with nothing
        // copied.
        if (sourceFolder.Length == 0 || targetFolder.Length == 0 || sourceFolder == targetFolder || !Directory.Exists(sourceFolder))
        {
            return;
        }

        // Ensure the target folder exists.
        if (!Directory.Exists(targetFolder))
        {
            Directory.CreateDirectory(targetFolder);
        }
        foreach (var file in Directory.GetFiles(sourceFolder))
        {
            var destinationFile = Path.Combine(targetFolder, Path.GetFileName(file));
            if (File.Exists(destinationFile))
            {
                var fileInfo = new FileInfo(destinationFile);
                if (fileInfo.IsReadOnly)
                {
                    fileInfo.IsReadOnly = false;
                    File.Delete(destinationFile);
                }
            }
            if (excludedExtensions != null)
            {
                var fileInfo = new FileInfo(file);
                // Extension includes the dot and the check is case-sensitive. Example: ".java" in
                // the list does not exclude "X.JAVA".
                if (!excludedExtensions.Contains(fileInfo.Extension))
                {
                    File.Copy(file, destinationFile, true);
                }
            }
            else
                File.Copy(file, destinationFile, true);
        }

        // Recursively copy the subfolders.
        foreach (var folder in Directory.GetDirectories(sourceFolder))
        {
            var destFolder = Path.Combine(targetFolder, Path.GetFileName(folder));
            // Each subfolder keeps its name under the target, and the same extension filter
            // applies at every depth.
            CopyFolder(folder, destFolder, excludedExtensions);
        }
    }

    /// <summary>
    /// Gets all the files matching the passed search pattern from the passed folder and all subfolders.
    /// </summary>
    /// <param name="folder">Folder path and name.</param>
    /// <param name="searchPattern">The file search pattern.</param>
    /// <param name="files">List to which is added all the matching files.</param>
    public static void GetFilesRecursively(string folder, string searchPattern, List<string> files)
    {
        // A missing folder adds nothing and raises no error. Matches are appended depth-first, a
        // folder's own files before those of its subfolders.
        if (Directory.Exists(folder))
        {
            // Get all files that match. 
            var matchingFiles = Directory.GetFiles(folder, searchPattern);
            files.AddRange(matchingFiles);

            // Recursively do the same to each subfolder.
            foreach (var subfolder in Directory.GetDirectories(folder))
            {
                GetFilesRecursively(subfolder, searchPattern, files);
            }
        }
    }

    /// <summary>
    /// Finds a particular file in a folder hierarchy.
    /// </summary>
    /// <param name="folder">Top level folder to search.</param>
    /// <param name="fileName">File name to find.</param>
    /// <param name="foundPath">Full path of first match (outgoing).</param>
    /// <returns><c>true</c> if the file was found.</returns>
    public static bool FindFile(string folder, string fileName, out string foundPath)
    {
        foundPath = "";
        if (Directory.Exists(folder))
        {
            // This folder is checked before its subfolders, and the first hit in directory order
            // wins. On a miss, foundPath is left empty.
            var potentialFile = folder + Path.DirectorySeparatorChar + fileName;
            if (File.Exists(potentialFile))
            {
                foundPath = potentialFile;
                return true;
            }
            foreach (var subfolder in Directory.GetDirectories(folder))
            {
                if (FindFile(subfolder, fileName, out foundPath))
                {
                    return true;
                }
            }
        }

        // We make it to here, we didn't find the file.
        return false;
    }

    /// <summary>
    /// Finds any file in a folder hierarchy with a particular extension.
    /// </summary>
    /// <param name="folder">Top level folder to search.</param>
    /// <param name="searchPattern">Filter on the files to find (e.g. *.java).</param>
    /// <returns><c>true</c> if the file was found.</returns>
    public static bool ContainsFiles(string folder, string searchPattern)
    {
        // The search stops at the first folder that holds a match. A missing folder gives false.
        if (Directory.Exists(folder))
        {
            var files = Directory.GetFiles(folder, searchPattern);
            if (files.Length > 0)
            {
                return true;
            }
            foreach (var subfolder in Directory.GetDirectories(folder))
            {
                if (ContainsFiles(subfolder, searchPattern))
                {
                    return true;
                }
            }
        }

        // We make it to here, we didn't find the file.
        return false;
    }

    /// <summary>
    /// Creates the folder hierarchy of a folder in a target folder, replacing text in the folder paths.
    /// </summary>
    /// <param name="sourceFolder">Top level folder.</param>
    /// <param name="targetFolder">Target folder.</param>
    /// <param name="searchText">Text to search.</param>
    /// <param name="replacementText">Text to replace it with.</param>
    public static void CopyFolderStructure(string sourceFolder, string targetFolder, string searchText, string replacementText)
    {
        // Ensure the target folder exists.
        if (!Directory.Exists(targetFolder))
        {
            Directory.CreateDirectory(targetFolder);
        }

        // Recursively create the renamed folders.
        var folders = Directory.GetDirectories(sourceFolder);
        for (var i = 0; i < folders.Length; i++)
        {
            // The sub-target is the source sub-folder's full path with every case-sensitive
            // occurrence of searchText replaced; it is not built from targetFolder. Example:
            // "C:\j\src" with "C:\j" → "D:\c" gives "D:\c\src".
            var subTargetFolder = folders[i].Replace(searchText, replacementText);
            CopyFolderStructure(folders[i], subTargetFolder, searchText, replacementText);
        }
    }

    /// <summary>
    /// Copies a folder hierarchy to a new target folder.
    /// </summary>
    /// <param name="sourceFolder">Top level folder.</param>
    /// <param name="targetFolder">Target folder.</param>
    /// <param name="searchText">Text to search.</param>
    /// <param name="replacementText">Text to replace it with.</param>
    /// <param name="newFolders">A list to populate with new folders.</param>
    public static void CopyFolderStructure(string sourceFolder, string targetFolder, string searchText, string replacementText, List<string> newFolders)
    {
        // Only folders created by this call are listed. DeleteEmptyFolders(folder, list) therefore
        // never removes a folder that existed before.
        if (!Directory.Exists(targetFolder))
        {
            Directory.CreateDirectory(targetFolder);
            newFolders.Add(targetFolder);
        }

        // Recursively check folders.
        var folders = Directory.GetDirectories(sourceFolder);
        for (var i = 0; i < folders.Length; i++)
        {
            var subTargetFolder = folders[i].Replace(searchText, replacementText);
            CopyFolderStructure(folders[i], subTargetFolder, searchText, replacementText, newFolders);
        }
    }

    /// <summary>
    /// Deletes a folder hierarchy, but only if it doesn't contain any files.
    /// This method recurs until all empty folders from a given point are removed.
    /// </summary>
    /// <param name="folder">Top level folder to clean.</param>
    public static void DeleteEmptyFolders(string folder)
    {
        // A folder with no files at any depth is deleted whole, empty subfolders included.
        // Otherwise each subfolder is checked the same way.
        if (!Directory.Exists(folder))
        {
            return;
        }

        // Check if the folder is empty.
        var count = Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length;

        // If empty, delete it.
        if (count == 0)
        {
            try
            {
                // Failures such as a folder in use or no access are ignored, and the folder then
                // stays.
                Directory.Delete(folder, true);
            }
            catch { }
        }

        // Recursively check folders to see if they are empty.
        else foreach (var subfolder in Directory.GetDirectories(folder))
            {
                DeleteEmptyFolders(subfolder);
            }
    }

    /// <summary>
    /// Deletes a folder hierarchy, but only if it doesn't contain any files.
    /// This method recurs until all empty folders from a given point are removed.
    /// </summary>
    /// <param name="folder">Top level folder to clean.</param>
    /// <param name="addedFolders">Indicates target folders which were added by this
    /// conversion already; we don't delete folders which existed prior to this process!</param>
    public static void DeleteEmptyFolders(string folder, List<string> addedFolders)
    {
        if (!Directory.Exists(folder))
        {
            return;
        }

        // Check if the folder is empty.
        var count = Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length;

        // If empty, delete it.
        if (count == 0)
        {
            // The match against the list is exact and case-sensitive. An empty folder that is not
            // listed is kept, and its subfolders are not visited.
            if (addedFolders.Contains(folder))
            {
                try
                {
                    Directory.Delete(folder, true);
                }
                catch { }
            }
        }

        // Recursively check folders to see if they are empty.
        else foreach (var subfolder in Directory.GetDirectories(folder))
            {
                DeleteEmptyFolders(subfolder, addedFolders);
            }
    }

    /// <summary>
    /// Creates a relative path from one file or folder to another.
    /// </summary>
    /// <param name="fromPath">Contains the directory that defines the start of the relative path.</param>
    /// <param name="toPath">Contains the path that defines the endpoint of the relative path.</param>
    /// <returns>The relative path from the start directory to the end path, or <c>toPath</c> if the paths have different schemes.</returns>
    public static string GetRelativePath(string fromPath, string toPath)
    {
        if (string.IsNullOrEmpty(fromPath) || string.IsNullOrEmpty(toPath))
            return "";

        // Example: from "C:\a\b" to "C:\a\c\d.txt" gives "..\c\d.txt" on Windows.
        var fromUri = new Uri(AppendDirectorySeparatorChar(fromPath));
        var toUri = new Uri(AppendDirectorySeparatorChar(toPath));

        if (fromUri.Scheme != toUri.Scheme) 
            return toPath; // path can't be made relative.

        var relativeUri = fromUri.MakeRelativeUri(toUri);
        // Unescaping turns %20 and other escapes back into the original characters.
        var relativePath = Uri.UnescapeDataString(relativeUri.ToString());

        if (toUri.Scheme.EqualsIgnoreCase(Uri.UriSchemeFile))
            relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

        return relativePath;
    }

    /// <summary>
    /// A path counts as a file when it has an extension and no such folder exists. Only folders get
    /// a trailing separator, so Uri treats them as directories.
    /// </summary>
    static string AppendDirectorySeparatorChar(string path)
    {
        // Append a slash only if the path is a directory and does not have a slash.
        if (Path.HasExtension(path) && !Directory.Exists(path) || path.EndsWith(Path.DirectorySeparatorChar)) 
            return path;

        return path + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// Changes a relative path (in either forward or backslash direction) to be fully qualified in the
    /// given folder.
    /// </summary>
    /// <param name="folder">The full path to the folder to use if the file path is relative.</param>
    /// <param name="relativePath">The relative path.</param>
    /// <returns>The fully qualified path.</returns>
    public static string GetFullyQualifiedPath(string folder, string relativePath)
    {
        // Example: folder "C:\a\b" with relative path "../x.cs" gives "C:\a\x.cs".
        folder = folder.Replace('/', Path.DirectorySeparatorChar);
        relativePath = relativePath.Replace('/', Path.DirectorySeparatorChar);
        var fullyQualifiedPath = "";
        while (relativePath.IndexOfIgnoreCase(".." + Path.DirectorySeparatorChar, 0) > -1)
        {
            if (relativePath == ".."){
                relativePath = "";
            }else relativePath = relativePath.Substring((".." + Path.DirectorySeparatorChar).Length);
            DirectoryInfo parent;
            if (fullyQualifiedPath.Length == 0)
            {
                parent = Directory.GetParent(folder);
            }
            else
                parent = Directory.GetParent(fullyQualifiedPath);
            // Past the root GetParent returns null, so any extra ".." segments stay at the root.
            if (parent != null)
            {
                fullyQualifiedPath = parent.FullName;
            }
        }
        if (fullyQualifiedPath.Length == 0)
            fullyQualifiedPath = folder;
        if (relativePath.Length == 0)
            return fullyQualifiedPath;
        return fullyQualifiedPath + Path.DirectorySeparatorChar + relativePath;
    }

    /// <summary>
    /// Gets the file name portion of a path.
    /// </summary>
    /// <param name="path">File path.</param>
    /// <returns>The part after the last directory separator, or the whole path if there is none.</returns>
    public static string GetFileName(string path)
    {
        var index = path.LastIndexOfDirectorySeparator(-1);
        if (index == -1)
        {
            return path;
        }
        return path.Substring(index + 1);
    }

    /// <summary>
    /// Gets the folder portion of a path.
    /// </summary>
    /// <param name="path">File path.</param>
    /// <returns>The part before the last directory separator, or the whole path if there is none.</returns>
    public static string GetFolderPath(string path)
    {
        // A path with no separator is returned whole, so for a bare file name the folder is the
        // name itself.
        var index = path.LastIndexOfDirectorySeparator(-1);
        if (index == -1)
        {
            return path;
        }
        return path.Substring(0, index);
    }

    /// <summary>
    /// Gets path differences of two paths.
    /// </summary>
    /// <param name="originalPath">Original path.</param>
    /// <param name="newPath">New path.</param>
    /// <param name="originalDifference">Original difference portion (outgoing).</param>
    /// <param name="newDifference">Changed difference portion (outgoing).</param>
    public static void GetPathDifferences(string originalPath, string newPath, out string originalDifference, out string newDifference)
    {
        originalDifference = "";
        newDifference = "";
        // The separator is taken from originalPath only, backslash first; if it has neither, both
        // outputs stay empty. Example: "a\b\c" against "a\x\c" gives "\b\c\" and "\x\c\" when "\"
        // is the system separator.
        if (originalPath.EqualsIgnoreCase(newPath))
            return;
        var separator = '\0';
        if (originalPath.IndexOf('\\') > -1)
        {
            separator = '\\';
        }
        else if (originalPath.IndexOf('/') > -1)
        {
            separator = '/';
        }
        if (separator != '\0')
        {
            var originalOps = originalPath.SplitToList(separator, false);
            var newOps = newPath.SplitToList(separator, false);
            originalDifference = Path.DirectorySeparatorChar.ToString();
            newDifference = Path.DirectorySeparatorChar.ToString();
            for (var i = 0; i < originalOps.Count; i++)
            {
                // newPath is shorter here, so only originalPath's remaining segments are listed.
                if (i == newOps.Count)
                {
                    for (var j = i; j < originalOps.Count; j++)
                    {
                        originalDifference += originalOps[j] + Path.DirectorySeparatorChar;
                    }
                    break;
                }
                else if (originalOps[i] != newOps[i])
                {
                    for (var j = i; j < originalOps.Count; j++)
                    {
                        originalDifference += originalOps[j] + Path.DirectorySeparatorChar;
                    }
                    for (var j = i; j < newOps.Count; j++)
                    {
                        newDifference += newOps[j] + Path.DirectorySeparatorChar;
                    }
                    break;
                }
                else if (i == originalOps.Count - 1 && i < newOps.Count -1)
                {
                    for (var j = i +1; j < newOps.Count; j++)
                    {
                        newDifference += newOps[j] + Path.DirectorySeparatorChar;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// This method compares paths to see if they are equivalent to one another. This excludes case from the comparison.
    /// </summary>
    /// <param name="originalPath">Original path.</param>
    /// <param name="newPath">New path.</param>
    /// <returns><c>true</c> if the folders are equivalent to one another; otherwise, <c>false</c>.</returns>
    public static bool ArePathsEquivalent(string originalPath, string newPath)
    {
        // Both paths need a colon. The text before it is compared, then the first folder after it,
        // ignoring case. Example: "C:\a\x" and "c:\A\y" match.
        var colon1 = originalPath.IndexOf(':');
        var colon2 = newPath.IndexOf(':');

        // Return false if all parts are not included in both paths.
        if (colon1 == -1 || colon2 == -1)
        {
            return false;
        }

        // Compare the drive letters of the paths.
        var f1 = originalPath.Substring(0, colon1).Trim();
        var f2 = newPath.Substring(0, colon2).Trim();
        if (!f1.EqualsIgnoreCase(f2))
        {
            return false;
        }

        // Two paths that are only a drive, such as "C:" and "c:", give false.
        if (colon1 + 1 == originalPath.Length && colon2 + 1 == newPath.Length)
        {
            return false;
        }
        if (colon1 + 1 == originalPath.Length || colon2 + 1 == newPath.Length)
        {
            // One path is complete and one is short.
            return false;
        }

        var path1 = originalPath.Substring(colon1 + 1).TrimStart();
        var path2 = newPath.Substring(colon2 + 1).TrimStart();
        var nextDir1 = path1.IndexOfDirectorySeparator(0);
        var nextDir2 = path2.IndexOfDirectorySeparator(0);

        if (nextDir1 == -1 || nextDir2 == -1)
        {
            // End of path.
            return false;
        }

        // Compare the next folder in the path.
        var nextSeparater1 = path1.IndexOfDirectorySeparator(nextDir1 + 1);
        var nextSeparater2 = path2.IndexOfDirectorySeparator(nextDir2 + 1);
        // When each path has a single folder, the whole remainder is compared, for example "\a"
        // with "\A".
        if (nextSeparater1 == -1 && nextSeparater2 == -1)
        {
            // Final directory; compare the remaining folder.
            return path1.Trim().EqualsIgnoreCase(path2.Trim());
        }
        var f3 = (nextSeparater1 == -1 ? path1 : path1.Substring(0, nextSeparater1)).Trim();
        var f4 = (nextSeparater2 == -1 ? path2 : path2.Substring(0, nextSeparater2)).Trim();
        if (f3.EqualsIgnoreCase(f4))
        {
            // Matched folder.
            return true;
        }
        return false;
    }
}

internal static class FilePickers
{
    public static async Task<string> ShowSaveFileDialog(string title, List<FilePickerFileType> fileTypes, string defaultExtension, string startFolderPath, string suggestedFileName, Window window)
    {
        // An empty start path means no suggested location; the picker then opens where the
        // platform chooses.
        var startFolder = startFolderPath.Length == 0 ? null : await window.StorageProvider.TryGetFolderFromPathAsync(startFolderPath);
        var file = await window.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions()
        {
            Title = title,
            SuggestedStartLocation = startFolder,
            SuggestedFileName = suggestedFileName,
            DefaultExtension = defaultExtension,
            FileTypeChoices = fileTypes,
            ShowOverwritePrompt = true
        });

        if (file != null)
        {
            // LocalPath turns the picker's file URI into a plain file system path. Cancelling
            // returns an empty string, not null.
            return file.Path.LocalPath;
        }

        return "";
    }

    public static async Task<string> ShowOpenFileDialog(string title, List<FilePickerFileType> fileTypes, string startFolderPath, Window window)
    {
        var startFolder = startFolderPath.Length == 0 ? null : await window.StorageProvider.TryGetFolderFromPathAsync(startFolderPath);

        var pickResult = await window.StorageProvider.OpenFilePickerAsync(new FilePickerOpenOptions
        {
            Title = title,
            AllowMultiple = false,
            SuggestedStartLocation = startFolder,
            FileTypeFilter = fileTypes
        });

        // Cancelling gives an empty list, so an empty string is returned. With AllowMultiple false
        // only the first item matters.
        if (pickResult.Count >= 1)
        {
            return pickResult[0].Path.LocalPath;
        }
        return "";
    }

    public static async Task<string> ShowFolderDialog(string title, string startFolderPath, Window window)
    {
        var startFolder = startFolderPath.Length == 0 ? null : await window.StorageProvider.TryGetFolderFromPathAsync(startFolderPath);

        // Ask the user a folder to use.
        var pickResult = await window.StorageProvider.OpenFolderPickerAsync(new FolderPickerOpenOptions
        {
            Title = title,
            SuggestedStartLocation = startFolder,
            AllowMultiple = false
        });

        if (pickResult.Count >= 1)
        {
            return pickResult[0].Path.LocalPath;
        }
        return "";
    }
}

internal class FileRecord
{
    public string FullPath { get; }
    public string RelativeDirectory { get; }
    public DateTime LastModifiedUtc { get; }

    public FileRecord(string fullPath, string relativeDirectory, DateTime lastModifiedUtc)
    {
        FullPath = fullPath;
        RelativeDirectory = relativeDirectory;
        LastModifiedUtc = lastModifiedUtc;
    }
}

/*
 * Supports converting a tree of source files into a target folder. It finds and caches a per-user
 * data folder, checks where output may go, reads and writes text with chosen encodings and line
 * endings, copies whole trees while clearing read-only targets, and does string-level path
 * arithmetic. HelperFolder and AppDataFolder cache their paths in static fields, and AppDataFolder
 * is built on top of HelperFolder. CreateRenamedFolders with a createdFolders list pairs with the
 * DeleteEmptyFolders overload that takes the same list, so cleanup removes only empty folders that
 * the same run created. ConversionRecord holds one source path, target path and date, all fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static partial class FileHelper
{
    /// <summary>
    /// Stays null until a special folder yields a usable path; once set, HelperFolder returns it
    /// without probing again.
    /// </summary>
    private static string helperFolder;
    public static string HelperFolder
    {
        // Probes ApplicationData, then LocalApplicationData, then CommonApplicationData, each with
        // SpecialFolderOption.Create, and stops at the first that returns a non-empty path without
        // throwing. If all three fail, the getter returns null and leaves the cache empty, so the
        // next call probes again.
        get
        {
            // Return already created helper folder path, if available.
            if (helperFolder is object)
            {
                return helperFolder;
            }

            // The subfolder name under whichever special folder is chosen: the company name
            // followed by " Inc".
            string x = AppCore.CompanyName + " Inc";

            // Get the application data path.
            // Try SpecialFolder.ApplicationData, with fallback to SpecialFolder.LocalApplicationData, with fallback to SpecialFolder.CommonApplicationData.
            // In some cases, depending on security permissions, no path will be returned, so continue looking for a special folder that may be used.
            bool applicationDataFailed = false;

            // First try SpecialFolder.ApplicationData.
            try
            {
                string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
                // In some case, depending on security permissions no path will be returned.
                if (string.IsNullOrEmpty(specialFolder))
                {
                    applicationDataFailed = true;
                }
                else
                {
                    helperFolder = Path.Combine(specialFolder, x);
                }
            }
            catch
            {
                applicationDataFailed = true;
            }

            // Next try SpecialFolder.LocalApplicationData
            if (applicationDataFailed)
            {
                // Each fallback level has its own flag, so CommonApplicationData is tried only
                // when both per-user folders gave nothing.
                bool localApplicationDataFailed = false;
                try
                {
                    string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                    if (string.IsNullOrEmpty(specialFolder))
                    {
                        localApplicationDataFailed = true;
                    }
                    else
                    {
                        helperFolder = Path.Combine(specialFolder, x);
                    }
                }
                catch
                {
                    localApplicationDataFailed = true;
                }

                // Next try SpecialFolder.CommonApplicationData
                if (localApplicationDataFailed)
                {
                    try
                    {
                        // Last resort: an empty result or an exception here is swallowed, and
                        // helperFolder stays null.
                        string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);
                        if (!string.IsNullOrEmpty(specialFolder))
                        {
                            helperFolder = Path.Combine(specialFolder, x);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Create the helper folder directory, if needed.
            if (!string.IsNullOrEmpty(helperFolder) && !Directory.Exists(helperFolder))
            {
                // Runs only when a path was found; an existing directory is left untouched.
                Directory.CreateDirectory(helperFolder);
            }

            // Can be null when no special folder was usable.
            return helperFolder;
        }
    }

    /// <summary>
    /// Cached for the process like helperFolder and set on the first get.
    /// </summary>
    private static string appDataFolder;
    public static string AppDataFolder
    {
        // Resolves HelperFolder first, which may create it, then appends
        // AppCore.CurrentProductName and creates that directory if missing. Each product therefore
        // gets its own subfolder under the shared helper folder.
        get
        {
            // Return already created application data path, if available.
            if (appDataFolder is object)
            {
                return appDataFolder;
            }

            // Create application data path.
            appDataFolder = Path.Combine(HelperFolder, AppCore.CurrentProductName);

            // Create the application data directory, if needed.
            if (!string.IsNullOrEmpty(appDataFolder) && !Directory.Exists(appDataFolder))
            {
                Directory.CreateDirectory(appDataFolder);
            }

            return appDataFolder;
        }
    }

    /// <summary>
    /// Checks in order that a target was given, that it differs from the source, and that it does
    /// not lie inside the source, then creates it if absent. Appending a separator to sourceFolder
    /// keeps a sibling such as C:\src2 from matching a source of C:\src, while C:\src\out does
    /// match. An empty sourceFolder skips both source checks. The method returns false with a
    /// user-facing message on the first failure.
    /// </summary>
    public static bool ValidateTargetFolder(string targetFolder, string sourceFolder, out string message)
    {
        message = "";
        if (targetFolder.Length == 0)
        {
            message = "A folder was not selected for the converted files.";
            return false;
        }
        else if (sourceFolder.Length > 0 && targetFolder == sourceFolder)
        {
            message = "The target folder cannot be the same as the " + LanguageNames.SourceLanguage + " folder.";
            return false;
        }
        else if (sourceFolder.Length > 0 && StringHelper.StartsWithIgnoreCase(targetFolder, sourceFolder + Path.DirectorySeparatorChar))
        {
            message = "The target folder cannot be within the " + LanguageNames.SourceLanguage + " folder.";
            return false;
        }
        else
        {
            // Create the folder if needed.
            if (!Directory.Exists(targetFolder))
            {
                try
                {
                    Directory.CreateDirectory(targetFolder);
                }
                catch (Exception ex)
                {
                    // Creation failures, such as a denied permission or an invalid path, become a
                    // message instead of an exception.
                    message = "The target folder specified could not be created. Exception: " + ex.Message;
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Collects every file under sourceFolder, skips those named in excludedFiles, and maps each
    /// remaining path into the target tree by putting targetFolder in place of sourceFolder through
    /// TextHelper.ReplaceFirst. A file whose computed target equals its own path is skipped, so
    /// nothing is copied onto itself. Missing parent directories are created before each copy, and
    /// CopyFile clears a read-only target first.
    /// </summary>
    public static void CopyOtherFiles(string sourceFolder, string targetFolder, List<string> excludedFiles)
    {
        // Recursively copy any files under the source folder to the target folder.

        List<string> x = new List<string>();
        GetFilesRecursive(sourceFolder, "*.*", x);
        for (int i = 0; i <= x.Count - 1; i++)
        {
            string sourceFile = x[i];
            if (!ListHelper.ContainsIgnoreCase(excludedFiles, sourceFile))
            {
                string targetFile = TextHelper.ReplaceFirst(sourceFile, sourceFolder, targetFolder, false, true);
                if (!StringHelper.EqualsIgnoreCase(targetFile, x[i]))
                {
                    // FileInfo of the target file, used only for its parent DirectoryInfo; Create
                    // builds any missing parent chain and does nothing if it already exists.
                    var targetDir = new FileInfo(targetFile);
                    targetDir.Directory.Create();
                    CopyFile(sourceFile, targetFile);
                }
            }
        }
    }

    /// <summary>
    /// Decodes as UTF-8 unless a byte-order mark names another Unicode encoding, because detection
    /// is turned on.
    /// </summary>
    public static void ReadUtf8File(string path, out string text)
    {
        using (var reader = new StreamReader(path, Encoding.UTF8, true))
            text = reader.ReadToEnd();
    }

    /// <summary>
    /// Uses the code page in AppSettings.DefaultCodePage when no byte-order mark is found.
    /// CurrentEncoding is read after ReadToEnd because the reader settles on the detected encoding
    /// only once it has read data. This gives callers the encoding to pass back to WriteFile.
    /// </summary>
    public static void ReadFile(string path, out string text, out Encoding encoding)
    {
        using (var reader = new StreamReader(path, Encoding.GetEncoding(AppSettings.DefaultCodePage), true))
        {
            text = reader.ReadToEnd();
            encoding = reader.CurrentEncoding;
        }
    }

    /// <summary>
    /// Decodes the same way as the overload above but discards the detected encoding.
    /// </summary>
    public static void ReadFile(string path, out string text)
    {
        using (var reader = new StreamReader(path, Encoding.GetEncoding(AppSettings.DefaultCodePage), true))
            text = reader.ReadToEnd();
    }

    /// <summary>
    /// Overwrites path with text. A read-only existing file is made writable and deleted first so
    /// the StreamWriter can open it, and a missing parent directory is created for a new file. With
    /// UseUnixLineEndings set, CRLF pairs become LF before writing.
    /// </summary>
    public static void WriteFile(string path, string text, Encoding encoding)
    {
        // Prepare the file to be written.
        Encoding x;
        if (File.Exists(path))
        {
            var fileInfo = new FileInfo(path);
            if (fileInfo.IsReadOnly)
            {
                fileInfo.IsReadOnly = false;
                File.Delete(path);
            }
        }
        else
        {
            string directory = Path.GetDirectoryName(path);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        // For UTF-8, write the byte-order mark only if the setting asks for it.
        if (encoding.CodePage == 65001)
            x = new UTF8Encoding(AppSettings.EmitUtf8ByteOrderMark);
        else
            x = encoding;

        // Passing false for append truncates any existing content.
        using (var writer = new StreamWriter(path, false, x))
        {
            if (Options.Current.UseUnixLineEndings)
                text = TextHelper.Replace(text, "\r\n", "\n", true, true);
            writer.Write(text);
        }
    }

    /// <summary>
    /// Handles encoding and line endings as WriteFile does but appends to the file. It does not
    /// clear a read-only flag or create the parent directory.
    /// </summary>
    public static void AppendFile(string path, string text, Encoding encoding)
    {
        // For UTF-8, write the byte-order mark only if the setting asks for it.
        Encoding x;
        if (encoding.CodePage == 65001)
            x = new UTF8Encoding(AppSettings.EmitUtf8ByteOrderMark);
        else
            x = encoding;

        // In append mode, StreamWriter writes no preamble when the file already has content, so a
        // byte-order mark can only appear at the start of the file.
        using (var writer = new StreamWriter(path, true, x))
        {
            if (Options.Current.UseUnixLineEndings)
                text = TextHelper.Replace(text, "\r\n", "\n", true, true);
            writer.Write(text);
        }
    }

    /// <summary>
    /// Returns silently on an empty path or a missing source. It also returns when source and
    /// target name the same file, either as identical strings or once Path.GetFullPath resolves
    /// both. A read-only target is made writable and deleted so that File.Copy with overwrite can
    /// replace it.
    /// </summary>
    public static void CopyFile(string sourceFile, string targetFile)
    {
        // Copies the file from one folder to another.

        if (sourceFile.Length == 0 || targetFile.Length == 0 || sourceFile == targetFile || !File.Exists(sourceFile))
            return;

        if (Path.GetFullPath(sourceFile) == Path.GetFullPath(targetFile))
            // This occurs if the source folder was the source files folder and files were moved to a sub-folder left unchecked (to be ignored).
            return;

        if (File.Exists(targetFile))
        {
            var fileInfo = new FileInfo(targetFile);
            if (fileInfo.IsReadOnly)
            {
                fileInfo.IsReadOnly = false;
                File.Delete(targetFile);
            }
        }

        File.Copy(sourceFile, targetFile, true);
    }

    /// <summary>
    /// Mirrors sourceFolder into targetFolder depth-first, creating directories as it goes and
    /// overwriting existing files. excludedExtensions is compared with FileInfo.Extension, which
    /// includes the dot, so entries look like ".cs". The match uses List.Contains and is exact and
    /// case-sensitive. A null list copies everything.
    /// </summary>
    public static void CopyDirectory(string sourceFolder, string targetFolder, List<string> excludedExtensions = null)
    {
        // Copies all files and directories within a directory recursively (and ignores read-only attribute).

        if (sourceFolder.Length == 0 || targetFolder.Length == 0 || sourceFolder == targetFolder || !Directory.Exists(sourceFolder))
            return;

        // Create the destination directory.
        if (!Directory.Exists(targetFolder))
            Directory.CreateDirectory(targetFolder);

        // Get the files in the source directory and copy them to the target directory.
        foreach (string sourceFile in Directory.GetFiles(sourceFolder))
        {
            string targetFile = Path.Combine(targetFolder, Path.GetFileName(sourceFile));
            if (File.Exists(targetFile))
            {
                // The read-only target is deleted before the extension check, so an excluded file
                // whose earlier copy was read-only ends up removed from the target.
                var fileInfo = new FileInfo(targetFile);
                if (fileInfo.IsReadOnly)
                {
                    fileInfo.IsReadOnly = false;
                    File.Delete(targetFile);
                }
            }

            if (excludedExtensions is object)
            {
                var fileInfo = new FileInfo(sourceFile);
                if (!excludedExtensions.Contains(fileInfo.Extension))
                    File.Copy(sourceFile, targetFile, true);
            }
            else
            {
                File.Copy(sourceFile, targetFile, true);
            }
        }

        // Get the subdirectories in the source directory and copy them to the target directory.
        foreach (string sourceSubFolder in Directory.GetDirectories(sourceFolder))
        {
            // Each subfolder keeps its own name under the target and gets the same exclusion list.
            string targetSubFolder = Path.Combine(targetFolder, Path.GetFileName(sourceSubFolder));
            CopyDirectory(sourceSubFolder, targetSubFolder, excludedExtensions);
        }
    }

    /// <summary>
    /// Appends to the caller's list instead of returning a new one. Each folder's files come before
    /// those of its subfolders, and a missing folder adds nothing.
    /// </summary>
    public static void GetFilesRecursive(string folder, string searchPattern, List<string> files)
    {
        // Recursively retrieves all files in a folder using a search pattern.

        if (Directory.Exists(folder))
        {
            string[] x = Directory.GetFiles(folder, searchPattern);
            files.AddRange(x);
            foreach (string subFolder in Directory.GetDirectories(folder))
                GetFilesRecursive(subFolder, searchPattern, files);
        }
    }

    /// <summary>
    /// Checks a folder before its subfolders, but searches depth-first, so a deep match in the
    /// first subfolder wins over a shallow match in a later one. foundPath ends as "" when the
    /// method returns false.
    /// </summary>
    public static bool FindFile(string folder, string fileName, out string foundPath)
    {
        // Recursively checks if a file exists using a folder and file name.

        foundPath = "";
        if (Directory.Exists(folder))
        {
            string filePath = folder + Path.DirectorySeparatorChar + fileName;
            if (File.Exists(filePath))
            {
                foundPath = filePath;
                return true;
            }

            foreach (string subFolder in Directory.GetDirectories(folder))
            {
                if (FindFile(subFolder, fileName, out foundPath))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true at the first folder, visited depth-first, that holds a file matching
    /// searchPattern.
    /// </summary>
    public static bool ContainsFile(string folder, string searchPattern)
    {
        // Recursively checks if a file of interest exists in the folder.

        if (Directory.Exists(folder))
        {
            if (Directory.GetFiles(folder, searchPattern).Length > 0)
                return true;

            foreach (string subFolder in Directory.GetDirectories(folder))
            {
                if (ContainsFile(subFolder, searchPattern))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Names each child target with String.Replace over the whole source subfolder path, not just
    /// its last part, so every occurrence changes. With oldText "src" and newText "out",
    /// C:\src\srcutil becomes C:\out\oututil. Children therefore land where the replacement puts
    /// them, whatever targetFolder was passed. Only folders are created, never files.
    /// </summary>
    public static void CreateRenamedFolders(string sourceFolder, string targetFolder, string oldText, string newText)
    {
        // Recreates the sub-folders of a directory recursively, with the folder names renamed.

        if (!Directory.Exists(targetFolder))
            Directory.CreateDirectory(targetFolder);

        foreach (string sourceSubFolder in Directory.GetDirectories(sourceFolder))
        {
            string targetSubFolder = sourceSubFolder.Replace(oldText, newText);
            CreateRenamedFolders(sourceSubFolder, targetSubFolder, oldText, newText);
        }
    }

    /// <summary>
    /// Does the same walk but records each directory it actually creates, so
    /// DeleteEmptyFolders(folder, createdFolders) can later remove only those.
    /// </summary>
    public static void CreateRenamedFolders(string sourceFolder, string targetFolder, string oldText, string newText, List<string> createdFolders)
    {
        // Recreates the sub-folders of a directory recursively, with the folder names renamed.

        if (!Directory.Exists(targetFolder))
        {
            Directory.CreateDirectory(targetFolder);
            createdFolders.Add(targetFolder);
        }

        foreach (string sourceSubFolder in Directory.GetDirectories(sourceFolder))
        {
            string targetSubFolder = sourceSubFolder.Replace(oldText, newText);
            CreateRenamedFolders(sourceSubFolder, targetSubFolder, oldText, newText, createdFolders);
        }
    }

    /// <summary>
    /// A folder with no files anywhere beneath it is deleted with its whole subtree in one call;
    /// otherwise each subfolder is examined in turn. Delete failures are ignored, and the folder
    /// stays in place.
    /// </summary>
    public static void DeleteEmptyFolders(string folder)
    {
        // Recursively deletes empty directories and subdirectories.

        if (Directory.Exists(folder))
        {
            if (Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length == 0)
            {
                try
                {
                    Directory.Delete(folder, true);
                }
                catch
                {
                }
            }
            else
            {
                foreach (string subFolder in Directory.GetDirectories(folder))
                {
                    DeleteEmptyFolders(subFolder);
                }
            }
        }
    }

    /// <summary>
    /// Deletes an empty subtree only if its root is in createdFolders. Contains is an exact,
    /// case-sensitive match, so paths must be spelled as CreateRenamedFolders added them. An empty
    /// folder that is not in the list is neither deleted nor descended into, so created empty
    /// folders inside it survive.
    /// </summary>
    public static void DeleteEmptyFolders(string folder, List<string> createdFolders)
    {
        // Recursively deletes empty directories and subdirectories.

        if (Directory.Exists(folder))
        {
            if (Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Length == 0)
            {
                if (createdFolders.Contains(folder))
                {
                    try
                    {
                        Directory.Delete(folder, true);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                foreach (string subFolder in Directory.GetDirectories(folder))
                {
                    DeleteEmptyFolders(subFolder, createdFolders);
                }
            }
        }
    }

    /// <summary>
    /// Turns both folders into URIs and lets Uri.MakeRelativeUri compute the path. It then
    /// unescapes percent-encoding such as %20 and, for file URIs, turns forward slashes back into
    /// the platform separator. For example, going from C:\a\b to C:\a\c gives ..\c\. When the two
    /// URIs use different schemes, toFolder is returned unchanged.
    /// </summary>
    public static string GetRelativePath(string fromFolder, string toFolder)
    {
        // Returns a relative path from one folder to another.

        if (string.IsNullOrEmpty(fromFolder) || string.IsNullOrEmpty(toFolder))
            return "";

        // The trailing separator makes MakeRelativeUri treat the last segment as a folder; without
        // it, C:\a\b would resolve relative to C:\a.
        var folder1 = new Uri(WithTrailingSeparator(fromFolder));
        var folder2 = new Uri(WithTrailingSeparator(toFolder));
        if (folder1.Scheme != folder2.Scheme)
            // Folders are not in the same drive. A folder relative path is not possible.
            return toFolder;

        string relativePath = Uri.UnescapeDataString(folder1.MakeRelativeUri(folder2).ToString());
        if (StringHelper.EqualsIgnoreCase(folder2.Scheme, Uri.UriSchemeFile))
            relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

        return relativePath;
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the test is (has an extension and is not an existing
    /// directory) or (already ends with a separator). An existing folder named like v1.2 still gets
    /// a separator.
    /// </summary>
    private static string WithTrailingSeparator(string path)
    {
        // Returns a folder with a proper ending.
        // The folder is returned as is if it appears to be a file or the folder ends with a separator character.
        // Otherwise a separator character is added to the end of the folder to be properly detected in the method above.

        if (Path.HasExtension(path) && !Directory.Exists(path) || path.EndsWith(Path.DirectorySeparatorChar))
            return path;
        else
            return path + Path.DirectorySeparatorChar;
    }

    /// <summary>
    /// Resolves leading ".." segments against currentFolder by moving up one parent per segment,
    /// then appends what remains; forward slashes are normalized first. With currentFolder C:\a\b\c
    /// and relativePath ..\..\d, the first pass gives C:\a\b and "..\d", the second gives C:\a and
    /// "d", and the result is C:\a\d.
    /// </summary>
    public static string GetAbsolutePath(string currentFolder, string relativePath)
    {
        // Returns the absolute path for the path relative to the current directory.

        currentFolder = currentFolder.Replace('/', Path.DirectorySeparatorChar);
        relativePath = relativePath.Replace('/', Path.DirectorySeparatorChar);

        string absolutePath = "";
        while (StringHelper.IndexOfIgnoreCase(relativePath, ".." + Path.DirectorySeparatorChar, 0) > -1)
        {
            if (relativePath == "..")
            {
                relativePath = "";
            }
            else
            {
                // Removes the leading ".." plus separator, three characters.
                relativePath = relativePath.Substring((".." + Path.DirectorySeparatorChar).Length);
            }

            DirectoryInfo parentDirectory;
            if (absolutePath.Length == 0)
                parentDirectory = Directory.GetParent(currentFolder);
            else
                parentDirectory = Directory.GetParent(absolutePath);
            // At a root GetParent returns null, so extra ".." segments stop at the root instead of
            // throwing.
            if (parentDirectory is object)
                absolutePath = parentDirectory.FullName;
        }

        if (absolutePath.Length == 0)
            absolutePath = currentFolder;

        if (relativePath.Length == 0)
            return absolutePath;
        else
            return absolutePath + Path.DirectorySeparatorChar + relativePath;
    }

    /// <summary>
    /// Returns the text after the last separator found by StringHelper.LastIndexOfSeparator;
    /// "a\b\c.txt" gives "c.txt", and a path ending in a separator gives "".
    /// </summary>
    public static string GetLastPathPart(string path)
    {
        int x = StringHelper.LastIndexOfSeparator(path);
        if (x == -1)
            return path;
        else
            return path.Substring(x + 1);
    }

    /// <summary>
    /// Returns the complement of GetLastPathPart, everything before the last separator; "a\b\c.txt"
    /// gives "a\b". With no separator, the whole path is returned.
    /// </summary>
    public static string GetPathWithoutLastPart(string path)
    {
        int x = StringHelper.LastIndexOfSeparator(path);
        if (x == -1)
            return path;
        else
            return path.Substring(0, x);
    }

    /// <summary>
    /// Splits both paths on the separator found in path1, backslash first and then slash. It walks
    /// the segments until they first differ and returns each path's remaining segments, wrapped in
    /// platform separators. a\b\c against a\x\c gives \b\c\ and \x\c\, while a\b against a\b\c
    /// gives \ and \c\. Paths that are equal ignoring case, or a path1 with no separator, give two
    /// empty strings. Segment comparison is case-sensitive.
    /// </summary>
    public static void GetDifferingFolders(string path1, string path2, out string differingFolders1, out string differingFolders2)
    {
        differingFolders1 = "";
        differingFolders2 = "";

        if (StringHelper.EqualsIgnoreCase(path1, path2))
            return;

        // default(char) is '\0' and means that no separator was found in path1.
        char separator = default;
        if (path1.IndexOf('\\') > -1)
        {
            separator = '\\';
        }
        else if (path1.IndexOf('/') > -1)
        {
            separator = '/';
        }

        if (separator != default)
        {
            List<string> folders1 = TextHelper.Split(path1, separator);
            List<string> folders2 = TextHelper.Split(path2, separator);
            differingFolders1 = Path.DirectorySeparatorChar.ToString();
            differingFolders2 = Path.DirectorySeparatorChar.ToString();
            for (int i = 0, loopTo = folders1.Count - 1; i <= loopTo; i++)
            {
                if (i == folders2.Count)
                {
                    for (int j = i, loopTo1 = folders1.Count - 1; j <= loopTo1; j++)
                        differingFolders1 = differingFolders1 + folders1[j] + Path.DirectorySeparatorChar;
                    break;
                }
                else if (folders1[i] != folders2[i])
                {
                    for (int j = i, loopTo2 = folders1.Count - 1; j <= loopTo2; j++)
                        differingFolders1 = differingFolders1 + folders1[j] + Path.DirectorySeparatorChar;
                    for (int j = i, loopTo3 = folders2.Count - 1; j <= loopTo3; j++)
                        differingFolders2 = differingFolders2 + folders2[j] + Path.DirectorySeparatorChar;
                    break;
                }
                else if (i == folders1.Count - 1 && i < folders2.Count - 1)
                {
                    for (int j = i + 1, loopTo4 = folders2.Count - 1; j <= loopTo4; j++)
                        differingFolders2 = differingFolders2 + folders2[j] + Path.DirectorySeparatorChar;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Compares the text before each path's first colon, ignoring case, then the first folder
    /// segment after it. C:\a and c:\b count as the same, and so do C:\x\1 and C:\x\2, but C:\x\1
    /// and C:\y\2 do not. A path without a colon gives false.
    /// </summary>
    public static bool OnSameDrive(string path1, string path2)
    {
        // Checks if the specified path names occur on the same drive.

        int index1 = path1.IndexOf(':');
        int index2 = path2.IndexOf(':');
        if (index1 == -1 || index2 == -1)
            return false;

        string drive1 = path1.Substring(0, index1).Trim();
        string drive2 = path2.Substring(0, index2).Trim();
        if (!StringHelper.EqualsIgnoreCase(drive1, drive2))
            return false;

        // A path that ends at its colon, such as "C:", has no folder part to compare and gives
        // false, alone or paired.
        if (index1 + 1 == path1.Length && index2 + 1 == path2.Length)
            return false;

        if (index1 + 1 == path1.Length || index2 + 1 == path2.Length)
            return false;

        string str1 = path1.Substring(index1 + 1).TrimStart();
        string str2 = path2.Substring(index2 + 1).TrimStart();
        int startIndex1 = StringHelper.IndexOfSeparator(str1);
        int startIndex2 = StringHelper.IndexOfSeparator(str2);
        if (startIndex1 == -1 || startIndex2 == -1)
            return false;

        int index3 = StringHelper.IndexOfSeparator(str1, startIndex1 + 1);
        int index4 = StringHelper.IndexOfSeparator(str2, startIndex2 + 1);
        // When neither remainder has a second separator, each holds only a single top-level item,
        // and the matching drive text is enough.
        if (index3 == -1 && index4 == -1)
            return true;

        // Takes the remainder up to its second separator, for example "\x" from "\x\1", or the
        // whole remainder when there is none.
        string drive3 = (index3 == -1 ? str1 : str1.Substring(0, index3)).Trim();
        string drive4 = (index4 == -1 ? str2 : str2.Substring(0, index4)).Trim();
        if (StringHelper.EqualsIgnoreCase(drive3, drive4))
            return true;

        return false;
    }
}

public class ConversionRecord
{
    public string Source
    {
        get;
    }

    public string Target
    {
        get;
    }

    public DateTime ConversionDate
    {
        get;
    }

    public ConversionRecord(string sourcePath, string targetPath, DateTime date)
    {
        Source = sourcePath;
        Target = targetPath;
        ConversionDate = date;
    }
}

/*
 * Starts external processes: relaunching the app's own executable, running a batch file to
 * completion, and opening a URL or folder through the operating system shell. Missing folders,
 * missing files and a missing browser are reported through MyMessageBox.Inform instead of starting
 * a process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Dorbevo;

internal static class Exe
{
    /// <summary>
    /// Starts Paths.ExeFileSpec through the shell and returns without waiting for it.
    /// </summary>
    public static void StartProgramWithoutPauseForOutput()
    {
        Process.Start(new ProcessStartInfo(Paths.ExeFileSpec) { UseShellExecute = true });
    }

    /// <summary>
    /// Blocks the calling thread until the batch file's process exits.
    /// </summary>
    public static void StartBatchFileAwaitingExit(string batFileSpec)
    {
        Process process = new Process { StartInfo = { FileName = batFileSpec, UseShellExecute = true, CreateNoWindow = true } };
        process.Start();
        process.WaitForExit();
    }

    /// <summary>
    /// Open url with default browser, Java equivalent: Desktop.getDesktop().browse(myURI);
    /// </summary>
    public static async Task BrowseTheWeb(string url)
    {
        // Any exception from Process.Start is caught and reported as a missing default browser.
        try
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch
        {
            await MyMessageBox.Inform("A default browser was not found.");
        }
    }

    /// <summary>
    /// Java equivalent: Desktop.getDesktop().open(new File(path))
    /// </summary>
    public static async Task OpenFolder(string folderPath)
    {
        if (Directory.Exists(folderPath))
        {
            Process.Start(new ProcessStartInfo(folderPath) { UseShellExecute = true });
        }
        else
        {
            await MyMessageBox.Inform("The path " + folderPath + " was not found.");
        }
    }

    /// <summary>
    /// Java equivalent: Desktop.getDesktop().open(new File(path)))
    /// 
    /// Opens the folder that contains the file if it exists.
    /// </summary>
    public static async Task OpenFolderForFile(string filePath)
    {
        // Checks the file first, then its containing folder, and opens only the folder, reporting
        // whichever one is missing.
        if (File.Exists(filePath))
        {
            string path = Path.GetDirectoryName(filePath);
            if (Directory.Exists(path))
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            else
            {
                await MyMessageBox.Inform("The path " + path + " was not found.");
            }
        }
        else
        {
            await MyMessageBox.Inform("The file " + filePath + " was not found.");
        }
    }
}

/*
 * Holds one file's source and destination paths while its text is transformed in steps. Contents
 * reads the source file until UpdateContents is first called. From then on, each update is written
 * to a temporary file beside the destination, and Contents reads that file back instead. Contents
 * should be read before the first update so that DetectedEncoding is set for writing the temporary
 * file, and Cleanup deletes the temporary file when processing is done.
 */
using System;
using System.IO;
using System.Text;

internal sealed partial class FileUpgradeData
{
    public string SourceFilePath { get; }
    public string UpgradedFilePath { get; }
    public Encoding? DetectedEncoding { get; private set; }

    public string SourceFilenameWithoutParentPath { get; }
    public string UpgradedFilenameWithoutParentPath { get; }
    public string OriginalSourceFilePath { get; }

    /// <summary>
    /// Built in the constructor, e.g. destination 'out/Foo.java' gives 'out/DorbevoTemp_Foo.tmp'
    /// when LastIndexOfPathSeparator returns the position of the last '/'; a file name with no dot
    /// leaves it null.
    /// </summary>
    readonly string temporaryFileName;

    /// <summary>
    /// Set by UpdateContents and never cleared, so Contents never returns to the source file after
    /// the first update.
    /// </summary>
    bool didUpdate;
                    
    public FileUpgradeData(string sourceFilePath, string upgradedFilePath)
    {
        this.SourceFilePath = sourceFilePath;
        this.OriginalSourceFilePath = sourceFilePath;
        this.UpgradedFilePath = upgradedFilePath;

        this.SourceFilenameWithoutParentPath = Path.GetFileName(sourceFilePath);
        this.UpgradedFilenameWithoutParentPath = Path.GetFileName(upgradedFilePath);

        int lastForwardSlash = StringFunctions.LastIndexOfPathSeparator(upgradedFilePath, -1);
        string path = upgradedFilePath.Substring(lastForwardSlash + 1);
        int lastDot = path.LastIndexOf('.');
        if (lastDot > -1)
        {           
            this.temporaryFileName = upgradedFilePath.Substring(0, lastForwardSlash + 1) + "DorbevoTemp_" + path.Substring(0, lastDot) + ".tmp";
        }
    }

    public string Contents
    {
        get
        {
            string contents;
            // Each read before an update re-reads the source file and refreshes DetectedEncoding.
            if (!this.didUpdate)
            {
                // Don't change the encoding throughout the file.
                FileIO.readFileIntoString(this.SourceFilePath, out contents, out Encoding encoding);
                this.DetectedEncoding = encoding;
            }
            else
            {
                if (File.Exists(this.temporaryFileName))
                {
                    FileIO.readFileIntoString(this.temporaryFileName, out contents);
                }
                else
                {
                    // A missing temporary file yields empty text.
                    contents = "";
                }
            }

            return contents;
        }
    }

    public void UpdateContents(string fileContents)
    {
        this.didUpdate = true;

        // The temporary file is written in the encoding detected from the source, or in whatever
        // DetectedEncoding holds if Contents was never read.
        FileIO.saveFileFromString(this.temporaryFileName, fileContents, this.DetectedEncoding);
    }

    // Cleans up the temp file.
    public void Cleanup()
    {
        if (File.Exists(this.temporaryFileName))
        {
            File.Delete(this.temporaryFileName);
        }
    }
}

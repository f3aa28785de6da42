using Dorbevo;

// The folder of the snippet boxes' last file (inserted or saved), kept across starts.
internal static class TextBoxSnippetSource
{
    /// <summary>
    /// Reads and writes go straight to FolderSettings, so the value is never held in this class.
    /// </summary>
    public static string inputDirectory
    {
        get => FolderSettings.LastInsertFileFolder;
        set => FolderSettings.LastInsertFileFolder = value;
    }
}

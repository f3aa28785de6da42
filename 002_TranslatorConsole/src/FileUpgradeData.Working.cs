// FileUpgradeData under the names the multi-file conversion uses (WorkingFile).
internal sealed partial class FileUpgradeData
{
    public string OriginalFullFileName => OriginalSourceFilePath;
    public string SourceFileName => SourceFilenameWithoutParentPath;
    /// <summary>
    /// FileName and RelativeFileName both give the upgraded name without its parent path, so no
    /// relative folder part is kept.
    /// </summary>
    public string FileName => UpgradedFilenameWithoutParentPath;
    public string RelativeFileName => UpgradedFilenameWithoutParentPath;
    public string TargetFullFileName => UpgradedFilePath;
    public string SourceContent => Contents;

    /// <summary>
    /// Content changes go through UpdateContents, and the flush only calls Cleanup.
    /// </summary>
    public void ChangeContentTo(string content) => UpdateContents(content);
    public void FlushCopySourceFromDisk() => Cleanup();
}

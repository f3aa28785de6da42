// The font of the changed-results window's boxes: both hold converted code, so the converted code font of the compare window.
internal static class ExplorerViewModel
{
    /// <summary>
    /// Both values come from the theme on each call; nothing is kept here.
    /// </summary>
    public static void GetDiffEditorFont(out string fontFamily, out float fontSize) => Theme.RetrieveFontSettingsForReportTarget(out fontFamily, out fontSize);
}

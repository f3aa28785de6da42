// Theme under the names winCompareSynced uses (FontHandler): the compare window's fonts.
internal static partial class Theme
{
    /// <summary>
    /// The compare window's original pane shares the report source font settings, so a font read or
    /// saved here is the same one the report source uses.
    /// </summary>
    public static void GetOriginalFont(out string fontFamily, out float fontSize) => RetrieveFontSettingsForReportSource(out fontFamily, out fontSize);
    public static void GetConvertedFont(out string fontFamily, out float fontSize) => RetrieveFontSettingsForReportTarget(out fontFamily, out fontSize);
    /// <summary>
    /// Each setter writes the same report setting that its getter above reads back.
    /// </summary>
    public static void SetOriginalFont(string fontFamily, float fontSize) => SaveFontSettingsForReportSource(fontFamily, fontSize);
    public static void SetConvertedFont(string fontFamily, float fontSize) => SaveFontSettingsForReportTarget(fontFamily, fontSize);
}

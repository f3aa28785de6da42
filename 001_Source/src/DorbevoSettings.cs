// The file encoding settings winFileEncoding sets: the code page the Java files are read with and the UTF-8 byte order mark.
internal static class DorbevoSettings
{
    /// <summary>
    /// Nothing is cached here: each get and each set goes straight to UserSettings.
    /// </summary>
    public static int defaultCodePage { get => UserSettings.InputFileEncodingDefault; set => UserSettings.InputFileEncodingDefault = value; }
    public static bool writeFilesWithUTF8BOM { get => UserSettings.IncludeUtf8Bom; set => UserSettings.IncludeUtf8Bom = value; }
}

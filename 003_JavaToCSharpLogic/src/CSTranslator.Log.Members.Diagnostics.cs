using System.IO;

// A cancelled conversion leaves the most recent logs, each while it is enabled, in the files the desktop's Diagnostics window shows.
public static partial class CSTranslatorLog
{
    public static void WriteMostRecentLogs()
    {
        if (IsLoggingEnabled)
            File.WriteAllText(FileHelper.ConversionProcessFile, MostRecentFileLogText.TrimStart());
        if (IsSnippetLoggingEnabled)
            File.WriteAllText(FileHelper.LastFewLinesFile, MostRecentSnippetLogText.TrimStart());
    }
}

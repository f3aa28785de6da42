/// <summary>The passes' trace log under the names the passes call it by.</summary>
public static partial class CSTranslatorLog
{
    /// <summary>
    /// _g610 and Enabled both report whether snippet logging is on.
    /// </summary>
    public static bool _g610 => IsSnippetLoggingEnabled;
    public static bool Enabled => IsSnippetLoggingEnabled;
    /// <summary>
    /// Records a pass's time for a file in the most recent file log.
    /// </summary>
    public static void LogDuration(string fileName, int milliseconds, string passTag) => AddToMostRecentFileLog(fileName, milliseconds, passTag);
    /// <summary>
    /// Callers pass member before fileName; AddToMostRecentSnippetLog receives fileName first.
    /// </summary>
    public static void _g614(string line, string member, string fileName, bool isRecursive) => AddToMostRecentSnippetLog(line, fileName, member, isRecursive);
    public static void LogLine(string line, string member, string fileName, bool isRecursive) => AddToMostRecentSnippetLog(line, fileName, member, isRecursive);
}

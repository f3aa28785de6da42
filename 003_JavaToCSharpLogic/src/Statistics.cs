// Counts of the last folder conversion: files, and the notes, warnings and tasks the converter wrote into them.
public static class Statistics
{
    /// <summary>
    /// Totals only grow through Add until initialize sets all four back to 0, so a caller must
    /// reset before each folder conversion.
    /// </summary>
    public static int FileCount { get; private set; }
    public static int NoteCount { get; private set; }
    public static int WarningCount { get; private set; }
    public static int TaskCount { get; private set; }

    public static void initialize()
    {
        FileCount = 0;
        NoteCount = 0;
        WarningCount = 0;
        TaskCount = 0;
    }

    public static void Add(string convertedCode)
    {
        FileCount++;
        // The markers are read from the base options on each Add. A marker changed mid-run only
        // affects the files counted after it.
        NoteCount += Count(convertedCode, OptionDeclarations.BaseOptions.NoteMessage);
        WarningCount += Count(convertedCode, OptionDeclarations.BaseOptions.WarningMessage);
        TaskCount += Count(convertedCode, OptionDeclarations.BaseOptions.TaskMessage);
    }

    private static int Count(string text, string marker)
    {
        var count = 0;
        // The empty check keeps IndexOf from matching at every position forever. Stepping past
        // each whole match means matches never overlap: "//" counts 2 in "////".
        if (marker.Length > 0)
            for (var i = text.IndexOf(marker, System.StringComparison.Ordinal); i > -1; i = text.IndexOf(marker, i + marker.Length, System.StringComparison.Ordinal))
                count++;
        return count;
    }

    /// <summary>
    /// For example, one file with two notes reads "1 file converted: 2 notes, 0 warnings, 0 tasks."
    /// </summary>
    public static string Report => FileCount + (FileCount == 1 ? " file" : " files") + " converted: " + NoteCount + " notes, " + WarningCount + " warnings, " + TaskCount + " tasks.";

    /// <summary>
    /// The current totals are added to the caller's counters, not written over them. A caller that
    /// passes counters of 1, 0, 0 after a run with 2 notes gets 3, 0, 0.
    /// </summary>
    public static void IncrementUserStatistics(ref int noteCount, ref int warningCount, ref int taskCount)
    {
        noteCount += NoteCount;
        warningCount += WarningCount;
        taskCount += TaskCount;
    }

    // the desktop's names
    public static void InitializeStatistics() => initialize();
    /// <summary>
    /// Same addition as above.
    /// </summary>
    public static void GetStatistics(ref int noteCount, ref int warningCount, ref int taskCount) => IncrementUserStatistics(ref noteCount, ref warningCount, ref taskCount);
}

internal static class DebugLog
{
    // Set from the user's settings (record_conversion_process / record_last_lines_parsed): the messages also go to the error stream.
    internal static bool Recording { get; set; }

    internal static void WriteLine(string message)
    {
        // Trace always gets the message; the error stream gets it too only while Recording is set.
        System.Diagnostics.Trace.WriteLine(message);
        if (Recording)
            System.Console.Error.WriteLine(message);
    }

    internal static void Write(string message) => WriteLine(message);
}

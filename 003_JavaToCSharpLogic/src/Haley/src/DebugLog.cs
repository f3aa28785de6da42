internal static class DebugLog
{
    internal static void WriteLine(string message) => System.Diagnostics.Trace.WriteLine(message);
}

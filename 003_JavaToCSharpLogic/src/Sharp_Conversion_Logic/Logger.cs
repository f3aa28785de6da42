/*
 * Writes log messages through Trace.WriteLine to the registered .NET trace listeners.
 */
namespace Sharp_Conversion_Logic;

internal static class Logger
{
    internal static class logger
    {
        internal static void Log(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}

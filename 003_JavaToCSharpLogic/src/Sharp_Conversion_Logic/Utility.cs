/*
 * Holds the line being converted and per-task switches; Task_enabled uses a value set in
 * TaskSettings first, otherwise it reads the option with the given default.
 */
using System.Collections.Generic;

namespace Sharp_Conversion_Logic;

internal static class Utility
{
    internal static string currentCSharpCodeLine;

    internal static readonly Dictionary<string, bool> TaskSettings = new Dictionary<string, bool>();

    internal static bool Task_enabled(string parameterName, bool defaultValue)
    {
        return TaskSettings.TryGetValue(parameterName, out bool enabled) ? enabled : AppCore.OptionsSettings.ReadBoolValue(parameterName, defaultValue);
    }
}

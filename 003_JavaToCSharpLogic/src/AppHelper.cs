using System;
using System.Collections.Generic;

// The user's settings by key, as the option properties read and write them: kept in the options (the options file).
internal static class AppHelper
{
    public static bool GetBoolSetting(string key, bool defaultValue) => AppCore.OptionsSettings.ReadBoolValue(key, defaultValue);

    public static void SetBoolSetting(string key, bool value) => AppCore.OptionsSettings.WriteValue(key, value);

    // the value stored under the key by its name in names; the value named defaultName when none is stored
    public static T GetEnumSetting<T>(string key, string defaultName, IReadOnlyDictionary<string, T> names) where T : struct, Enum
    {
        // A stored name is tried in names first, then as an enum member name. Anything unreadable
        // falls back to defaultName.
        if (DorbevoOptions.ContainsKey(key))
        {
            string name = AppCore.OptionsSettings.ReadStringValue(key, defaultName);
            if (names.TryGetValue(name, out T named))
                return named;
            if (Enum.TryParse(name, out T parsed))
                return parsed;
        }
        // When defaultName is not in names either, the result is default(T).
        return names.TryGetValue(defaultName, out T defaultValue) ? defaultValue : default;
    }

    /// <summary>
    /// Written as the member name, which GetEnumSetting reads back through Enum.TryParse.
    /// </summary>
    public static void SetEnumSetting<T>(string key, T value) where T : struct, Enum => AppCore.OptionsSettings.WriteValue(key, value.ToString());
}

using System;
using System.Collections.Generic;

// The user's settings by key, as the option properties read and write them (h10).
internal static class AppHelper
{
    private static readonly Dictionary<string, string> s_settings = new();

    public static bool GetBoolSetting(string key, bool defaultValue) =>
        s_settings.TryGetValue(key, out string value) && bool.TryParse(value, out bool result) ? result : defaultValue;

    public static void SetBoolSetting(string key, bool value) => s_settings[key] = value.ToString();

    // the value stored under the key by its name in names; the value named defaultName when none is stored
    public static T GetEnumSetting<T>(string key, string defaultName, IReadOnlyDictionary<string, T> names) where T : struct, Enum
    {
        if (s_settings.TryGetValue(key, out string name))
        {
            if (names.TryGetValue(name, out T named))
                return named;
            if (Enum.TryParse(name, out T parsed))
                return parsed;
        }
        return names.TryGetValue(defaultName, out T defaultValue) ? defaultValue : default;
    }

    public static void SetEnumSetting<T>(string key, T value) where T : struct, Enum => s_settings[key] = value.ToString();
}

using System.Resources;

// Reads the settings that ship with the library (SettingsReader.resx); the keys are stored encoded (reversed).
internal static class SettingsReader
{
    private static readonly ResourceManager settings = new ResourceManager(typeof(SettingsReader));

    internal static string Decode(string encodedKey)
    {
        char[] key = encodedKey.ToCharArray();
        System.Array.Reverse(key);
        return new string(key);
    }

    internal static string ReadValue(string key) => settings.GetString(key);
}

// The user's settings store (SettingsStore, AppSettings): the simple settings of the .usr file.
// A change is written to the file at once.
public static partial class DorbevoUser
{
    /// <summary>
    /// Each getter hands its key and default straight to the matching simple-setting reader and
    /// never calls Save, so reading never writes the file.
    /// </summary>
    public static string GetString(string key, string defaultValue) => GetSimpleSetting(key, defaultValue);
    public static bool GetBool(string key, bool defaultValue) => GetBoolSimpleSetting(key, defaultValue);
    public static int GetInt(string key, int defaultValue) => GetIntSimpleSetting(key, defaultValue);
    public static long GetLong(string key, long defaultValue) => GetLongSimpleSetting(key, defaultValue);

    /// <summary>
    /// Every setter pairs one SetSimpleSetting with one Save, so setting three keys in a row runs
    /// Save three times.
    /// </summary>
    public static void SetString(string key, string value) { SetSimpleSetting(key, value); Save(); }
    public static void SetBool(string key, bool value) { SetSimpleSetting(key, value); Save(); }
    public static void SetInt(string key, int value) { SetSimpleSetting(key, value); Save(); }
    public static void SetLong(string key, long value) { SetSimpleSetting(key, value); Save(); }
    public static void Delete(string key) { RemoveSimpleSetting(key); Save(); }

    /// <summary>
    /// UseByteOrderMark and EmitUtf8ByteOrderMark both read IncludeUTF8BOM on each access, so the
    /// two can never disagree.
    /// </summary>
    public static bool UseByteOrderMark => IncludeUTF8BOM;
    public static bool EmitUtf8ByteOrderMark => IncludeUTF8BOM;
    public static int DefaultCodePage => InputFileEncodingDefault;
}

// StringHelper's members under the names the console's file and folder helpers call.
public static partial class StringHelper
{
    /// <summary>
    /// The case-insensitive helpers forward their arguments unchanged to the matching
    /// StringExtensions methods.
    /// </summary>
    public static bool StartsWithIgnoreCase(string text, string value) => StringExtensions.StartsWithIgnoreCase(text, value);
    public static bool EqualsIgnoreCase(string text, string value) => StringExtensions.EqualsIgnoreCase(text, value);
    public static int IndexOfIgnoreCase(string text, string value, int startIndex) => StringExtensions.IndexOfIgnoreCase(text, value, startIndex);
    /// <summary>
    /// startIndex defaults to 0, so a call without it searches the whole path.
    /// </summary>
    public static int IndexOfSeparator(string path, int startIndex = 0) => StringExtensions.IndexOfPathSeparator(path, startIndex);
    public static int LastIndexOfSeparator(string path) => StringExtensions.LastIndexOfPathSeparator(path);
}

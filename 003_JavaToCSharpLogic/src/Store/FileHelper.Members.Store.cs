using System.Collections.Generic;
using System.IO;

public static partial class FileHelper
{
    // The program's diagnostic files (the desktop's winDiagnostics shows them), in the application data folder beside the settings store.
    public static string TraceFile => Path.Combine(AppDataFolder, "Trace.txt");
    public static string ConversionProcessFile => Path.Combine(AppDataFolder, "Conversion Process.txt");
    public static string LastFewLinesFile => Path.Combine(AppDataFolder, "Last Lines Parsed.txt");

    // The text operations FileHelper's lines call, as the console gave them (ordinal, everywhere in the text): the library's
    // TextHelper is StringHelper, whose Replace and Split skip string literals and brackets.
    private static class TextHelper
    {
        public static string ReplaceFirst(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringExtensions.ReplaceString(text, oldValue, newValue, replaceAll, caseSensitive);
        public static string Replace(string text, string oldValue, string newValue, bool replaceAll, bool caseSensitive) => StringExtensions.ReplaceString(text, oldValue, newValue, replaceAll, caseSensitive);
        public static List<string> Split(string text, char separator) => [.. text.Split(separator, System.StringSplitOptions.RemoveEmptyEntries)];
    }
}

using System.Collections.Generic;
using System.Linq;

// The desktop's settings store under the names its files call (Source/_g55.cs, left out of the build, was a copy of it):
// one store, the library's DorbevoUser that the console uses too (the same .usr file in the application data folder).
// A Set writes the file at once, as the console's store does; Save writes it again.
internal static class UserSettings
{
	public const int Utf8CodePage = DorbevoUser.utf8EncodingCodePage;
	public const int Windows1252CodePage = DorbevoUser.overrideOriginalEncodingCodePage;

	public static void Save() => DorbevoUser.Save();

	public static bool BypassUpgradeNotification { get => DorbevoUser.bypassUpgradeNotification; set => DorbevoUser.bypassUpgradeNotification = value; }
	// the "don't show again" of the renewal notice (winPremiumEditionRenewal): the store's one notification bypass
	public static bool BypassRenewalNotification { get => DorbevoUser.bypassUpgradeNotification; set => DorbevoUser.bypassUpgradeNotification = value; }

	public static string GetString(string key, string defaultValue) => DorbevoUser.GetString(key, defaultValue);
	public static bool GetBool(string key, bool defaultValue) => DorbevoUser.GetBool(key, defaultValue);
	public static int GetInt(string key, int defaultValue) => DorbevoUser.GetInt(key, defaultValue);
	public static long GetLong(string key, long defaultValue) => DorbevoUser.GetLong(key, defaultValue);
	public static float GetFloat(string key, float defaultValue) => DorbevoUser.GetFloatSimpleSetting(key, defaultValue);

	public static void SetString(string key, string value) => DorbevoUser.SetString(key, value);
	public static void SetBool(string key, bool value) => DorbevoUser.SetBool(key, value);
	public static void SetInt(string key, int value) => DorbevoUser.SetInt(key, value);
	public static void SetLong(string key, long value) => DorbevoUser.SetLong(key, value);
	public static void SetFloat(string key, float value) => DorbevoUser.SetString(key, value.ToString());
	public static void Remove(string key) => DorbevoUser.Delete(key);

	public static void AddRecentFolder(string source, string target) => DorbevoUser.AddRecentConversion(source, target);
	public static IReadOnlyList<RecentFolder> RecentFolders => DorbevoUser.Conversions.Select(x => new RecentFolder(x.Source, x.Target, x.ConversionDate)).ToList();

	public static void AddHistoryItem(string sourceName, string target, int notes, int warnings, int tasks) => DorbevoUser.AddVisibleConversionHistory(sourceName, target, notes, warnings, tasks);
	public static void RemoveHistoryItem(string sourceName) => DorbevoUser.Rollback(sourceName);
	public static void ClearHistory() => DorbevoUser.RollbackAll();
	public static IReadOnlyList<string[]> HistoryItems => DorbevoUser.VisibleConversionHistory;

	public static bool DefaultFileEncodingInitialized { get => DorbevoUser.DefaultFileEncodingInitialized; set => DorbevoUser.DefaultFileEncodingInitialized = value; }
	public static int InputFileEncodingDefault { get => DorbevoUser.InputFileEncodingDefault; set => DorbevoUser.InputFileEncodingDefault = value; }
	public static bool IncludeUtf8Bom { get => DorbevoUser.IncludeUTF8BOM; set => DorbevoUser.IncludeUTF8BOM = value; }
	public static bool RecordConversionProcess { get => DorbevoUser.RecordConversionProcess; set => DorbevoUser.RecordConversionProcess = value; }
	public static bool RecordLastLinesParsed { get => DorbevoUser.RecordLastLinesParsed; set => DorbevoUser.RecordLastLinesParsed = value; }

	// Settings (FileSystemHelper): the code page files are read with and whether UTF-8 files get a byte-order mark
	public static int DefaultCodePage => DorbevoUser.DefaultCodePage;
	public static bool EmitUtf8Identifier => DorbevoUser.EmitUtf8ByteOrderMark;

	// the snippet fonts the font dialog chose, kept where Theme reads them back
	public static void SaveSourceFont(string fontFamily, double fontSize) => Theme.SaveFontSettingsForSnippetSource(fontFamily, (float)fontSize);
	public static void SaveOutputFont(string fontFamily, double fontSize) => Theme.SaveFontSettingsForSnippetTarget(fontFamily, (float)fontSize);
}

using System.Linq;
using System.Text.RegularExpressions;

namespace Dorbevo
{
// The window helpers' settings (positions, folders, preferences, fonts): values in the user settings.
internal static class RegistryEditor
{
	/// <summary>
	/// Each of these forwards the key unchanged to UserSettings. A key written through one method
	/// is read by any other of the same type.
	/// </summary>
	public static string GetStringValue(string key, string defaultValue) => UserSettings.GetString(key, defaultValue);
	public static void PutStringValue(string key, string value) => UserSettings.SetString(key, value);
	public static int GetIntegerValue(string key, int defaultValue) => UserSettings.GetInt(key, defaultValue);
	public static void PutIntegerValue(string key, int value) => UserSettings.SetInt(key, value);
	public static bool GetBooleanValue(string key, bool defaultValue) => UserSettings.GetBool(key, defaultValue);
	public static void PutBooleanValue(string key, bool value) => UserSettings.SetBool(key, value);

	// under MyProperty (Theme, QuickConvert)
	public static string GetValue(string key, string defaultValue) => UserSettings.GetString(key, defaultValue);
	/// <summary>
	/// The default's type picks the overload. A const float default such as Theme's 14 selects this
	/// float version.
	/// </summary>
	public static float GetValue(string key, float defaultValue) => UserSettings.GetFloat(key, defaultValue);
	public static void SetValue(string key, string value) => UserSettings.SetString(key, value);
	public static void SetValue(string key, float value) => UserSettings.SetFloat(key, value);
	public static bool EncoderShouldEmitUTF8Identifier => UserSettings.IncludeUtf8Bom;

	// under PreferenceHandler (winCompareSynced)
	public static bool Load(string key, bool defaultValue) => UserSettings.GetBool(key, defaultValue);
	public static void Store(string key, bool value) => UserSettings.SetBool(key, value);
}

internal static class RegistryKeyNames
{
	// A settings key from a text such as a window title: its words in lower case joined by '_'.
	public static string FromText(string text) => string.Join("_", Regex.Split(text.ToLowerInvariant(), "[^a-z0-9]+").Where(word => word.Length > 0));
}

} // End of namespace

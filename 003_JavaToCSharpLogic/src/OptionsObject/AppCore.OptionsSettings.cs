/*
 * Gives the option readers and writers of several option classes a single path into
 * DorbevoOptions. Every getter, setter, existence check and removal ends in a DorbevoOptions call,
 * directly or through the three base readers and writers. The groups below are aliases under the
 * names each option class calls. Two calls under different group names with the same key reach the
 * same stored option. Nothing is cached here, so a write is seen by the next read under any name.
 */
using System.Collections.Generic;

public static partial class AppCore
{
	// The one options store (snake_case key, value as text) behind BaseOptions, CSHOptions, TranslationOptions and
	// BracesAndBrackets; DorbevoOptions keeps it and writes it to the options file. An option not stored has its default.
	public static class OptionsSettings
	{
		/// <summary>
		/// The default is returned only for a key with no stored value.
		/// </summary>
		public static bool ReadBoolValue(string key, bool defaultValue) => DorbevoOptions.GetSimpleOptionAsBool(key, defaultValue);
		public static int ReadIntValue(string key, int defaultValue) => DorbevoOptions.GetSimpleOptionAsInt(key, defaultValue);
		public static string ReadStringValue(string key, string defaultValue) => DorbevoOptions.GetSimpleOption(key, defaultValue);
		/// <summary>
		/// The overload is chosen by the value's static type: a bool goes to SetSimpleOptionAsBool,
		/// an int to SetSimpleOptionInt, and a string is stored as given.
		/// </summary>
		public static void WriteValue(string key, bool value) => DorbevoOptions.SetSimpleOptionAsBool(key, value);
		public static void WriteValue(string key, int value) => DorbevoOptions.SetSimpleOptionInt(key, value);
		public static void WriteValue(string key, string value) => DorbevoOptions.SetSimpleOption(key, value);

		// GeneralOptions (CSHOptions)
		public static bool GetGeneralValue(string key, bool defaultValue) => ReadBoolValue(key, defaultValue);
		public static string GetGeneralValue(string key, string defaultValue) => ReadStringValue(key, defaultValue);
		public static void SetGeneralValue(string key, bool value) => WriteValue(key, value);
		public static void SetGeneralValue(string key, string value) => WriteValue(key, value);
		/// <summary>
		/// HasGeneralValue and HasSetting both ask ContainsKey, so they always agree for a key. A
		/// removal through either group clears the key for every reader.
		/// </summary>
		public static bool HasGeneralValue(string key) => DorbevoOptions.ContainsKey(key);
		public static void RemoveGeneralValue(string key) => DorbevoOptions.RemoveSimpleOption(key);

		// OptionsHelper (TranslationOptions)
		public static bool GetBool(string key, bool defaultValue) => ReadBoolValue(key, defaultValue);
		public static void Set(string key, bool value) => WriteValue(key, value);
		/// <summary>
		/// The default is passed as option text and resolved through the same text-to-value map the
		/// stored text is looked up in.
		/// </summary>
		public static T GetEnum<T>(string key, string defaultOption, IReadOnlyDictionary<string, T> map) where T : struct
			=> DorbevoOptions.GetSimpleOptionAsEnum(key, defaultOption, map);
		public static void SetEnum<T>(string key, T value) => DorbevoOptions.SetSimpleOptionAsEnum(key, value);

		// AppUtilities (BracesAndBrackets)
		public static bool GetBoolSetting(string key, bool defaultValue) => ReadBoolValue(key, defaultValue);
		public static void SetSetting(string key, bool value) => WriteValue(key, value);
		public static bool HasSetting(string key) => DorbevoOptions.ContainsKey(key);
		public static void RemoveSetting(string key) => DorbevoOptions.RemoveSimpleOption(key);
	}
}

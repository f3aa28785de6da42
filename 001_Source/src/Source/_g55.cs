/*
 * Keeps per-user settings in memory and saves them as hand-built XML-like text in the app data
 * folder. The static constructor builds the file path, backs up any existing file, reads it and
 * parses three sections into one shared SettingsData instance: simple key/value strings,
 * conversion history grouped by source name, and recent source/target folder pairs. It then starts
 * logging with two of the loaded flags. Typed getters and setters keep every simple value as a
 * string in one dictionary, so reads convert on each call. Changes stay in memory until Save
 * rebuilds the whole text from the three section builders.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

internal static class UserSettings
{
	private const string SettingsFileExtension = ".usr";
	/// <summary>
	/// AddRecentFolder drops the oldest-added entry when this count is reached, and the fallback
	/// rebuild in ImportRecentFolders stops at it.
	/// </summary>
	private const int MaxRecentFolders = 10; // recent history size.

	/// <summary>
	/// Every accessor reads and writes this instance. The import methods replace or clear its
	/// collections.
	/// </summary>
	private static readonly SettingsData settings = new SettingsData();

	private static readonly string settingsFilePath;

	private const string BypassUpgradeNotificationKey = "bypass_upgrade_notification";
	private const string DefaultFileEncodingInitializedKey = "default_file_encoding_initialized";
	public const int Utf8CodePage = 65001;
	public const int Windows1252CodePage = 1252;
	private const string InputFileEncodingDefaultKey = "input_file_encoding_default";
	private const string IncludeUtf8BomKey = "include_utf8_bom";
	private const string RecordConversionProcessKey = "record_conversion_process";
	private const string RecordLastLinesParsedKey = "record_last_lines_parsed";

	static UserSettings()
	{
		Logger.Log("+ DorbevoUser constructor");

		// The product name has '/' replaced by a space so that it cannot add a directory level.
		// The resulting file name is that name plus ".usr".
		settingsFilePath = FileHelper.AppDataFolder + System.IO.Path.DirectorySeparatorChar + AppCore.CurrentProductName.Replace('/', ' ') + SettingsFileExtension;

		if (System.IO.File.Exists(settingsFilePath))
		{
			// The backup is copied before anything is parsed and overwrites any earlier backup, so
			// the file as it was on disk survives a later Save in this session.
			MakeUserSettingsBackup();
			string text;
			FileHelper.ReadFile(settingsFilePath, out text);
			ImportFromXml(text);
		}

		// Initialization runs after the import so that the two recording flags come from the
		// loaded file rather than from their defaults.
		Logger.Initialize(RecordConversionProcess, RecordLastLinesParsed);

		Logger.Log("- DorbevoUser constructor");
	}

	public static void Save()
	{
		// The full text is rewritten each time, so the file always holds the complete in-memory
		// state.
		FileHelper.WriteFile(settingsFilePath, ToXml, System.Text.Encoding.UTF8);
	}

	private static void ImportFromXml(string text)
	{
		Logger.Log("+ DorbevoUser.ImportFromXml");

		try
		{
			// Text without the root tag is ignored and the defaults stay. History must be imported
			// before recent folders, because ImportRecentFolders builds its list from the history
			// when its own section is missing. An exception is only logged, so any sections
			// already read stay loaded.
			if (text.Contains("<user_settings>"))
			{
				ImportSimpleSettings(text);
				ImportHistory(text);
				ImportRecentFolders(text);
			}

			Logger.Log("- DorbevoUser.ImportFromXml");
		}
		catch (Exception ex)
		{
			Logger.Log("- DorbevoUser.ImportFromXml - exception: " + ex.Message);
		}
	}

	private static string ToXml
	{
		get
		{
			return "<user_settings>" + SimpleSettingsXml + "\r\n" + RecentFoldersXml + "\r\n" + HistoryXml + "\r\n</user_settings>";
		}
	}

	private static void MakeUserSettingsBackup()
	{
		Logger.Log("+ MakeUserSettingsBackup");

		if (System.IO.File.Exists(settingsFilePath))
		{
			// For example, "App.usr" in the folder becomes "App - Bak.usr".
			string backupFilePath = settingsFilePath.Replace(SettingsFileExtension, " - Bak.usr");
			System.IO.File.Copy(settingsFilePath, backupFilePath, true);
		}

		Logger.Log("- MakeUserSettingsBackup");
	}

	public static bool BypassUpgradeNotification
	{
		get
		{
			return GetBool(BypassUpgradeNotificationKey, false);
		}
		set
		{
			SetBool(BypassUpgradeNotificationKey, value);
		}
	}

	[DebuggerHidden]
	public static string GetString(string key, string defaultValue)
	{
		string value;
		if (settings.SimpleSettings.TryGetValue(key, out value))
			return value;
		else
			return defaultValue;
	}

	[DebuggerHidden]
	public static bool GetBool(string key, bool defaultValue)
	{
		// Booleans are stored as "true" or "false". Convert.ToBoolean throws FormatException on
		// other stored text, and the default is not used in that case.
		return Convert.ToBoolean(GetString(key, defaultValue ? "true" : "false"));
	}
	[DebuggerHidden]
	public static int GetInt(string key, int defaultValue)
	{
		// int.Parse throws on stored text that is not a number or that overflows Int32. The
		// default only applies when the key is absent.
		return int.Parse(GetString(key, defaultValue.ToString()));
	}
	[DebuggerHidden]
	public static long GetLong(string key, long defaultValue)
	{
		return long.Parse(GetString(key, defaultValue.ToString()));
	}
	[DebuggerHidden]
	public static float GetFloat(string key, float defaultValue)
	{
		// The default is formatted with the current culture, and Convert.ToSingle parses with it
		// too, so the two agree within one culture.
		return Convert.ToSingle(GetString(key, defaultValue.ToString()));
	}

	[DebuggerHidden]
	public static void SetString(string key, string value) 
	{
		if (settings.SimpleSettings.ContainsKey(key))
			settings.SimpleSettings[key] = value;
		else
			settings.SimpleSettings.Add(key, value);
	}
	[DebuggerHidden]
	public static void SetBool(string key, bool value) 
	{
		SetString(key, value ? "true" : "false");
	}
	[DebuggerHidden]
	public static void SetInt(string key, int value) 
	{
		SetString(key, value.ToString());
	}
	[DebuggerHidden]
	public static void SetLong(string key, long value) 
	{
		SetString(key, value.ToString());
	}
	[DebuggerHidden]
	public static void SetFloat(string key, float value) 
	{
		SetString(key, value.ToString());
	}

	[DebuggerHidden]
	public static void Remove(string key)
	{
		if (settings.SimpleSettings.ContainsKey(key))
			settings.SimpleSettings.Remove(key);
	}

	private static string SimpleSettingsXml
	{
		get
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append("\r\n  <simple_settings>");

			if (settings.SimpleSettings.Count > 0)
			{
				// Keys are sorted so the saved file has a stable order. Each key goes through
				// EscapeTagName to form the tag name, and the value is written as it is.
				List<string> list = settings.SimpleSettings.Keys.ToList();
				list.Sort();

				foreach (string key in list)
				{
					string tagName = CommonLogic.EscapeTagName(key);
					sb.Append("\r\n    <" + tagName + ">" + settings.SimpleSettings[key] + "</" + tagName + ">");
				}
			}

			sb.Append("\r\n  </simple_settings>");

			return sb.ToString();
		}
	}

	private static void ImportSimpleSettings(string text) 
	{
		// The dictionary is replaced outright, so keys set before the import are discarded.
		settings.SimpleSettings = new Dictionary<string, string>();

		int startIndex = StringFunctions.IndexOf(text, "<simple_settings>"); // start index

		if (startIndex > -1)
		{
			// Locate the closing settings tag.
			int endIndex = StringFunctions.IndexOf(text, "</simple_settings", startIndex); // end index

			if (endIndex > -1)
			{
				// Find the next user setting key at the appropriate level.
				int index = startIndex;
				// Every '<' after the section start and before the section end is taken as an
				// opening tag, and the text up to the next '>' is the key. For example, in
				// "<simple_settings> <a>true</a></simple_settings>" the key is "a" and closeIndex
				// lands on "</a>".
				while ((index = text.IndexOf('<', index + 1)) > -1 && index < endIndex)
				{
					// Get the key from the opening tag.
					int tagEndIndex = text.IndexOf('>', index); // closing tag index
					string key = text.Substring(index + 1, tagEndIndex - index - 1).Trim();

					// Make sure the setting's closing tag exists before this section's closing tag.
					int closeIndex = StringFunctions.IndexOf(text, "</" + key + ">", tagEndIndex); // next closing key tag index

					if (closeIndex > -1 && closeIndex < endIndex)
					{
						string value = "";
						// An empty element such as "<a></a>" gives an empty string value.
						if (closeIndex != tagEndIndex + 1)
						{
							value = text.Substring(tagEndIndex + 1, closeIndex - tagEndIndex - 1);
						}

						// When a key appears twice, the first value wins.
						if (!settings.SimpleSettings.ContainsKey(key))
							settings.SimpleSettings.Add(key, value);

						// closeIndex + key.Length points past the '<' of the closing tag, so the
						// next search skips "</key>". For key "a", index becomes closeIndex + 1
						// and the search starts at closeIndex + 2. If no closing tag is found,
						// index stays put and the next '<' is tried.
						index = closeIndex + key.Length; // move the index to the next setting line
					}
				}
			}
		}
	}

	private static string RecentFoldersXml
	{
		get
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// Items are written in stored order, which is oldest-added first, and dates are
			// written as DateTime ticks. A blank line separates items.
			sb.Append("\r\n  <most_recent_folders_converted>");

			if (settings.RecentFolders.Count > 0)
			{
				bool isFirst = true;
				foreach (RecentFolder x in settings.RecentFolders)
				{
					if (!isFirst)
						sb.Append("\r\n");
					else
						isFirst = false;

					sb.Append("\r\n    <item>");
					sb.Append("\r\n      <source>" + x.Source + "</source>");
					sb.Append("\r\n      <target>" + x.Target + "</target>");
					sb.Append("\r\n      <conversion_date_ticks>" + x.ConversionDate.Ticks.ToString() + "</conversion_date_ticks>");
					sb.Append("\r\n    </item>");
				}
			}

			sb.Append("\r\n  </most_recent_folders_converted>");

			return sb.ToString();
		}
	}

	private static void ImportRecentFolders(string text)
	{
		int index = StringFunctions.IndexOf(text, "<most_recent_folders_converted>");

		// Older settings files have no recent folders section, so it is built from the history.
		if (index == -1)
		{
			// Fallback rebuild: for each source, the first history target whose date text parses
			// becomes one recent folder, up to MaxRecentFolders.
			int count = 0;
			foreach (string sourceName in settings.History.Keys)
			{
				foreach (HistoryTarget x in settings.History[sourceName])
				{
					DateTime conversionDate;

					if (DateTime.TryParse(x.ConversionDate, out conversionDate))
					{
						count++;
						settings.RecentFolders.Add(new RecentFolder(sourceName, x.Target, conversionDate));
						break;
					}
				}

				if (count == MaxRecentFolders)
					break;
			}
		}

		if (index > -1)
		{
			int endIndex = StringFunctions.IndexOf(text, "</most_recent_folders_converted", index); // end index

			if (endIndex > -1)
			{
				// The list is cleared only when the section is found and closed, so a truncated
				// section leaves the current list alone.
				settings.RecentFolders.Clear();

				// Find each recent folders converted at the appropriate level.
				int itemIndex = index;
				while ((itemIndex = StringFunctions.IndexOf(text, "<item>", itemIndex + 1)) > -1 && itemIndex < endIndex)
				{
					int closeIndex = StringFunctions.IndexOf(text, "</item>", itemIndex); // next closing item tag index

					// A missing "</item>" ends parsing and keeps the items read so far.
					if (closeIndex == -1)
						return;

					long ticks;
					// An item is skipped when its ticks do not parse or when its source or target
					// is empty.
					if (long.TryParse(CommonLogic.GetTagValue(text, "conversion_date_ticks", itemIndex, closeIndex), out ticks))
					{
						string source = CommonLogic.GetTagValue(text, "source", itemIndex, closeIndex);
						if (source.Length == 0)
							continue;

						string target = CommonLogic.GetTagValue(text, "target", itemIndex, closeIndex);
						if (target.Length == 0)
							continue;

						settings.RecentFolders.Add(new RecentFolder(source, target, new DateTime(ticks)));
					}

					// The next "<item>" search starts after this item's closing tag.
					itemIndex = closeIndex; // move the index to the next setting line
				}
			}
		}
	}

	/// <summary>
	/// An entry with the same source and target is removed, then re-added at the end with the
	/// current time. Otherwise, if the list holds MaxRecentFolders entries, index 0 (the oldest
	/// added) is dropped. With 10 entries and a new pair, the count stays at 10.
	/// </summary>
	public static void AddRecentFolder(string source, string target)
	{
		RecentFolder item = null; // prep for removal
		foreach (RecentFolder x in settings.RecentFolders)
		{
			if (x.Source == source && x.Target == target)
			{
				item = x;
				break;
			}
		}

		if (item != null)
			settings.RecentFolders.Remove(item);

		else if (settings.RecentFolders.Count == MaxRecentFolders)
			settings.RecentFolders.RemoveAt(0);

		settings.RecentFolders.Add(new RecentFolder(source, target, DateTime.Now));
	}

	public static IReadOnlyList<RecentFolder> RecentFolders
	{
		get
		{
			// Returns a new list sorted newest first. Changing it does not touch the stored list.
			return settings.RecentFolders.OrderByDescending(x => x.ConversionDate).ToList();
		}
	}

	private static string HistoryXml
	{
		get
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append("\r\n  <history_items>");

			if (settings.History.Count > 0)
			{
				bool isFirst = true;
				foreach (string sourceName in settings.History.Keys)
				{
					// Sources whose target list is empty are left out of the file. Dates are
					// written as the stored strings.
					if (settings.History[sourceName].Count > 0)
					{
						if (!isFirst)
							sb.Append("\r\n");
						else
							isFirst = false;

						sb.Append("\r\n    <item>");
						sb.Append("\r\n      <source_name>" + sourceName + "</source_name>");

						sb.Append("\r\n      <targets>");
						bool isFirst2 = true;
						foreach (HistoryTarget x in settings.History[sourceName])
						{
							if (!isFirst2)
								sb.Append("\r\n");
							else
								isFirst2 = false;

							sb.Append("\r\n        <target_and_stats>");
							sb.Append("\r\n          <target>" + x.Target + "</target>");
							sb.Append("\r\n          <note_count>" + x.NoteCount.ToString() + "</note_count>");
							sb.Append("\r\n          <warning_count>" + x.WarningCount.ToString() + "</warning_count>");
							sb.Append("\r\n          <task_count>" + x.TaskCount.ToString() + "</task_count>");
							sb.Append("\r\n          <conversion_date>" + x.ConversionDate + "</conversion_date>");
							sb.Append("\r\n        </target_and_stats>");
						}
						sb.Append("\r\n      </targets>");

						sb.Append("\r\n    </item>");
					}
				}
			}

			sb.Append("\r\n  </history_items>");

			return sb.ToString();
		}
	}

	private static void ImportHistory(string text)
	{
		int startIndex = StringFunctions.IndexOf(text, "<history_items>"); // start index

		if (startIndex > -1)
		{
			// Locate the closing tag.
			int endIndex = StringFunctions.IndexOf(text, "</history_items", startIndex); // end index

			if (endIndex > -1)
			{
				// The history is cleared only when both section tags are found.
				settings.History.Clear();

				// Find items at the appropriate level.
				int itemIndex = startIndex;
				while ((itemIndex = StringFunctions.IndexOf(text, "<item>", itemIndex + 1)) > -1 && itemIndex < endIndex)
				{
					// Make sure the setting's item closing tag exists before this section's closing tag.
					int closeIndex = StringFunctions.IndexOf(text, "</item>", itemIndex); // next item closing tag index

					if (closeIndex == -1)
						return;

					string sourceName = CommonLogic.GetTagValue(text, "source_name", itemIndex, closeIndex);

					// Each item starts a new list for its source, and the targets inside the item
					// are added to it in file order.
					settings.History.Add(sourceName, new List<HistoryTarget>());

					int targetIndex = itemIndex;
					while ((targetIndex = StringFunctions.IndexOf(text, "<target_and_stats>", targetIndex + 1)) > -1 && targetIndex < closeIndex)
					{
						// Make sure the setting's closing tag exists before the item's closing tag.
						int targetCloseIndex = StringFunctions.IndexOf(text, "</target_and_stats>", targetIndex); // next closing user setting tag index

						if (targetCloseIndex == -1)
							break;

						string target = CommonLogic.GetTagValue(text, "target", targetIndex, targetCloseIndex);
						// NumberParser converts the counts, and HistoryTarget then clamps any
						// negative count to 0.
						int notes = NumberParser.ToInt32(CommonLogic.GetTagValue(text, "note_count", targetIndex, targetCloseIndex));
						int warnings = NumberParser.ToInt32(CommonLogic.GetTagValue(text, "warning_count", targetIndex, targetCloseIndex));
						int tasks = NumberParser.ToInt32(CommonLogic.GetTagValue(text, "task_count", targetIndex, targetCloseIndex));
						string date = CommonLogic.GetTagValue(text, "conversion_date", targetIndex, targetCloseIndex);

						settings.History[sourceName].Add(new HistoryTarget(target, notes, warnings, tasks, date));

						// The next "<target_and_stats>" search resumes after this block, and the
						// loop stops at the item's closing tag.
						targetIndex = targetCloseIndex;
					}

					itemIndex = closeIndex;
				}
			}
		}
	}

	public static void AddHistoryItem(string sourceName, string target, int notes, int warnings, int tasks)
	{
		// A new source gets an empty list. For a known source, an existing entry with the same
		// target is removed, so the new one is added at the end with today's date.
		if (!settings.History.ContainsKey(sourceName))
			settings.History.Add(sourceName, new List<HistoryTarget>());
		else
			for (int i = 0; i < settings.History[sourceName].Count; i++)
			{
				if (settings.History[sourceName][i].Target == target)
				{
					settings.History[sourceName].RemoveAt(i);
					break;
				}
			}

		// The date is stored as culture-formatted short-date text. The fallback in
		// ImportRecentFolders parses it again with DateTime.TryParse.
		settings.History[sourceName].Add(new HistoryTarget(target, notes, warnings, tasks, DateTime.Now.ToShortDateString()));
	}

	public static void RemoveHistoryItem(string sourceName)
	{
		if (settings.History.ContainsKey(sourceName))
			settings.History.Remove(sourceName);
	}

	public static void ClearHistory()
	{
		settings.History.Clear();
	}

	public static IReadOnlyList<string[]> HistoryItems
	{
		get
		{
			// Builds flat rows of source, target, date text and stats text, in dictionary order
			// and then list order.
			List<string[]> items = new List<string[]>();

			foreach (string source in settings.History.Keys)
				foreach (HistoryTarget x in settings.History[source])
					items.Add(new string[] { source, x.Target, x.ConversionDate, FormatStats(x.NoteCount, x.WarningCount, x.TaskCount) });

			return items;
		}
	}

	/// <summary>
	/// Joins the non-zero counts with plural-aware wording. For example, (2, 1, 3) gives "2 notes,
	/// 1 warning, &amp; 3 tasks", (2, 0, 3) gives "2 notes &amp; 3 tasks", (0, 1, 3) gives "1
	/// warning &amp; 3 tasks", and (0, 0, 0) gives an empty string.
	/// </summary>
	private static string FormatStats(int notes, int warnings, int tasks)
	{
		bool addedNotes = notes != 0;
		bool addedWarnings = warnings != 0;
		bool addedTasks = tasks != 0;

		string stats = "";
		if (addedNotes)
		{
			if (notes == 1)
				stats += "1 note";
			else
				stats += notes + " notes";
		}

		if (addedWarnings)
		{
			if (addedNotes && addedTasks)
				stats += ", ";
			else if (addedNotes && ! addedTasks)
				stats += " & ";

			if (warnings == 1)
				stats += "1 warning";
			else
				stats += warnings + " warnings";
		}

		if (addedTasks)
		{
			if (addedNotes && addedWarnings)
				stats += ", & ";
			else if (addedNotes || addedWarnings)
				stats += " & ";

			if (tasks == 1)
				stats += "1 task";
			else
				stats += tasks + " tasks";
		}

		return stats;
	}

	public static bool DefaultFileEncodingInitialized
	{
		get
		{
			return GetBool(DefaultFileEncodingInitializedKey, false);
		}
		set
		{
			SetBool(DefaultFileEncodingInitializedKey, value);
		}
	}

	public static int InputFileEncodingDefault
	{
		get
		{
			// Defaults to the UTF-8 code page when nothing is stored.
			return GetInt(InputFileEncodingDefaultKey, Utf8CodePage);
		}
		set
		{
			SetInt(InputFileEncodingDefaultKey, value);
		}
	}

	public static bool IncludeUtf8Bom
	{
		get
		{
			// Without a stored value, the default is false on Linux and macOS and true on any
			// other platform.
			if (Platform.IsLinux)
				return GetBool(IncludeUtf8BomKey, false);

			if (Platform.IsMacOS)
				return GetBool(IncludeUtf8BomKey, false);

			return GetBool(IncludeUtf8BomKey, true);
		}
		set
		{
			SetBool(IncludeUtf8BomKey, value);
		}
	}

	public static bool RecordConversionProcess
	{
		get
		{
			return GetBool(RecordConversionProcessKey, false);
		}
		set
		{
			SetBool(RecordConversionProcessKey, value);
		}
	}

	public static bool RecordLastLinesParsed
	{
		get
		{
			return GetBool(RecordLastLinesParsedKey, false);
		}
		set
		{
			SetBool(RecordLastLinesParsedKey, value);
		}
	}

	/// <summary>
	/// Holds one conversion result. The counts are never negative, and the date is kept as text,
	/// not parsed.
	/// </summary>
	private class HistoryTarget
	{
		public HistoryTarget(string target, int noteCount, int warningCount, int taskCount, string conversionDate)
		{
			Target = target;
			NoteCount = noteCount;
			WarningCount = warningCount;
			TaskCount = taskCount;
			ConversionDate = conversionDate;

			if (NoteCount < 0)
				NoteCount = 0;

			if (WarningCount < 0)
				WarningCount = 0;

			if (TaskCount < 0)
				TaskCount = 0;
		}

		public string Target
		{
			get;
		}
		public int NoteCount
		{
			get;
		}
		public int WarningCount
		{
			get;
		}
		public int TaskCount
		{
			get;
		}
		// conversion date
		public string ConversionDate
		{
			get;
		}
	}

	/// <summary>
	/// Holds an immutable pair of a name and a note.
	/// </summary>
	private class FolderNote
	{
		public FolderNote(string name, string note)
		{
			Name = name;
			Note = note;
		}

		public string Name
		{
			get;
		}
		public string Note
		{
			get;
		}
	}

	/// <summary>
	/// SimpleSettings and History are assignable fields so an import can replace them.
	/// RecentFolders is get-only and is changed in place.
	/// </summary>
	private class SettingsData
	{
		public SettingsData()
		{
		}

		public Dictionary<string, string> SimpleSettings = new Dictionary<string, string>();
		public Dictionary<string, List<HistoryTarget>> History = new Dictionary<string, List<HistoryTarget>>();
		public List<RecentFolder> RecentFolders { get; } = new List<RecentFolder>();
	}
}

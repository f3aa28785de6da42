/*
 * Keeps per-user state in memory for the whole process: string-valued simple settings with typed
 * accessors, a capped list of recently converted source and target pairs, and per-source
 * conversion history with note, warning and task counts. The static constructor loads this state
 * once from a .usr file under the user files backup folder, after copying that file to a backup,
 * and Save rewrites the whole file. The file is XML-shaped text built by string concatenation. It
 * is read back by scanning indexes for known tags rather than with an XML parser. Import reads the
 * history before the recent list, because the recent list falls back to the history when its own
 * section is absent.
 */
using JavaToCSharpLogic;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

public static partial class DorbevoUser
{
    #region Inner Classes

    /// <summary>
    /// One target's result for a source. Counts below zero are stored as zero, e.g. a parsed -3
    /// becomes 0, so GetConversionStats only sees zero or positive counts; the date stays as the
    /// text it was written or read with.
    /// </summary>
    private class ConversionStats
    {
        public string Target { get; }
        public int noteCount { get; }
        public int warningCount { get; }
        public int taskCount { get; }

        public string ConversionDate { get; }

        public ConversionStats(string target, int noteCount, int warningCount, int taskCount, string conversionDate)
        {
            this.Target = target;
            this.noteCount = noteCount;
            this.warningCount = warningCount;
            this.taskCount = taskCount;

            ConversionDate = conversionDate;

            if (this.noteCount < 0)
                this.noteCount = 0;

            if (this.warningCount < 0)
                this.warningCount = 0;

            if (this.taskCount < 0)
                this.taskCount = 0;
        }
    }

    private class FileTargetTimestamp
    {
        public string SourceName { get; }
        public string Target { get; }

        public FileTargetTimestamp(string sourceName, string target)
        {
            this.SourceName = sourceName;
            this.Target = target;
        }
    }

    /// <summary>
    /// All three collections start empty and are filled only from the file or by the public
    /// methods; each maps to one section of the saved file.
    /// </summary>
    private class UserData
    {
        // Uses the "simple_settings" section.
        public Dictionary<string, string> simpleSettings = new Dictionary<string, string>();

        // Uses the "history_items" section.
        public Dictionary<string, List<ConversionStats>> visibleConversionHistory = new Dictionary<string, List<ConversionStats>>();

        // Uses the "most_recent_folders_converted" section.
        public List<ConversionRecord> mostRecentConversions { get; } = [];
    }

    #endregion Inner Classes

    #region Instance Data

    /// <summary>
    /// The single store shared by every static member; ImportSimpleSettings swaps in a new
    /// simpleSettings dictionary rather than clearing the old one.
    /// </summary>
    private static readonly UserData userData = new UserData();

    /// <summary>
    /// Set once in the static constructor; Save and the backup both use it.
    /// </summary>
    private static readonly string userProfileFilename;

    private const string bypassUpgradeNotificationKey = "bypass_upgrade_notification";

    /// <summary>
    /// Caps the recent-conversions list in AddRecentConversion and the number of sources taken by
    /// the legacy import.
    /// </summary>
    private const int maxFoldersToRemember = 10;

    private const string defaultFileEncodingInitializedKey = "default_file_encoding_initialized";


    /// <summary>
    /// 65001 is the Windows code page number for UTF-8 and is the default for
    /// InputFileEncodingDefault.
    /// </summary>
    public const int utf8EncodingCodePage = 65001;
    public const int overrideOriginalEncodingCodePage = 1252;

    private const string inputFileEncodingDefaultKey = "input_file_encoding_default";
    public static int InputFileEncodingDefault
    {
        // The value is stored as text and read back with int.Parse, which throws if the stored
        // text is not a whole number.
        get { return GetIntSimpleSetting(inputFileEncodingDefaultKey, utf8EncodingCodePage); }
        set { SetSimpleSetting(inputFileEncodingDefaultKey, value); }
    }

    private const string includeUTF8BOMKey = "include_utf8_bom";
    public static bool IncludeUTF8BOM
    {
        // A stored value wins in every branch; only the default differs: false for the
        // command-line converter or before defaults load, and true otherwise.
        get
        {
            // If defaults were not loaded yet, don't include a BOM for now.
            if (PseudoMigration.CommandLineConverter)
                return GetBoolSimpleSetting(includeUTF8BOMKey, false);

            if (PseudoMigration.DefaultsNotLoaded)
                return GetBoolSimpleSetting(includeUTF8BOMKey, false);

            return GetBoolSimpleSetting(includeUTF8BOMKey, true);
        }
        set { SetSimpleSetting(includeUTF8BOMKey, value); }
    }

    const string recordConversionProcessKey = "record_conversion_process";
    /// <summary>
    /// The static constructor passes this flag and RecordLastLinesParsed to
    /// JavaCore.setRecordingOptions once, after import; the setters only change the stored setting.
    /// </summary>
    public static bool RecordConversionProcess
    {
        get { return GetBoolSimpleSetting(recordConversionProcessKey, false); }
        set { SetSimpleSetting(recordConversionProcessKey, value); }
    }

    const string recordLastLinesParsedKey = "record_last_lines_parsed";
    public static bool RecordLastLinesParsed
    {
        get { return GetBoolSimpleSetting(recordLastLinesParsedKey, false); }
        set { SetSimpleSetting(recordLastLinesParsedKey, value); }
    }

    #endregion Instance Data

    #region Load / Save

    /// <summary>
    /// Runs once, before the first use of any member. Without a .usr file, every setting keeps its
    /// default and both lists stay empty.
    /// </summary>
    static DorbevoUser()
    {
        JavaCore.consoleOutput("+ DorbevoUser constructor");

        // Slashes in the product name become spaces so the name stays a single file name, e.g.
        // 'A/B' gives 'A B.usr'.
        userProfileFilename = FileIO.UserFilesBackupFolder + Path.DirectorySeparatorChar +
            AppCore.CurrentProductName.Replace("/", " ") +
            ".usr";

        if (File.Exists(userProfileFilename))
        {
            // The backup is made before import, so it keeps the file as it was before this session
            // could save over it.
            MakeUserSettingsBackup();

            string data;
            FileIO.loadFileIntoString(userProfileFilename, out data);

            ImportFromXml(data);
        }

        // Called after import so that saved recording choices take effect.
        JavaCore.setRecordingOptions(RecordConversionProcess, RecordLastLinesParsed);

        JavaCore.consoleOutput("- DorbevoUser constructor");
    }

    public static void Save()
    {
        // Writes all three sections together, replacing the file's whole contents.
        FileIO.saveFileFromString(userProfileFilename, GetXml, Encoding.UTF8);
    }

    private static void ImportFromXml(string xml)
    {
        JavaCore.consoleOutput("+ DorbevoUser.ImportFromXml");
        
        try
        {
            // Text without the root tag loads nothing. An exception from any import step is logged
            // and swallowed, and whatever the earlier steps loaded is kept. History must load
            // before the recent folders because their legacy fallback reads it.
            if (xml.Contains("<user_settings>"))
            {
                ImportSimpleSettings(xml);
                ImportHistoryItems(xml);
                ImportMostRecentlyConvertedFolders(xml);
            }
           
            JavaCore.consoleOutput("- DorbevoUser.ImportFromXml");
        }
        catch (System.Exception ex)
        {
            JavaCore.consoleOutput("- DorbevoUser.ImportFromXml - exception: " + ex.Message);
        }
    }

    private static string GetXml
    {
        get
        {
            // Section order does not matter to the import, which finds each section by its tag
            // name.
            return "<user_settings>" +
                SimpleSettingsXml + "\r\n" +
                MostRecentlyConvertedFoldersXml + "\r\n" +
                HistoryItemsXml +
                "\r\n</user_settings>";
        }
    }

    private static void MakeUserSettingsBackup()
    {
        JavaCore.consoleOutput("+ MakeUserSettingsBackup");

        if (File.Exists(userProfileFilename))
        {
            // 'X.usr' becomes 'X - Bak.usr', and the overwrite flag lets each startup replace the
            // previous backup.
            string backupFilename = userProfileFilename.Replace(".usr", " - Bak.usr");

            File.Copy(userProfileFilename, backupFilename, true);
        }

        JavaCore.consoleOutput("- MakeUserSettingsBackup");
    }

    #endregion Load / Save

    #region Bypass Upgrade Notification

    public static bool bypassUpgradeNotification
    {
        // Defaults to false when never stored.
        get { return GetBoolSimpleSetting(bypassUpgradeNotificationKey, false); }
        set { SetSimpleSetting(bypassUpgradeNotificationKey, value); }
    }

    #endregion Bypass Upgrade Notification

    #region Simple Settings

    // string getter.
    [DebuggerHidden]
    public static string GetSimpleSetting(string key, string defaultValue)
    {
        string value;
        // Keys are matched exactly. After a reload, each key is the tag name written by
        // ToSnakeCase, so a key only survives a save and reload if ToSnakeCase leaves it
        // unchanged.
        if (userData.simpleSettings.TryGetValue(key, out value))
        {
            return value;
        }

        return defaultValue;
    }

    // Retrieves a bool simple setting.
    [DebuggerHidden]
    public static bool GetBoolSimpleSetting(string key, bool defaultValue)
    {
        // The default is turned into 'true' or 'false' text, so stored and default values both go
        // through Convert.ToBoolean, which ignores case and throws on any other text.
        return Convert.ToBoolean(GetSimpleSetting(key, defaultValue ? "true" : "false"));
    }

    // Retrieves an int simple setting.
    [DebuggerHidden]
    public static int GetIntSimpleSetting(string key, int defaultValue)
    {
        // int.Parse throws if the stored text is not a whole number, e.g. 'abc'.
        return int.Parse(GetSimpleSetting(key, defaultValue.ToString()));
    }

    // Retrieves a long simple setting.
    [DebuggerHidden]
    public static long GetLongSimpleSetting(string key, long defaultValue)
    {
        // Same rule as the int getter, over the long range.
        return long.Parse(GetSimpleSetting(key, defaultValue.ToString()));
    }

    // Retrieves a float simple setting.
    [DebuggerHidden]
    public static float GetFloatSimpleSetting(string key, float defaultValue)
    {
        // ToString and Convert.ToSingle both use the current culture, so a value written as '1,5'
        // under one culture may not read back under another.
        return Convert.ToSingle(GetSimpleSetting(key, defaultValue.ToString()));
    }

    // String setter.
    [DebuggerHidden]
    public static void SetSimpleSetting(string key, string value)
    {
        // Adds the key or overwrites its value, so a key is never duplicated.
        if (userData.simpleSettings.ContainsKey(key))
        {
            userData.simpleSettings[key] = value;
        }
        else
        {
            userData.simpleSettings.Add(key, value);
        }
    }

    // bool setter.
    [DebuggerHidden]
    public static void SetSimpleSetting(string key, bool value)
    {
        // Stores lowercase 'true' or 'false', the same text GetBoolSimpleSetting uses for
        // defaults.
        SetSimpleSetting(key, value ? "true" : "false");
    }

    // int setter.
    [DebuggerHidden]
    public static void SetSimpleSetting(string key, int value)
    {
        SetSimpleSetting(key, value.ToString());
    }

    // long setter.
    [DebuggerHidden]
    public static void SetSimpleSetting(string key, long value)
    {
        SetSimpleSetting(key, value.ToString());
    }

    // float setter.
    [DebuggerHidden]
    public static void SetSimpleSetting(string key, float value)
    {
        SetSimpleSetting(key, value.ToString());
    }

    // Remover.
    [DebuggerHidden]
    public static void RemoveSimpleSetting(string key)
    {
        // Removing an absent key does nothing.
        if (userData.simpleSettings.ContainsKey(key))
        {
            userData.simpleSettings.Remove(key);
        }
    }

    private static string SimpleSettingsXml
    {
        get
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("\r\n  <simple_settings>");

            if (userData.simpleSettings.Count > 0)
            {
                // Keys are written in sorted order, so the file's order does not depend on
                // insertion order.
                List<string> keys = userData.simpleSettings.Keys.ToList();
                keys.Sort();

                foreach (string key in keys)
                {
                    string xmlString = TranslationRules.ToSnakeCase(key);
                    // Each pair becomes one element, e.g. key include_utf8_bom with value true
                    // gives <include_utf8_bom>true</include_utf8_bom> when ToSnakeCase leaves that
                    // key as is.
                    builder.Append("\r\n    <" + xmlString + ">" + userData.simpleSettings[key] + "</" + xmlString + ">");
                }
            }

            builder.Append("\r\n  </simple_settings>");

            return builder.ToString();
        }
    }

    private static void ImportSimpleSettings(string xml)
    {
        // Every earlier setting is dropped here, so an absent or unclosed section leaves the
        // settings empty.
        userData.simpleSettings = new Dictionary<string, string>();

        int start = StringFunctions.IndexOf(xml, "<simple_settings>");
        if (start > -1)
        {
            int end = StringFunctions.IndexOf(xml, "</simple_settings", start);
            if (end > -1)
            {
                // The first '<' after the section's own opening tag starts the first child
                // element.
                int begin = xml.IndexOf('<', start + 1);
                while (begin > -1 && begin < end)
                {
                    int pos = xml.IndexOf('>', begin);
                    // The tag text becomes the key, e.g. '<a>1</a>' gives key 'a' with value '1',
                    // and '<b></b>' gives key 'b' with an empty value.
                    string name = xml.Substring(begin + 1, pos - begin - 1).Trim();

                    int uEnd = StringFunctions.IndexOf(xml, "</" + name + ">", pos);
                    // A tag whose closing tag is not found before the section end is skipped, and
                    // scanning resumes at the next '<'.
                    if (uEnd > -1 && uEnd < end)
                    {
                        string content;
                        if (uEnd == pos + 1)
                        {
                            content = "";
                        }
                        else
                        {
                            content = xml.Substring(pos + 1, uEnd - pos - 1);
                        }

                        // When a key repeats, the first value is kept.
                        if (!userData.simpleSettings.ContainsKey(name))
                        {
                            userData.simpleSettings.Add(name, content);
                        }

                        // This lands inside the closing tag, so the next '<' search starts past
                        // that tag's '<' and reaches the following element or the section end,
                        // which stops the loop.
                        begin = uEnd + name.Length;
                    }

                    int next = xml.IndexOf('<', begin + 1);
                    begin = next;
                }
            }
        }
    }

    #endregion Simple Settings

    #region Most Recent Folders Converted

    /// <summary>
    /// Dates are written as DateTime ticks so they reload exactly, unlike history dates, which are
    /// short date strings; a blank line separates items.
    /// </summary>
    private static string MostRecentlyConvertedFoldersXml
    {
        get
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("\r\n  <most_recent_folders_converted>");

            if (userData.mostRecentConversions.Count > 0)
            {
                bool firstTime = true;
                foreach (ConversionRecord item in userData.mostRecentConversions)
                {
                    if (!firstTime)
                    {
                        builder.Append("\r\n");
                    }
                    else
                    {
                        firstTime = false;
                    }

                    builder.Append("\r\n    <item>");

                    builder.Append("\r\n      <source>" + item.Source + "</source>");
                    builder.Append("\r\n      <target>" + item.Target + "</target>");
                    builder.Append("\r\n      <conversion_date_ticks>" + item.ConversionDate.Ticks.ToString() + "</conversion_date_ticks>");

                    builder.Append("\r\n    </item>");
                }
            }

            builder.Append("\r\n  </most_recent_folders_converted>");

            return builder.ToString();
        }
    }

    #region Legacy functionality

    /// <summary>
    /// Without the section, the list is rebuilt from the history. Each source contributes its first
    /// entry whose date parses, and at most maxFoldersToRemember sources are taken.
    /// </summary>
    private static void ImportMostRecentlyConvertedFolders(string xml)
    {
        int begin = StringFunctions.IndexOf(xml, "<most_recent_folders_converted>");
        if (begin == -1)
        {
            int count = 0;
            foreach (string item in userData.visibleConversionHistory.Keys)
            {
                foreach (ConversionStats timeStamp in userData.visibleConversionHistory[item])
                {
                    // DateTime.TryParse uses the current culture, matching the ToShortDateString
                    // text that AddVisibleConversionHistory writes; an entry whose date does not
                    // parse is passed over for the next one.
                    if (System.DateTime.TryParse(timeStamp.ConversionDate, out DateTime date))
                    {
                        ++count;
                        userData.mostRecentConversions.Add(new ConversionRecord(item, timeStamp.Target, date));
                        break;
                    }
                }

                // count rises only when a source gave an entry, so sources with no parsable date
                // do not use up the cap.
                if (count == DorbevoUser.maxFoldersToRemember)
                {
                    break;
                }
            }
        }

        // When the section exists, its items replace the list; an unclosed section leaves the list
        // unchanged.
        if (begin > -1)
        {
            int end = StringFunctions.IndexOf(xml, "</most_recent_folders_converted", begin);
            if (end > -1)
            {
                userData.mostRecentConversions.Clear();

                int pos = StringFunctions.IndexOf(xml, "<item>", begin + 1);
                while (pos > -1 && pos < end)
                {
                    int uEnd = StringFunctions.IndexOf(xml, "</item>", pos);
                    if (uEnd == -1)
                    {
                        // Bad XML.
                        break;
                    }

                    // Extract the date, source name and target.
                    if (long.TryParse(TranslationRules.ExtractXmlString(xml, "conversion_date_ticks", pos, uEnd), out long ticks))
                    {
                        string source = TranslationRules.ExtractXmlString(xml, "source", pos, uEnd);
                        string target = TranslationRules.ExtractXmlString(xml, "target", pos, uEnd);
                        // An item is kept only when its ticks parse and both its source and target
                        // are non-empty.
                        if (source.Length > 0 && target.Length > 0)
                        {
                            userData.mostRecentConversions.Add(new ConversionRecord(source, target, new DateTime(ticks)));
                        }
                    }

                    pos = uEnd;

                    int next = StringFunctions.IndexOf(xml, "<item>", pos + 1);
                    pos = next;
                }
            }
        }
    }

    #endregion Legacy functionality

    #endregion Most Recent Folders Converted

    #region Most Recent Conversions

    /// <summary>
    /// Keeps each source and target pair at most once, with the latest use at the end of the list.
    /// An existing pair is moved to the end with a new time, so the count stays the same. A new
    /// pair added to a full list of 10 first removes the entry at the front. Matching is exact and
    /// case-sensitive.
    /// </summary>
    public static void AddRecentConversion(string sourceFolderName, string target)
    {
        // If already listed, remove it since we're going to
        // add it again, possibly at the beginning of the list.
        ConversionRecord found = null;
        foreach (ConversionRecord item in userData.mostRecentConversions)
        {
            if (item.Source == sourceFolderName &&
                item.Target == target)
            {
                found = item;
                break;
            }
        }

        if (found != null)
        {
            userData.mostRecentConversions.Remove(found);
        }
        else
        {
            // More to add?
            if (userData.mostRecentConversions.Count == DorbevoUser.maxFoldersToRemember)
            {
                // Remove the first one in the list.
                userData.mostRecentConversions.RemoveAt(0);
            }
        }
        
        // At the most recent position.
        userData.mostRecentConversions.Add(new ConversionRecord(sourceFolderName, target, DateTime.Now));
    }

    /// <summary>
    /// Builds a new list on each read, newest first; the stored order is unchanged.
    /// </summary>
    public static IReadOnlyList<ConversionRecord> Conversions => userData.mostRecentConversions.OrderByDescending(x => x.ConversionDate).ToList();

    #endregion Most Recent Conversions

    #region Visible Conversion History

    /// <summary>
    /// Sources with an empty target list are left out, so an item read with no targets disappears
    /// on the next save.
    /// </summary>
    private static string HistoryItemsXml
    {
        get
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("\r\n  <history_items>");

            if (userData.visibleConversionHistory.Count > 0)
            {
                bool firstTime = true;
                foreach (string item in userData.visibleConversionHistory.Keys)
                {
                    if (userData.visibleConversionHistory[item].Count > 0)
                    {
                        if (!firstTime)
                        {
                            builder.Append("\r\n");
                        }
                        else
                        {
                            firstTime = false;
                        }

                        builder.Append("\r\n    <item>");

                        builder.Append("\r\n      <source_name>" + item + "</source_name>");
                        builder.Append("\r\n      <targets>");

                        bool firstTime2 = true;
                        foreach (ConversionStats timeStamp in userData.visibleConversionHistory[item])
                        {
                            if (!firstTime2)
                            {
                                builder.Append("\r\n");
                            }
                            else
                            {
                                firstTime2 = false;
                            }

                            builder.Append("\r\n        <target_and_stats>");

                            builder.Append("\r\n          <target>" + timeStamp.Target + "</target>");
                            builder.Append("\r\n          <note_count>" + timeStamp.noteCount.ToString() + "</note_count>");
                            builder.Append("\r\n          <warning_count>" + timeStamp.warningCount.ToString() + "</warning_count>");
                            builder.Append("\r\n          <task_count>" + timeStamp.taskCount.ToString() + "</task_count>");
                            builder.Append("\r\n          <conversion_date>" + timeStamp.ConversionDate + "</conversion_date>");

                            builder.Append("\r\n        </target_and_stats>");
                        }

                        builder.Append("\r\n      </targets>");

                        builder.Append("\r\n    </item>");
                    }
                }
            }

            builder.Append("\r\n  </history_items>");

            return builder.ToString();
        }
    }

    /// <summary>
    /// Replaces the history with the file's items; an unclosed section leaves it unchanged. A
    /// source_name that appears twice makes Dictionary.Add throw, and ImportFromXml catches that,
    /// so later items and the recent-folders section are not loaded.
    /// </summary>
    private static void ImportHistoryItems(string xml)
    {
        int begin = StringFunctions.IndexOf(xml, "<history_items>");
        if (begin > -1)
        {
            int end = StringFunctions.IndexOf(xml, "</history_items", begin);
            if (end > -1)
            {
                userData.visibleConversionHistory.Clear();

                int pos = StringFunctions.IndexOf(xml, "<item>", begin + 1);
                while (pos > -1 && pos < end)
                {
                    int uEnd = StringFunctions.IndexOf(xml, "</item>", pos);
                    if (uEnd == -1)
                    {
                        // Bad XML.
                        break;
                    }

                    // Extract the source name.
                    string sourceName = TranslationRules.ExtractXmlString(xml, "source_name", pos, uEnd);
                    userData.visibleConversionHistory.Add(sourceName, new List<ConversionStats>());

                    int cacheBegin = pos;

                    int cacheEnd;
                    
                    int pos2 = StringFunctions.IndexOf(xml, "<target_and_stats>", cacheBegin + 1);
                    // Only target_and_stats blocks that start before this item's closing tag
                    // belong to it.
                    while (pos2 > -1 && pos2 < uEnd)
                    {
                        cacheEnd = StringFunctions.IndexOf(xml, "</target_and_stats>", pos2);

                        if (cacheEnd == -1)
                        {
                            // Bad XML.
                            break;
                        }

                        // Extract the date & target.
                        string target = TranslationRules.ExtractXmlString(xml, "target", pos2, cacheEnd);

                        int noteCount = CommonFunctions.ConvertToInt(TranslationRules.ExtractXmlString(xml, "note_count", pos2, cacheEnd));
                        int warningCount = CommonFunctions.ConvertToInt(TranslationRules.ExtractXmlString(xml, "warning_count", pos2, cacheEnd));
                        int taskCount = CommonFunctions.ConvertToInt(TranslationRules.ExtractXmlString(xml, "task_count", pos2, cacheEnd));

                        string conversionDate = TranslationRules.ExtractXmlString(xml, "conversion_date", pos2, cacheEnd);

                        // Counts pass through ConversionStats, which turns negative values into
                        // zero.
                        userData.visibleConversionHistory[sourceName].Add(new ConversionStats(target, noteCount, warningCount, taskCount, conversionDate));

                        pos2 = cacheEnd;

                        int next2 = StringFunctions.IndexOf(xml, "<target_and_stats>", pos2 + 1);
                        pos2 = next2;
                    }

                    pos = uEnd;

                    int next = StringFunctions.IndexOf(xml, "<item>", pos + 1);
                    pos = next;
                }
            }
        }
    }

    /// <summary>
    /// Each source keeps one entry per target. An existing entry for the target is removed, and the
    /// new one is appended at the end, dated with today's short date in the current culture.
    /// </summary>
    public static void AddVisibleConversionHistory(string sourceName, string target, int noteCount, int warningCount, int taskCount)
    {
        if (!userData.visibleConversionHistory.ContainsKey(sourceName))
        {
            userData.visibleConversionHistory.Add(sourceName, new List<ConversionStats>());
        }
        else
        {
            for (int i = 0; i < userData.visibleConversionHistory[sourceName].Count; ++i)
            {
                if (userData.visibleConversionHistory[sourceName][i].Target == target)
                {
                    userData.visibleConversionHistory[sourceName].RemoveAt(i);
                    break;
                }
            }
        }

        userData.visibleConversionHistory[sourceName].Add(new ConversionStats(target, noteCount, warningCount, taskCount, DateTime.Now.ToShortDateString()));
    }

    // Removes the conversion history of a source.
    public static void Rollback(string sourceName)
    {
        // Only the history is removed; recent conversions for that source stay in place.
        if (userData.visibleConversionHistory.ContainsKey(sourceName))
        {
            userData.visibleConversionHistory.Remove(sourceName);
        }
    }

    // Removes the whole conversion history.
    public static void RollbackAll()
    {
        userData.visibleConversionHistory.Clear();
    }

    // Conversion history rows: source, target, date and stats.
    public static IReadOnlyList<string[]> VisibleConversionHistory
    {
        get
        {
            // Builds one row per source and target: source, target, date text and the
            // GetConversionStats summary. A fresh list is built on each read.
            List<string[]> items = [];
            foreach (string item in userData.visibleConversionHistory.Keys)
            {
                foreach (ConversionStats timeStamp in userData.visibleConversionHistory[item])
                {
                    string[] element = [item, timeStamp.Target, timeStamp.ConversionDate, GetConversionStats(timeStamp.noteCount, timeStamp.warningCount, timeStamp.taskCount)];
                    items.Add(element);
                }
            }

            return items;
        }
    }

    /// <summary>
    /// Joins the nonzero counts into a phrase with singular or plural words, e.g. (1,0,0) gives '1
    /// note', (2,1,0) gives '2 notes &amp; 1 warning', (0,2,1) gives '2 warnings &amp; 1 task',
    /// (2,1,3) gives '2 notes, 1 warning, &amp; 3 tasks', and all zeros give an empty string.
    /// </summary>
    private static string GetConversionStats(int noteCount, int warningCount, int taskCount)
    {
        bool notesGenerated = noteCount != 0;
        bool warningsGenerated = warningCount != 0;
        bool tasksGenerated = taskCount != 0;
        string statsReport = "";
        if (notesGenerated)
        {
            if (noteCount == 1)
            {
                statsReport = statsReport + "1 note";
            }
            else
            {
                statsReport = statsReport + noteCount.ToString() + " notes";
            }
        }

        if (warningsGenerated)
        {
            // ', ' is used only when tasks will follow, because the tasks branch then supplies ',
            // & '.
            if (notesGenerated && tasksGenerated)
            {
                statsReport = statsReport + ", ";
            }
            else if (notesGenerated && !tasksGenerated)
            {
                statsReport = statsReport + " & ";
            }

            if (warningCount == 1)
            {
                statsReport = statsReport + "1 warning";
            }
            else
            {
                statsReport = statsReport + warningCount.ToString() + " warnings";
            }
        }

        if (tasksGenerated)
        {
            if (notesGenerated && warningsGenerated)
            {
                statsReport = statsReport + ", & ";
            }
            else if (notesGenerated || warningsGenerated)
            {
                statsReport = statsReport + " & ";
            }

            if (taskCount == 1)
            {
                statsReport = statsReport + "1 task";
            }
            else
            {
                statsReport = statsReport + taskCount.ToString() + " tasks";
            }
        }

        return statsReport;
    }

    #endregion Visible Conversion History

    #region Default File Encoding Initialized
    
    public static bool DefaultFileEncodingInitialized
    {
        // Defaults to false until set.
        get { return GetBoolSimpleSetting(defaultFileEncodingInitializedKey, false); }
        set { SetSimpleSetting(defaultFileEncodingInitializedKey, value); }
    }

    #endregion Default File Encoding Initialized
}

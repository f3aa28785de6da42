/*
 * Holds process-wide static logging state: a general log indented by '+' and '-' prefixes, and two
 * "most recent" lists, one for per-file timing messages and one for translated snippets.
 * InitializeLogging sets the two flags that gate the recent lists, and the text properties join
 * each list into one string. The snippet list is trimmed to LoggingMaxMostRecent entries by
 * dropping the oldest, while the file list grows until it is cleared. Every caller shares this
 * state.
 */
using System;
using System.Collections.Generic;

public static partial class CSTranslatorLog
{
    /// <summary>
    /// Caps only the snippet list; the file log list is never trimmed.
    /// </summary>
    public const int LoggingMaxMostRecent = 50;

    private static bool mLoggingEnabled;
    private static bool mSnippetLoggingEnabled;

    private static readonly List<string> mLog = new List<string>();
    private static readonly List<string> mMostRecentSnippetLogEntryList = new List<string>();
    private static readonly List<string> mMostRecentFileLogEntryList = new List<string>();

    /// <summary>
    /// Raised by entries starting with '+' and lowered by entries starting with '-'.
    /// </summary>
    private static int mLogIndentLevel;

    /// <summary>
    /// Origin of the latest snippet, appended once after the snippet text; clearing the snippet
    /// list leaves it set.
    /// </summary>
    private static string mLastSnippetLogFromFile = null;


    /// <summary>
    /// Turning a channel off clears its list, and turning it on keeps existing entries; the general
    /// log in mLog is affected by neither flag.
    /// </summary>
    public static void InitializeLogging(bool loggingEnabled, bool snippetLoggingEnabled)
    {
        mLoggingEnabled = loggingEnabled;
        if (!loggingEnabled)
        {
            ClearMostRecentFileLog();
        }

        mSnippetLoggingEnabled = snippetLoggingEnabled;
        if (!snippetLoggingEnabled)
        {
            ClearMostRecentSnippetLog();
        }
    }

    public static bool IsLoggingEnabled => mLoggingEnabled;
    public static bool IsSnippetLoggingEnabled => mSnippetLoggingEnabled;

    /// <summary>
    /// The level rises before the entry is stored and falls after it, so matching '+' and '-' lines
    /// share the inner indent. Starting at level 0, "+a" gives level 1 and 4 spaces, "+b" gives 8
    /// spaces, and "-b" is stored with 8 spaces and then drops the level to 1. Levels 0 and 1 both
    /// get 4 spaces. The logging flag is not checked here.
    /// </summary>
    public static void AddToLog(string s)
    {
        if (s.StartsWith('+'))
            ++mLogIndentLevel;

        if (mLogIndentLevel > 1)
            mLog.Add(new string(' ', 4 * mLogIndentLevel) + s);
        else
            mLog.Add("    " + s);

        if (s.StartsWith('-'))
            --mLogIndentLevel;
    }

    /// <summary>
    /// Entries are joined with "\n" and no trailing newline; an empty log yields "".
    /// </summary>
    public static string LogText
    {
        get
        {
            string text = "";
            foreach (string s in mLog)
            {
                if (text.Length > 0)
                    text += "\n";
                text += s;
            }
            return text;
        }
    }

    public static void AddToMostRecentFileLog(string fileName, int milliseconds, string message)
    {
        if (!mLoggingEnabled)
            return;

        // An empty file name is shown as "snippet", giving text such as "snippet - message - 12
        // ms".
        mMostRecentFileLogEntryList.Add((fileName.Length > 0 ? fileName : "snippet") + " - " + message + " - " + milliseconds.ToString() + " ms");
    }

    public static void AddToMostRecentSnippetLog(string snippet, string fileName, string member, bool isRecursive)
    {
        if (!mSnippetLoggingEnabled)
            return;

        // For example "run - Main.java (recursive)", or "snippet - Main.java" when the member is
        // empty.
        if (member.Length > 0)
            mLastSnippetLogFromFile = member + " - " + fileName + (isRecursive ? " (recursive)" : "");
        else
            mLastSnippetLogFromFile = "snippet - " + fileName + (isRecursive ? " (recursive)" : "");

        mMostRecentSnippetLogEntryList.Add(snippet);
        // After the 51st add, index 0 is removed, so at most 50 snippets are kept.
        if (mMostRecentSnippetLogEntryList.Count > LoggingMaxMostRecent)
            mMostRecentSnippetLogEntryList.RemoveAt(0);
    }

    public static void ClearMostRecentFileLog()
    {
        mMostRecentFileLogEntryList.Clear();
    }

    /// <summary>
    /// Each entry is preceded by "\r\n", so non-empty text starts with a line break; the result is
    /// "" while logging is off.
    /// </summary>
    public static string MostRecentFileLogText
    {
        get
        {
            string text = "";
            if (mLoggingEnabled)
            {
                if (mMostRecentFileLogEntryList.Count > 0)
                {
                    for (int i = 0; i < mMostRecentFileLogEntryList.Count; ++i)
                        text += "\r\n" + mMostRecentFileLogEntryList[i];
                }
            }
            return text;
        }
    }

    public static void ClearMostRecentSnippetLog()
    {
        mMostRecentSnippetLogEntryList.Clear();
    }

    public static string MostRecentSnippetLogText
    {
        get
        {
            string text = "";
            if (mSnippetLoggingEnabled)
            {
                if (mMostRecentSnippetLogEntryList.Count > 0)
                {
                    for (int i = 0; i < mMostRecentSnippetLogEntryList.Count; ++i)
                        text += "\r\n" + mMostRecentSnippetLogEntryList[i];

                    // The origin line is added only when at least one snippet is listed, prefixed
                    // with ThreadCSTranslation.ErrorHeader.
                    if (mLastSnippetLogFromFile != null)
                        text += "\r\n" + ThreadCSTranslation.ErrorHeader + mLastSnippetLogFromFile;
                }
            }
            return text;
        }
    }
}

using System;

// The folder conversion's bookkeeping: the last conversion's folders, its history entry, its messages.
internal static class ConversionHistory
{
	/// <summary>
	/// These are set at the start of each folder conversion, before any source files are looked
	/// for.
	/// </summary>
	public static string CurrentProjectSource;
	public static string CurrentProjectTarget;
}

internal static class ProgramSettings
{
	public static bool UseUtf8Bom => UserSettings.IncludeUtf8Bom;

	/// <summary>
	/// Settings are saved on every added entry, not in batches.
	/// </summary>
	public static void AddConversionHistoryEntry(string source, string target, int notes, int warnings, int tasks)
	{
		UserSettings.AddHistoryItem(source, target, notes, warnings, tasks);
		UserSettings.Save();
	}
}

// The conversion history rows: source, target, date, messages.
internal static class HistoryState
{
	/// <summary>
	/// This is read from UserSettings on each access.
	/// </summary>
	public static System.Collections.Generic.IReadOnlyList<string[]> s_conversionHistory => UserSettings.HistoryItems;
}

internal static class CommonStrings
{
	public static string ConversionInProgress => "Code is being converted - please wait ...";
	public static string ConversionCancelled => "The conversion was cancelled.";

	/// <summary>
	/// startTicks is an Environment.TickCount reading. For example, 1000 then 3500 gives 2 seconds
	/// by integer division, "in 2 seconds."; under one second no time is shown. Zero lines gives
	/// its own message.
	/// </summary>
	public static string ConvertedFileCount(int startTicks, int lineCount)
	{
		if (lineCount == 0)
			return "No lines of code were converted.";
		int seconds = (Environment.TickCount - startTicks) / 1000;
		return "The conversion to " + LanguageInfo.TargetLanguageName + " is complete. " + AppCore.CurrentProductName + " converted " + lineCount + " lines of code" + (seconds == 0 ? "." : " in " + seconds + (seconds > 1 ? " seconds." : " second."));
	}
}

// The converter's line comment, which starts its notes, warnings and tasks.
internal static class StarComment
{
	public static string Start => CommentConstants.CommentStart;
}

internal static class LineNumber
{
	public static string AddOrRemoveLineNumbers(string code) => JavaToCSharp.ConversionUtilities.AddLineNumbers(code);
}

namespace Avalonia.Controls.CalnoTia.CodeConverter
{
	// ProjectConverter.cs's trace (its namespace would otherwise take Logging for Avalonia.Logging).
	internal static class Logging
	{
		public static void LogLine(string line) => global::System.Diagnostics.Trace.WriteLine(line);
	}
}

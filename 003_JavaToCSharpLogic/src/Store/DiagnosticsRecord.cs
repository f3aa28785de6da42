using System;
using System.Collections.Generic;
using System.IO;

// The records the desktop's Diagnostics window shows, each kept only while its setting is on (record_conversion_process,
// record_last_lines_parsed): the files processed with the time of each pass, and the last lines parsed. The information
// passes report them (Options.DisplayDebugOutput); they are written to FileHelper's files when a conversion is cancelled.
public static class DiagnosticsRecord
{
	public const int LastLinesCount = 50;

	private static readonly object recordLock = new();
	private static readonly List<string> process = [];
	private static readonly Queue<string> lastLines = new();

	public static bool RecordConversionProcess { get; private set; }
	public static bool RecordLastLinesParsed { get; private set; }
	public static bool IsRecording => RecordConversionProcess || RecordLastLinesParsed;

	public static void SetRecordingOptions(bool recordConversionProcess, bool recordLastLinesParsed)
	{
		RecordConversionProcess = recordConversionProcess;
		RecordLastLinesParsed = recordLastLinesParsed;
	}

	// a new conversion starts with empty records
	public static void Reset()
	{
		lock (recordLock)
		{
			process.Clear();
			lastLines.Clear();
		}
	}

	public static void LineParsed(string line)
	{
		if (!RecordLastLinesParsed)
			return;

		lock (recordLock)
		{
			lastLines.Enqueue(line);
			if (lastLines.Count > LastLinesCount)
				lastLines.Dequeue();
		}
	}

	public static void FileProcessed(string entry)
	{
		if (!RecordConversionProcess)
			return;

		lock (recordLock)
			process.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + entry);
	}

	// The conversion was cancelled: what was recorded before the cancel, for the Diagnostics window.
	public static void WriteCancelledConversion()
	{
		lock (recordLock)
		{
			if (RecordConversionProcess)
				File.WriteAllLines(FileHelper.ConversionProcessFile, process);
			if (RecordLastLinesParsed)
				File.WriteAllLines(FileHelper.LastFewLinesFile, lastLines);
		}
	}
}

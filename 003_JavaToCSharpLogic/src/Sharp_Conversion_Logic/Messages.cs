/*
 * Collects per-line conversion feedback and running note, warning and task counts, and writes that
 * feedback as comment lines into a StringBuilder, a list of code lines or a string. The static
 * constructor fills the messages table through MessageInitializer before any member runs. Each
 * Add_message overload looks up a Message, checks that it has an entry and is enabled by its
 * parameter name, and counts it by severity. It then either queues the text in feedbackStrings or
 * writes it straight to the caller's output. Display_messages later flushes the queue, followed by
 * an ORIGINAL LINE comment when a message asked for the unconverted line.
 * Reset_line_conversion_messages clears per-line state, while Reset zeroes the counts. Every Add,
 * Display and Append method returns at once when ParameterStorage.Beta is set.
 */
global using MessageCalculator = Sharp_Conversion_Logic.Messages;
global using ConversionReport = Sharp_Conversion_Logic.Messages;
global using UnconvertedCodeReporter = Sharp_Conversion_Logic.Messages;
using System.Text;
using static Sharp_Conversion_Logic.Logger;
using static Sharp_Conversion_Logic.Utility;
using static Sharp_Conversion_Logic.Constants;

namespace Sharp_Conversion_Logic;

public static partial class Messages
{
    // Strings for translated comments
    private const string CONVERTED_LINE = "ORIGINAL LINE: ";

    /// <summary>
    /// Process_message bumps these counters once an Add_message overload finds the message enabled,
    /// and Retrieve_message_statistics reads them. Only Reset zeroes them, so they accumulate
    /// across lines.
    /// </summary>
    private static int numNotes;
    private static int numWarnings;
    private static int numTasks;

    /// <summary>
    /// The table is keyed by Message. Each MsgInfo carries the text (msg), the severity (purpose)
    /// and whether the original line should follow.
    /// </summary>
    private static readonly Dictionary<Message, MsgInfo> messages;
    /// <summary>
    /// Set when a queued message asks for the original line. Display_messages then adds an ORIGINAL
    /// LINE comment built from codeLineNotConverted.
    /// </summary>
    private static bool appendLinesNotConverted = false;
    private static string? codeLineNotConverted;
    /// <summary>
    /// Holds the feedback text queued for the current line. Only Add_message(Message, string) adds
    /// to it, and it skips text already present.
    /// </summary>
    private static readonly List<string> feedbackStrings;
    /// <summary>
    /// Runs once before first use, so the table is filled before any lookup. MessageInitializer
    /// receives the empty dictionary to add entries to.
    /// </summary>
    static Messages()
    {
        messages = new Dictionary<Message, MsgInfo>();
        feedbackStrings = new List<string>();
        logger.Log("+ Messages constructor");
        MessageInitializer.Initialize(messages);
        logger.Log("- Messages constructor");
    }

    /// <summary>
    /// Dictionary.Add throws if a key is already present, so calling this twice on one dictionary
    /// fails. Of the two entries, only LineCouldNotBeConverted asks for the original line to
    /// follow.
    /// </summary>
    internal static void Initialize_messages(Dictionary<Message, MsgInfo> passMessages)
    {
        passMessages.Add(Message.InvalidSyntax, new MsgInfo("The following line uses invalid syntax:", Severity.Task, false));
        passMessages.Add(Message.LineCouldNotBeConverted, new MsgInfo("The following line could not be converted:", Severity.Task, true));
    }

    /// <summary>
    /// True when a line starts with the comment start, one space, and then either the ORIGINAL LINE
    /// prefix or one of the three default markers. Leading white space is not skipped here, unlike
    /// in Check_for_not_converted.
    /// </summary>
    internal static bool Is_Converted_Line(string line)
    {
        return line.StartsWith(FullCommentStart + " " + CONVERTED_LINE) ||
            line.StartsWith(FullCommentStart + " " + Options.Defaults.MarkerOne) ||
            line.StartsWith(FullCommentStart + " " + Options.Defaults.MarkerTwo) ||
            line.StartsWith(FullCommentStart + " " + Options.Defaults.MarkerThree);
    }
    /// <summary>
    /// Copies the three counters out. They keep counting until Reset is called.
    /// </summary>
    public static void Retrieve_message_statistics(out int passNumNotes, out int passNumWarnings, out int passNumTasks)
    {
        passNumNotes = numNotes;
        passNumWarnings = numWarnings;
        passNumTasks = numTasks;
    }

    /// <summary>
    /// Returns the live table through a read-only interface, so callers see any later entries.
    /// </summary>
    public static IReadOnlyDictionary<Message, MsgInfo> AllMessages
    {
        get
        {
            return messages;
        }
    }
    /// <summary>
    /// True only when three things hold: a following line exists, the IsComment check (which skips
    /// white space and compares case-sensitively) finds it is not a comment, and this line after
    /// leading white space starts with the comment start, a space and a marker. At the last index
    /// it is always false, because there is no next line.
    /// </summary>
    internal static bool Check_for_not_converted(string line, List<string> codeLines, int lineIndex)
    {
        if (lineIndex + 1 < codeLines.Count && !codeLines[lineIndex + 1].IsComment(0, FullCommentStart, true, true))
        {
            string trimmedLine = line.TrimStart();
            if (trimmedLine.StartsWith(FullCommentStart))
            {
                if (trimmedLine.StartsWith(FullCommentStart + " " + Options.Defaults.MarkerOne) ||
                    trimmedLine.StartsWith(FullCommentStart + " " + Options.Defaults.MarkerTwo) ||
                    trimmedLine.StartsWith(FullCommentStart + " " + Options.Defaults.MarkerThree))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Zeroes only the severity counters. Queued feedback and the original-line flag are cleared by
    /// Reset_line_conversion_messages.
    /// </summary>
    public static void Reset()
    {
        numNotes = 0;
        numWarnings = 0;
        numTasks = 0;
    }
    /// <summary>
    /// Clears per-line state so the next line starts with no queued feedback and no ORIGINAL LINE
    /// echo. The counters are left alone.
    /// </summary>
    public static void Reset_line_conversion_messages()
    {
        appendLinesNotConverted = false;
        codeLineNotConverted = null;
        feedbackStrings.Clear();
    }
    /// <summary>
    /// Writes each queued message as a comment, with a CRLF before each one only when sb already
    /// holds text. The queue is not cleared here, so a second call writes the same lines again
    /// until Reset_line_conversion_messages runs.
    /// </summary>
    public static void Display_messages(StringBuilder sb)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        foreach (string feedBackMsg in feedbackStrings)
        {
            if (sb.Length > 0)
            {
                sb.Append("\r\n");
            }
            sb.Append(FullCommentStart + " " + feedBackMsg);
        }
        // The ORIGINAL LINE comment always gets a leading CRLF, even in an empty builder.
        if (appendLinesNotConverted)
        {
            sb.Append("\r\n" + FullCommentStart + " " + LinesNotConvertedMessage);
        }
    }
    /// <summary>
    /// Works like the one-argument form but prefixes each feedback line with passTabs. The ORIGINAL
    /// LINE comment gets no prefix.
    /// </summary>
    internal static void Display_messages(StringBuilder sb, string passTabs)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        foreach (string feedBackMsg in feedbackStrings)
        {
            if (sb.Length > 0)
            {
                sb.Append("\r\n");
            }
            sb.Append(passTabs + FullCommentStart + " " + feedBackMsg);
        }
        if (appendLinesNotConverted)
        {
            sb.Append("\r\n" + FullCommentStart + " " + LinesNotConvertedMessage);
        }
    }
    /// <summary>
    /// Adds one list entry per queued message, then the ORIGINAL LINE comment if flagged. Each
    /// entry is its own line, so no CRLF is needed.
    /// </summary>
    internal static void Display_messages(List<string> javaCodeLines)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        foreach (string feedBackMsg in feedbackStrings)
        {
            javaCodeLines.Add(FullCommentStart + " " + feedBackMsg);
        }
        if (appendLinesNotConverted)
        {
            javaCodeLines.Add(FullCommentStart + " " + LinesNotConvertedMessage);
        }
    }
    /// <summary>
    /// Inserts at startingIndexOfLine and advances the index after each insert, so the lines keep
    /// queue order instead of landing reversed. For example, two queued messages plus the flag
    /// insert three lines and set numMessageCodeLines to 3, which tells the caller how far to skip
    /// ahead.
    /// </summary>
    internal static void Display_messages(List<string> javaCodeLines, int startingIndexOfLine, out int numMessageCodeLines)
    {
        if (ParameterStorage.Beta)
        {
            numMessageCodeLines = 0;
            return;
        }
        numMessageCodeLines = 0;
        foreach (string feedBackMsg in feedbackStrings)
        {
            numMessageCodeLines++;
            javaCodeLines.Insert(startingIndexOfLine, FullCommentStart + " " + feedBackMsg);
            startingIndexOfLine++;
        }
        if (appendLinesNotConverted)
        {
            numMessageCodeLines++;
            javaCodeLines.Insert(startingIndexOfLine, FullCommentStart + " " + LinesNotConvertedMessage);
            startingIndexOfLine++;
        }
    }
    /// <summary>
    /// Performs the same ordered insertion as the overload above but reports no count.
    /// </summary>
    internal static void Display_messages(List<string> javaCodeLines, int startingIndexOfLine)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        foreach (string feedBackMsg in feedbackStrings)
        {
            javaCodeLines.Insert(startingIndexOfLine, FullCommentStart + " " + feedBackMsg);
            startingIndexOfLine++;
        }
        if (appendLinesNotConverted)
        {
            javaCodeLines.Insert(startingIndexOfLine, FullCommentStart + " " + LinesNotConvertedMessage);
            startingIndexOfLine++;
        }
    }
    /// <summary>
    /// A message counts only if it has a table entry and Task_enabled, given its parameter name and
    /// true, allows it.
    /// </summary>
    public static bool Contains(Message passMessage)
    {
        return messages.ContainsKey(passMessage) && Task_enabled(Get_message_parameter_name(passMessage), true);
    }
    /// <summary>
    /// Takes the enum name up to its first underscore, lower-cases it and appends
    /// "_display_message". For example, a member Foo_Bar gives "foo_display_message", and
    /// InvalidSyntax gives "invalidsyntax_display_message". An underscore at position 0 is ignored,
    /// so the whole name is kept.
    /// </summary>
    public static string Get_message_parameter_name(Message passMessage)
    {
        string passMessageString = passMessage.ToString();
        int indexOfFirstUnderscore = passMessageString.IndexOf('_');
        if (indexOfFirstUnderscore > 0)
        {
            passMessageString = passMessageString.Substring(0, indexOfFirstUnderscore);
        }
        return passMessageString.ToLower() + "_display_message";
    }
    /// <summary>
    /// Removes only the first queued entry that contains the text as a substring. Breaking right
    /// away also keeps RemoveAt from shifting the next entry past the loop index.
    /// </summary>
    internal static void Remove_message_from_feedback_messages(string message)
    {
        for (int index = 0; index < feedbackStrings.Count; index++)
        {
            if (feedbackStrings[index].Contains(message))
            {
                feedbackStrings.RemoveAt(index);
                break;
            }
        }
    }
    /// <summary>
    /// Passes no detail, so any message whose text holds the "..." placeholder is dropped.
    /// </summary>
    public static void Add_message(Message passMessage)
    {
        Add_message(passMessage, "");
    }
    /// <summary>
    /// Counting happens before the placeholder checks, so the counter rises even when the text is
    /// then rejected. Text containing "..." needs a non-empty extraDetail, which replaces every
    /// occurrence, and text without it needs an empty one. For example, "Cannot convert ..." with
    /// detail "goto" queues "Cannot convert goto".
    /// </summary>
    internal static void Add_message(Message passMessage, string extraDetail)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }

        if (!Contains(passMessage))
        {
            return;
        }
        Process_message(messages[passMessage].purpose);
        string message = messages[passMessage].msg;
        if (extraDetail.Length == 0 && message.Contains("..."))
        {
            return;
        }
        if (extraDetail.Length > 0 && !message.Contains("..."))
        {
            return;
        }
        if (extraDetail.Length > 0)
        {
            message = message.Replace("...", extraDetail);
        }
        // Duplicates are skipped, and only a newly queued message can set the ORIGINAL LINE flag.
        if (!feedbackStrings.Contains(message))
        {
            feedbackStrings.Add(message);
            if (messages[passMessage].appendLinesNotConverted)
            {
                Append_lines_not_converted();
            }
        }
    }
    public static void Add_message(StringBuilder sb, Message passMessage)
    {
        Add_message(sb, passMessage, "");
    }
    /// <summary>
    /// Writes straight into sb instead of queuing, with the same placeholder rules but no duplicate
    /// check. The ORIGINAL LINE comment follows at once, and appendLinesNotConverted is not set.
    /// </summary>
    public static void Add_message(StringBuilder sb, Message passMessage, string extraDetail)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        if (!Contains(passMessage))
        {
            return;
        }
        Process_message(messages[passMessage].purpose);
        if (sb.Length > 0)
        {
            sb.Append("\r\n");
        }
        string message = messages[passMessage].msg;

        if (extraDetail.Length == 0 && message.Contains("..."))
        {
            return;
        }
        if (extraDetail.Length > 0 && !message.Contains("..."))
        {
            return;
        }
        if (extraDetail.Length > 0)
        {
            message = message.Replace("...", extraDetail);
        }
        sb.Append(FullCommentStart + " " + message);
        if (messages[passMessage].appendLinesNotConverted)
        {
            // Must be set before LinesNotConvertedMessage is read, because that getter builds its
            // text from this field.
            codeLineNotConverted = currentCSharpCodeLine;
            sb.Append("\r\n" + FullCommentStart + " " + LinesNotConvertedMessage);
        }
    }
    /// <summary>
    /// Appends the stored text with no placeholder substitution and no duplicate check.
    /// </summary>
    internal static void Add_message(List<string> javaCodeLines, Message passMessage)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        if (!Contains(passMessage))
        {
            return;
        }
        Process_message(messages[passMessage].purpose);
        javaCodeLines.Add(FullCommentStart + " " + messages[passMessage].msg);
        if (messages[passMessage].appendLinesNotConverted)
        {
            codeLineNotConverted = currentCSharpCodeLine;
            javaCodeLines.Add(FullCommentStart + " " + LinesNotConvertedMessage);
        }
    }
    /// <summary>
    /// Inserts only the message line and never adds the ORIGINAL LINE comment, even for messages
    /// that ask for it.
    /// </summary>
    internal static void Add_message(List<string> javaCodeLines, int lineIndex, Message passMessage)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        if (!Contains(passMessage))
        {
            return;
        }
        Process_message(messages[passMessage].purpose);
        javaCodeLines.Insert(lineIndex, FullCommentStart + " " + messages[passMessage].msg);
    }
    /// <summary>
    /// Concatenates the comment directly onto javaCode with no separating line break.
    /// </summary>
    internal static void Add_message(ref string javaCode, Message passMessage)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        if (!Contains(passMessage))
        {
            return;
        }
        Process_message(messages[passMessage].purpose);
        javaCode = javaCode + FullCommentStart + " " + messages[passMessage].msg;
    }
    /// <summary>
    /// Any severity other than the three named ones changes no counter.
    /// </summary>
    private static void Process_message(Severity passSeverity)
    {
        switch (passSeverity)
        {
            case Severity.Note:
                numNotes++;
                break;
            case Severity.Warning:
                numWarnings++;
                break;
            case Severity.Task:
                numTasks++;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Produces "ORIGINAL LINE: " followed by the recorded line, with its trailing comment removed
    /// and outer white space trimmed. The null-forgiving operator assumes a line was recorded
    /// beforehand.
    /// </summary>
    private static string LinesNotConvertedMessage
    {
        get
        {
            string tempLinesNotConvertedMessage = codeLineNotConverted!;
            Converter.Remove_trailing_comment(ref tempLinesNotConvertedMessage);
            tempLinesNotConvertedMessage = CONVERTED_LINE + tempLinesNotConvertedMessage.Trim();

            return tempLinesNotConvertedMessage;
        }
    }
    /// <summary>
    /// Records the current line only once per line and only when it is non-null. Later calls keep
    /// that first line until Reset_line_conversion_messages clears the flag.
    /// </summary>
    internal static void Append_lines_not_converted()
    {
        if (ParameterStorage.Beta) { return; }
        if (!appendLinesNotConverted && currentCSharpCodeLine != null)
        {
            appendLinesNotConverted = true;
            codeLineNotConverted = currentCSharpCodeLine;
        }
    }
    public static string ConversionCompleted { get { return "Conversion completed."; } }
    /// <summary>
    /// For an unconverted line, writes the message and the raw current line straight into sb.
    /// Otherwise it queues the message and flags the line for Display_messages.
    /// </summary>
    internal static void Add_not_converted(StringBuilder sb, bool wasConverted, Exception e)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        if (!wasConverted)
        {
            Add_message(sb, Message.LineCouldNotBeConverted);
            sb.Append("\r\n" + currentCSharpCodeLine);
        }
        else
        {
            Add_message(Message.LineCouldNotBeConverted);
            // Flags the line even when the message was disabled or already queued, because
            // Add_message sets the flag only for newly queued text.
            Append_lines_not_converted();
        }
    }
    /// <summary>
    /// Writes the message and the current line unless AppCore.NoConversionLog is set.
    /// </summary>
    internal static void Add_log_only(StringBuilder sb)
    {
        if (ParameterStorage.Beta)
        {
            return;
        }
        if (AppCore.NoConversionLog)
        {
            return;
        }
        Add_message(sb, Message.LineCouldNotBeConverted);
        sb.Append("\r\n" + currentCSharpCodeLine);
    }

    // the names the passes call the messages by (Sharp_Conversion_Logic.Messages)
    internal static void _g1228(Dictionary<Message, MsgInfo> passMessages) => Initialize_messages(passMessages);
    /// <summary>
    /// Each short name forwards its arguments unchanged to the overload named in its body.
    /// </summary>
    internal static void _g1235(StringBuilder sb) => Display_messages(sb);
    internal static void _g1238(List<string> javaCodeLines, int startingIndexOfLine, out int numMessageCodeLines) => Display_messages(javaCodeLines, startingIndexOfLine, out numMessageCodeLines);
    internal static void _g1242(Message passMessage) => Add_message(passMessage);
    internal static void _g1242(Message passMessage, string extraDetail) => Add_message(passMessage, extraDetail);
    internal static void _g1243(StringBuilder sb, Message passMessage) => Add_message(sb, passMessage);

    // the names the line passes report by (MessageCalculator, ConversionReport, UnconvertedCodeReporter)
    internal static void Tick() => Reset_line_conversion_messages();
    /// <summary>
    /// These forwarders add no behaviour of their own. Tick clears only per-line state, not the
    /// counters.
    /// </summary>
    internal static void ReportProgress(StringBuilder sb) => Display_messages(sb);
    internal static void OutputProcessErrorMessage(Message passMessage) => Add_message(passMessage);
    internal static void OutputLineErrorMessage(StringBuilder sb, Message passMessage) => Add_message(sb, passMessage);
    internal static void AddMissingFeature(Message passMessage) => Add_message(passMessage);
    internal static void Report(Message passMessage) => Add_message(passMessage);
}

/// <summary>
/// Adds IsComment to string by delegating to StringHelper.IsNext with the same arguments.
/// </summary>
internal static class CommentTextExtensions
{
    // true when the comment start is at index (after white space when skipWhitespace)
    internal static bool IsComment(this string text, int index, string commentStart, bool skipWhitespace, bool caseSensitive) => StringHelper.IsNext(text, index, commentStart, skipWhitespace, caseSensitive);
}

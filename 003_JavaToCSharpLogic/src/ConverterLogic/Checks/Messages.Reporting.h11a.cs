using System.Text;

namespace Sharp_Conversion_Logic;

// the names the line passes report messages and notes by (MessageCalculator, ConversionReport, UnconvertedCodeReporter)
public static partial class Messages
{
    internal static void Tick() => Reset_line_conversion_messages();
    internal static void ReportProgress(StringBuilder sb) => Display_messages(sb);
    internal static void OutputProcessErrorMessage(Message passMessage) => Add_message(passMessage);
    internal static void OutputLineErrorMessage(StringBuilder sb, Message passMessage) => Add_message(sb, passMessage);
    internal static void AddMissingFeature(Message passMessage) => Add_message(passMessage);
    internal static void Report(Message passMessage) => Add_message(passMessage);
}

internal static class CommentTextExtensions
{
    // true when the comment start is at index (after white space when skipWhitespace)
    internal static bool IsComment(this string text, int index, string commentStart, bool skipWhitespace, bool caseSensitive) => StringHelper.IsNext(text, index, commentStart, skipWhitespace, caseSensitive);
}

using System;
using System.Text;

namespace JavaToCSharp
{
    // Progress of the line-by-line pass and the errors it meets (h10).
    internal static class MessageCalculator
    {
        // lines processed so far and length of the output so far
        public static event Action<int, int> ProgressChanged;

        private static int s_linesProcessed;

        public static void Tick() => s_linesProcessed++;

        public static void ReportProgress(StringBuilder output) => ProgressChanged?.Invoke(s_linesProcessed, output.Length);

        public static void OutputProcessErrorMessage(ConversionNote error) => ConversionNotes.Add(error);

        // the line in the output gets a comment naming the error, and the error is noted
        public static void OutputLineErrorMessage(StringBuilder output, ConversionNote error)
        {
            output.Append("\r\n" + CommentConstants.Comment + "ERROR: " + error);
            ConversionNotes.Add(error);
        }
    }
}

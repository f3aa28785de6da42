/*
 * Gives other names to the block helpers HasBracketBody, FindBlockEnd, FindLine and ExtractBody,
 * adding no logic of their own. Names that forward to the same helper with the same arguments give
 * the same result.
 */
namespace LorriVik.JavaToCSharpLogic
{
    using System.Collections.Generic;

    // Obfuscated member names (LorriVik.JavaToCSharpLogic.BlockHelper) and the BracketNavigator names callers use.
    public static partial class BlockHelper
    {
        /// <summary>
        /// _g495 and HasOpenBracketAhead both forward to HasBracketBody, so they answer alike for
        /// the same line and lines.
        /// </summary>
        public static bool _g495(string line, IReadOnlyList<string> lines, int lineNumber) => HasBracketBody(line, lines, lineNumber);
        /// <summary>
        /// bodyStartLineIndex is whatever HasBracketBody sets; this form adds nothing else.
        /// </summary>
        public static bool _g495(string line, IReadOnlyList<string> lines, int lineNumber, out int bodyStartLineIndex) => HasBracketBody(line, lines, lineNumber, out bodyStartLineIndex);
        public static int Copyright_LorriVik_g496(IReadOnlyList<string> lines, int startLine) => FindBlockEnd(lines, startLine);
        public static int ElvaLin_g496(IReadOnlyList<string> lines, int startLine) => FindBlockEnd(lines, startLine);
        /// <summary>
        /// The single delimiter, the must-not-contain text and the for-loop flag go to FindLine
        /// unchanged; the result and foundLine are FindLine's.
        /// </summary>
        internal static bool _g497(IReadOnlyList<string> _file, string delimiter, int startLine, bool startsWith, bool contains, out int foundLine, string delimiterMustNotContain, bool ignoreForLoop) => FindLine(_file, delimiter, startLine, startsWith, contains, out foundLine, delimiterMustNotContain, ignoreForLoop);
        /// <summary>
        /// _file and popLines reach ExtractBody as the same list objects the caller holds.
        /// </summary>
        internal static void _g504(List<string> _file, int lineNumber, List<string> popLines) => ExtractBody(_file, lineNumber, popLines);

        // whether the line opens a block whose '{' stands on this line or on one of the next lines
        public static bool HasOpenBracketAhead(string line, List<string> lines, int lineNumber) => HasBracketBody(line, lines, lineNumber);
        /// <summary>
        /// HasBracketBody sets bodyStartLineIndex.
        /// </summary>
        public static bool HasOpenBracketAhead(string line, List<string> lines, int lineNumber, out int bodyStartLineIndex) => HasBracketBody(line, lines, lineNumber, out bodyStartLineIndex);
    }
}

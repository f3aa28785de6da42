/*
 * Exposes CleanupPass's Process and TextBlockKeys under other names, passing every argument and
 * result through unchanged.
 */
using System.Collections.Generic;
using System.Text;

namespace JavaToCSharp
{
    // the obfuscated names callers use for CleanupPass (JavaToCSharp.CleanupPass) members
    public static partial class CleanupPass
    {
        /// <summary>
        /// skipKeywordEscaping defaults to false, so callers may leave it out; the line count comes
        /// back from Process.
        /// </summary>
        public static string _g939(string source, out int convertedLineCount, bool stopAtEnd, bool isSnippet, string fileName, bool skipKeywordEscaping = false) => Process(source, out convertedLineCount, stopAtEnd, isSnippet, fileName, skipKeywordEscaping);
        internal static IEnumerable<string> _g949 => TextBlockKeys;
    }
}

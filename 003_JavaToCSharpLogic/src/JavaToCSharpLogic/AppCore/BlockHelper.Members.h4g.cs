namespace LorriVik.JavaToCSharpLogic
{
    using System.Collections.Generic;

    // The LineSearch names callers use (h4g).
    public static partial class BlockHelper
    {
        // index of the first non-blank line at or after startLine (skipping comment-only lines if asked), or -1
        internal static int NextCodeLine(IReadOnlyList<string> lines, int startLine, bool skipComments)
        {
            for (int i = System.Math.Max(startLine, 0); i < lines.Count; i++)
            {
                string trimmed = lines[i].Trim();
                if (trimmed.Length == 0)
                    continue;
                if (skipComments && (trimmed.StartsWith("//") || trimmed.StartsWith("/*") || trimmed.StartsWith('*')))
                    continue;
                return i;
            }
            return -1;
        }

        internal static bool TryFindLine(IReadOnlyList<string> lines, List<string> delimiters, int startLine, bool startsWith, bool contains, out int foundLine, bool ignoreForLoop) => FindLine(lines, delimiters, startLine, startsWith, contains, out foundLine, ignoreForLoop);
    }
}

/*
 * Scans lists of lines forward or back for the next meaningful one, and recognizes lock-style
 * statements; each returns -1 or false when nothing matches. The statement checks work on one
 * trimmed line and find the parenthesized part with the shared bracket matcher. A statement whose
 * closing parenthesis sits on a later line is therefore not recognized.
 */
using System.Collections.Generic;

// Line navigation and statement checks the brace formatting uses (also called BlockNavigation).
public static class CodeAnalysis
{
    /// <summary>
    /// These are the characters IsOperatorCharacter accepts; '.' and ',' are not among them.
    /// </summary>
    private const string OperatorCharacters = "+-*/%=<>!&|^~?:";

    public static int GetNextNonEmptyLineIndex(IReadOnlyList<string> lines, int startIndex)
    {
        // A negative start is clamped to 0, and a line of only whitespace counts as empty.
        for (int i = System.Math.Max(startIndex, 0); i < lines.Count; i++)
        {
            if (!string.IsNullOrWhiteSpace(lines[i]))
                return i;
        }
        return -1;
    }

    public static int GetPreviousNonEmptyLineIndex(IReadOnlyList<string> lines, int startIndex)
    {
        // A start past the end is clamped to the last line, so passing lines.Count still searches
        // from the end.
        for (int i = System.Math.Min(startIndex, lines.Count - 1); i > -1; i--)
        {
            if (!string.IsNullOrWhiteSpace(lines[i]))
                return i;
        }
        return -1;
    }

    // the first line after index that is neither empty nor a comment line
    public static int GetNextCodeLineIndex(IReadOnlyList<string> lines, int index)
    {
        for (int i = index + 1; i < lines.Count; i++)
        {
            string trimmed = lines[i].TrimStart();
            // Lines starting with '*' count as block-comment continuation lines and are skipped;
            // the line at index itself is never returned.
            if (trimmed.Length > 0 && !trimmed.StartsWith(CommentConstants.LineCommentToken) && !trimmed.StartsWith(CommentConstants.BlockCommentStart) && !trimmed.StartsWith('*'))
                return i;
        }
        return -1;
    }

    public static bool IsOperatorCharacter(char character) => character != '\0' && OperatorCharacters.IndexOf(character) > -1;

    // C# "lock (x)": the locked expression
    public static bool IsLockStatement(string line, out string lockedObject) => IsKeywordStatement(line, "lock", out lockedObject);

    // Java "synchronized (x)"
    public static bool IsSynchronizedStatement(string line) => IsKeywordStatement(line, "synchronized", out _);

    // C++ "std::lock_guard<std::mutex> guard(m);" / "std::scoped_lock lock(m);": the lock type and the variable
    public static bool IsScopedLockStatement(string line, out string lockType, out string lockName)
    {
        lockType = "";
        lockName = "";
        string trimmed = line.Trim();
        if (!trimmed.StartsWith("std::lock_guard") && !trimmed.StartsWith("std::scoped_lock") && !trimmed.StartsWith("std::unique_lock"))
            return false;
        // The first '(' or '{' opens the constructor arguments, which covers both "guard(m)" and
        // brace initialization.
        int open = trimmed.IndexOfAny(new[] { '(', '{' });
        if (open == -1)
            return false;
        lockName = IdentifierHelper.GetIdentifierBefore(trimmed, open - 1);
        if (lockName.Length == 0)
            return false;
        // LastIndexOf finds the variable rather than the type text. In "std::scoped_lock lock(m);"
        // the name "lock" also occurs inside scoped_lock, yet the type still comes out as
        // "std::scoped_lock".
        lockType = trimmed.Substring(0, trimmed.LastIndexOf(lockName, open - 1, System.StringComparison.Ordinal)).Trim();
        return true;
    }

    private static bool IsKeywordStatement(string line, string keyword, out string expression)
    {
        expression = "";
        string trimmed = line.Trim();
        if (!StringHelper.StartsWithAt(trimmed, 0, keyword, false, true))
            return false;
        int open = StringHelper.NextNonWhitespaceIndex(trimmed, keyword.Length);
        if (open == -1 || trimmed[open] != '(')
            return false;
        int close = PatternMatchingHelperMethods.FindClosingBracket(trimmed, open);
        if (close == -1)
            return false;
        // In "lock (a.b) {" the expression is "a.b". Without a matching close parenthesis the
        // method returns false earlier, and the expression stays empty.
        expression = trimmed.Substring(open + 1, close - open - 1).Trim();
        return true;
    }
}

using System.Collections.Generic;

namespace OptionDeclarations;

/// <summary>Line and statement tests the brace formatting uses (h4g).</summary>
internal static class CodeAnalysis
{
    public static int GetNextNonEmptyLineIndex(IReadOnlyList<string> lines, int startIndex)
    {
        for (int i = System.Math.Max(startIndex, 0); i < lines.Count; i++)
        {
            if (lines[i].Trim().Length > 0)
                return i;
        }
        return -1;
    }

    public static int GetPreviousNonEmptyLineIndex(IReadOnlyList<string> lines, int startIndex)
    {
        for (int i = System.Math.Min(startIndex, lines.Count - 1); i > -1; i--)
        {
            if (lines[i].Trim().Length > 0)
                return i;
        }
        return -1;
    }

    public static bool IsOperatorCharacter(char c) => "+-*/%=<>!&|^~?:".IndexOf(c) > -1;

    // C#: "lock (syncObject)"
    public static bool IsLockStatement(string line, out string lockObject) => IsKeywordStatement(line, "lock", out lockObject);

    // Java: "synchronized (syncObject)"
    public static bool IsSynchronizedStatement(string line) => IsKeywordStatement(line, "synchronized", out _);

    // C++: "std::lock_guard<std::mutex> guard(mutex);" (also unique_lock and scoped_lock)
    public static bool IsScopedLockStatement(string line, out string lockType, out string mutexName)
    {
        lockType = "";
        mutexName = "";
        string text = line.Trim();
        if (text.StartsWith("std::"))
            text = text.Substring("std::".Length);
        foreach (string type in new[] { "lock_guard", "unique_lock", "scoped_lock" })
        {
            if (!text.StartsWith(type) || (text.Length > type.Length && (char.IsLetterOrDigit(text[type.Length]) || text[type.Length] == '_')))
                continue;
            int open = text.IndexOf('(');
            int close = text.LastIndexOf(')');
            if (open < 0 || close < open)
                return false;
            lockType = type;
            mutexName = text.Substring(open + 1, close - open - 1).Trim();
            return true;
        }
        return false;
    }

    private static bool IsKeywordStatement(string line, string keyword, out string argument)
    {
        argument = "";
        string text = line.Trim();
        if (!text.StartsWith(keyword))
            return false;
        string rest = text.Substring(keyword.Length).TrimStart();
        if (rest.Length == text.Length - keyword.Length || !rest.StartsWith('('))
            return false;
        int close = rest.LastIndexOf(')');
        if (close < 0)
            return false;
        argument = rest.Substring(1, close - 1).Trim();
        return true;
    }
}

/// <summary>The arguments of IntStream/LongStream.range(start, end) as Enumerable.Range(start, count) takes them.</summary>
internal static class RangeConversion
{
    /// <summary>The count "end - start" (computed for two integer literals, "end" for a start of 0); hasLiteralSuffix tells whether a literal had an L suffix, which is dropped.</summary>
    public static string AdjustCount(string start, string end, out bool hasLiteralSuffix)
    {
        start = RemoveLongSuffix(start.Trim(), out bool startSuffix);
        end = RemoveLongSuffix(end.Trim(), out bool endSuffix);
        hasLiteralSuffix = startSuffix || endSuffix;
        // Two literals are subtracted now: range(2, 10L) gives "8" and sets hasLiteralSuffix.
        if (long.TryParse(start, out long startValue) && long.TryParse(end, out long endValue))
            return (endValue - startValue).ToString();
        if (start == "0")
            return end;
        // A start that is not simple is parenthesized so it binds as one operand: range(a + 1, n)
        // gives "n - (a + 1)".
        if (!IsSimpleOperand(start))
            start = "(" + start + ")";
        return end + " - " + start;
    }

    private static string RemoveLongSuffix(string literal, out bool hadSuffix)
    {
        // Only a literal that starts with a digit and has a digit before the L qualifies, so a
        // name like "valL" keeps its L.
        hadSuffix = literal.Length > 1 && (literal[literal.Length - 1] == 'L' || literal[literal.Length - 1] == 'l') && char.IsDigit(literal[literal.Length - 2]) && char.IsDigit(literal[0]);
        return hadSuffix ? literal.Substring(0, literal.Length - 1) : literal;
    }

    private static bool IsSimpleOperand(string operand)
    {
        foreach (char c in operand)
        {
            if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
                return false;
        }
        return true;
    }
}

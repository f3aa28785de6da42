/// <summary>Java type names of a line mapped to their C# names.</summary>
internal static class TypeMapper
{
    public static void MapTypes(ref string line) => line = TypeNames.ConvertTypes(line);
}

/// <summary>Lambda parameter lists.</summary>
internal static class LambdaChecks
{
    // the word at index is within the parenthesized parameter list of a lambda: "(Integer a, Integer b) -> ...";
    // singleParameter requires the list to hold one parameter
    public static bool IsLambdaParameter(string line, int index, string word, bool singleParameter)
    {
        int depth = 0;
        int open = index - 1;
        // This walks left, skipping balanced pairs, to the '(' that encloses index.
        for (; open >= 0; open--)
        {
            if (line[open] == ')')
                depth++;
            else if (line[open] == '(')
            {
                if (depth == 0)
                    break;
                depth--;
            }
        }
        if (open < 0)
            return false;
        int close = PatternMatchingHelperMethods.FindClosingBracket(line, open);
        // The word must end at or before the matching ')'.
        if (close < index + word.Length)
            return false;
        // Any comma between the parentheses counts, including one inside nested brackets.
        if (singleParameter && line.IndexOf(',', open, close - open) > -1)
            return false;
        return line.Substring(close + 1).TrimStart().StartsWith("->", System.StringComparison.Ordinal);
    }
}

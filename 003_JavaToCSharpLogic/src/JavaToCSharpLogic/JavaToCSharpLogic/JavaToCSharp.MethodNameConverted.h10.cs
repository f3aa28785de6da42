internal static partial class JavaLibraryConversion
{
    // After the Java method called at endPos has been given its C# name: the converted call becomes part of the
    // expression at pos (of type typeName), so endPos moves past the call for a following member access to convert.
    private static void MethodNameConverted(ref string line, string typeName, ref int pos, ref int endPos)
    {
        if (endPos >= line.Length || line[endPos] != '.')
            return;
        int openParen = endPos + 1;
        while (openParen < line.Length && (char.IsLetterOrDigit(line[openParen]) || line[openParen] == '_'))
            openParen++;
        if (openParen < line.Length && line[openParen] == '(')
        {
            int closeParen = PatternMatchingHelperMethods.FindClosingBracket(line, openParen);
            if (closeParen == -1)
                return;
            endPos = closeParen + 1;
        }
        else
            endPos = openParen;
    }
}

/// <summary>The parts of a method declaration line.</summary>
internal static class DeclarationUtils
{
    // "public static <T> List<T> copy(List<T> a) {" -> "copy"
    public static string GetMethodName(string line)
    {
        // A '(' at index 0, or none at all, leaves no room for a name.
        int open = StringHelper.IndexOfOutsideLiterals(line, '(');
        if (open < 1)
            return "";
        int end = open;
        // Skips any space before '(' and then walks back over letters, digits, '_' and '$', so
        // "copy (" still yields "copy".
        while (end > 0 && char.IsWhiteSpace(line[end - 1]))
            end--;
        int start = end;
        while (start > 0 && (char.IsLetterOrDigit(line[start - 1]) || line[start - 1] == '_' || line[start - 1] == '$'))
            start--;
        return line.Substring(start, end - start);
    }

    // -> "List<T>"; "" for a constructor
    public static string GetReturnType(string line)
    {
        string name = GetMethodName(line);
        if (name.Length == 0)
            return "";
        // Searches backward from the '(' so that the occurrence of the name nearest the parameters
        // is used, not an earlier one inside the return type.
        int nameStart = line.LastIndexOf(name, StringHelper.IndexOfOutsideLiterals(line, '('), System.StringComparison.Ordinal);
        string head = line.Substring(0, nameStart).Trim();
        int i = head.Length;
        // Walks back from the end of the head. A closing '>' or ']' jumps to its opening bracket,
        // so "List<T>" and "int[]" stay whole, and a space ends the type.
        while (i > 0)
        {
            char c = head[i - 1];
            if (c == '>' || c == ']')
            {
                int open = PatternMatchingHelperMethods.FindOpeningBracket(head, i - 1);
                if (open < 0)
                    break;
                i = open;
            }
            else if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '.')
                i--;
            else
                break;
        }
        string returnType = head.Substring(i).Trim();
        // For a constructor the head holds only modifiers, so "public" is not returned as a type.
        return IsOnlyModifiers(returnType) ? "" : returnType;
    }

    // -> "List<T> a"
    public static string GetParameterList(string line)
    {
        int open = StringHelper.IndexOfOutsideLiterals(line, '(');
        if (open < 0)
            return "";
        int close = PatternMatchingHelperMethods.FindClosingBracket(line, open);
        // An unclosed list gives "".
        return close > open ? line.Substring(open + 1, close - open - 1).Trim() : "";
    }

    // "public static final" -> true
    public static bool IsOnlyModifiers(string text)
    {
        foreach (string word in text.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            // Words accepted here on top of Keywords.IsModifier. Empty text has no words and
            // counts as only modifiers.
            if (!Keywords.IsModifier(word) && word != "abstract" && word != "strictfp" && word != "synchronized")
                return false;
        }
        return true;
    }

    // makes the declaration the current method's one; its parameters are registered afresh as its locals
    public static void RegisterDeclaration(string line)
    {
        CurrentMethodContext.CurrentMethodSignature = line.Trim();
        // Locals are cleared after the new signature is set, so no locals of the previous method
        // are kept.
        MethodSignatureAnalyzer.Instance.ClearLocalVariables();
    }
}

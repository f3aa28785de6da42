namespace JavaToCSharpLogic;

/// <summary>Where an expression scan may stop besides the first operator.</summary>
internal enum EndPoint
{
    None
}

/// <summary>
/// Finds the bounds of operands and ternary parts in a line of code, skipping string/char literals and bracket groups.
/// </summary>
internal static partial class ExpressionHelperClass
{
    // "(a + b)" -> true, "(a) + (b)" -> false
    public static bool IsEnclosedInParens(string item) =>
        item.Length > 1 && item[0] == '(' && PatternMatchingHelperMethods.FindClosingBracket(item, 0) == item.Length - 1;

    // "java.util.List" -> "java.util"
    public static string GetNamespacePart(string typeName) => CorrespondenceSearch.TypeNameParser.GetNamespacePart(typeName);

    // "a.b.Map<K, V>[]" -> data type "a.b.Map", generic arguments "<K, V>", array dimensions "[]"
    public static void SplitDataType(string typeText, out string dataType, out string genericArguments, out string arrayDimensions) =>
        GenericTypeHelper.SplitTypeName(typeText, out dataType, out genericArguments, out arrayDimensions);

    // the operand (identifier chain with calls, indexers and generic arguments) that ends just before position
    public static string GetPrecedingExpression(string text, int position, EndPoint endPoint)
    {
        // position is exclusive, and whitespace just before it is skipped.
        int i = position - 1;
        while (i > -1 && char.IsWhiteSpace(text[i]))
            i--;
        int end = i + 1;
        while (i > -1)
        {
            char c = text[i];
            if (c == ')' || c == ']' || c == '>')
            {
                int open = c == '>' ? PatternMatchingHelperMethods.FindOpeningGenericBracket(text, i) : PatternMatchingHelperMethods.FindOpeningBracket(text, i);
                // A '>' starts a type argument group only when its '<' follows a letter or digit
                // ("List<T>"). In "a > b", or at an unmatched bracket, the operand ends.
                if (open < 0 || (c == '>' && (open < 1 || !char.IsLetterOrDigit(text[open - 1]))))
                    break;
                i = open - 1;
            }
            else if (c == '"' || c == '\'')
            {
                // A literal belongs to the operand, so "\"abc\".length" stays whole. An
                // unterminated literal ends the scan.
                int open = c == '"' ? StringHelper.FindStringStart(text, i) : StringHelper.FindCharLiteralStart(text, i);
                if (open < 0)
                    break;
                i = open - 1;
            }
            else if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '@' || c == '.')
                i--;
            else
                break;
        }
        // Gives "" when nothing operand-like comes before position.
        return end > i + 1 ? text.Substring(i + 1, end - i - 1).Trim() : "";
    }

    // the operand (with any unary prefix) that starts after position
    public static string GetFollowingExpression(string text, int position, EndPoint endPoint)
    {
        int i = position + 1;
        while (i < text.Length && char.IsWhiteSpace(text[i]))
            i++;
        int start = i;
        // Unary prefixes are part of the operand: "!a.b()" is returned whole.
        while (i < text.Length && (text[i] == '!' || text[i] == '-' || text[i] == '+' || text[i] == '~'))
            i++;
        // The space after "new" would otherwise end the scan; "new Foo(1)" is returned whole.
        if (StringHelper.IsNext(text, i, "new ", false, true))
            i += 4;
        while (i < text.Length)
        {
            char c = text[i];
            if (c == '(' || c == '[')
            {
                int close = PatternMatchingHelperMethods.FindClosingBracket(text, i);
                if (close < 0)
                    break;
                i = close + 1;
            }
            else if (c == '<' && i > start && char.IsLetterOrDigit(text[i - 1]) && PatternMatchingHelperMethods.FindClosingGenericBracket(text, i) is int closeGeneric && closeGeneric > -1)
                i = closeGeneric + 1;
            else if (c == '"' || c == '\'')
            {
                int close = c == '"' ? StringHelper.FindStringEnd(text, i) : StringHelper.FindCharLiteralEnd(text, i);
                if (close < 0)
                    break;
                i = close + 1;
            }
            else if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '@' || c == '.')
                i++;
            else
                break;
        }
        // The start has leading whitespace skipped, but the result is not trimmed.
        return text.Substring(start, i - start);
    }

    // ExpressionParser names: the operand starting at position, and "Type<A>[]" split into its parts
    public static string NextExpression(string text, int position, EndPoint endPoint) => GetFollowingExpression(text, position - 1, endPoint);

    public static void SplitGenericType(string typeText, out string baseType, out string genericArguments, out string arraySuffix) =>
        SplitDataType(typeText, out baseType, out genericArguments, out arraySuffix);

    // the ':' that belongs to the '?' at questionIndex (nested ternaries in the true part are skipped), or -1
    public static int FindTernaryColon(string text, int questionIndex)
    {
        int pending = 0;
        // The scan starts after the '?'. Bracket groups and literals are skipped whole, so a '?'
        // or ':' inside them is never counted.
        for (int i = SkipGroup(text, questionIndex); i < text.Length; i = SkipGroup(text, i))
        {
            char c = text[i];
            // An unmatched closer or a ';' before the ':' means this '?' has no ':' on the line.
            if (c == ')' || c == ']' || c == '}' || c == ';')
                return -1;
            if (c == '?')
                pending++;
            else if (c == ':' && !StringHelper.IsNext(text, i, "::", false, true) && (i == 0 || text[i - 1] != ':'))
            {
                if (pending == 0)
                    return i;
                pending--;
            }
        }
        return -1;
    }

    // start of the condition of the ternary at questionIndex: after the nearest unmatched '(' or '[', ',', '=', '?', ':' or
    // "return" before it (and after "&&"/"||" if stopAtLogicalOperators)
    public static void FindTernaryConditionStart(string text, int questionIndex, bool stopAtLogicalOperators, out int conditionStart)
    {
        int i = questionIndex - 1;
        for (; i > -1; i--)
        {
            char c = text[i];
            if (c == ')' || c == ']')
            {
                int open = PatternMatchingHelperMethods.FindOpeningBracket(text, i);
                if (open < 0)
                    break;
                // Bracket groups before the '?' are stepped over whole: in "f(x) == 1 ? a : b" the
                // condition starts at 'f'.
                i = open;
            }
            else if (c == '"' || c == '\'')
            {
                int open = c == '"' ? StringHelper.FindStringStart(text, i) : StringHelper.FindCharLiteralStart(text, i);
                if (open < 0)
                    break;
                i = open;
            }
            else if (c == '(' || c == '[' || c == '{' || c == ',' || c == ';' || c == '?' || (c == ':' && (i == 0 || text[i - 1] != ':') && (i + 1 == text.Length || text[i + 1] != ':')))
                break;
            else if (c == '=' && i > 0 && "=!<>".IndexOf(text[i - 1]) == -1 && (i + 1 == text.Length || text[i + 1] != '='))
                break;
            else if (stopAtLogicalOperators && (c == '&' || c == '|') && i > 0 && text[i - 1] == c)
                break;
            else if (c == 'n' && i >= 5 && string.CompareOrdinal(text, i - 5, "return", 0, 6) == 0
                && (i - 6 < 0 || !char.IsLetterOrDigit(text[i - 6])) && (i + 1 == text.Length || !char.IsLetterOrDigit(text[i + 1])))
                break;
        }
        int start = i + 1;
        while (start < questionIndex && char.IsWhiteSpace(text[start]))
            start++;
        // conditionStart equals questionIndex when nothing but whitespace precedes the '?'.
        conditionStart = start;
    }

    // index of the last character of the else part of the ternary whose ':' is at colonIndex
    public static void FindTernaryElseEnd(string text, int colonIndex, out int elseEnd)
    {
        int i = colonIndex + 1;
        int pending = 0;
        while (i < text.Length)
        {
            char c = text[i];
            // A ':' only closes a nested '?', so the else part of "a ? b : c ? d : e" is "c ? d :
            // e". It ends at an unmatched closer, ',' or ';'.
            if (c == ')' || c == ']' || c == '}' || c == ',' || c == ';')
                break;
            if (c == '?')
                pending++;
            else if (c == ':' && pending > 0 && !StringHelper.IsNext(text, i, "::", false, true) && text[i - 1] != ':')
                pending--;
            i = SkipGroup(text, i);
        }
        int end = i - 1;
        while (end > colonIndex && char.IsWhiteSpace(text[end]))
            end--;
        // An empty else part gives colonIndex.
        elseEnd = end;
    }

    // index after the character at i, or after the bracket group / literal that starts there
    private static int SkipGroup(string text, int i)
    {
        char c = text[i];
        int close = -1;
        if (c == '(' || c == '[' || c == '{')
            close = PatternMatchingHelperMethods.FindClosingBracket(text, i);
        else if (c == '"')
            close = StringHelper.FindStringEnd(text, i);
        else if (c == '\'')
            close = StringHelper.FindCharLiteralEnd(text, i);
        // An unclosed group or literal advances by one character, so the callers' loops always
        // move forward.
        return close > i ? close + 1 : i + 1;
    }
}

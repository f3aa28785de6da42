namespace JavaToCSharpLogic;

// The Expressions, TypeNameParser and ExpressionHelper names callers use.
internal static partial class ExpressionHelperClass
{
    // an operand followed by anything else (an operator, a second operand) needs parentheses where one operand is expected
    public static bool NeedsParentheses(string expression)
    {
        string text = expression.Trim();
        // Empty text, or text wholly inside one pair of parentheses, never needs more.
        if (text.Length == 0 || IsEnclosedInParens(text))
            return false;
        // "a.b(c)" and "-x" are read whole, so they need none. "a + b" stops at the space, so it
        // does.
        return GetFollowingExpression(text, -1, EndPoint.None).Length < text.Length;
    }

    // the '(' of the call to name at position, after any explicit type arguments ("name<T>(" gives "<T>"), or -1
    public static int FindArgumentsStart(string line, int position, string name, out string genericArguments)
    {
        genericArguments = "";
        // The name is taken to start at position, and whitespace may come before the '<' or the
        // '('.
        int i = StringHelper.NextNonWhitespaceIndex(line, position + name.Length);
        if (i > -1 && line[i] == '<')
        {
            int close = PatternMatchingHelperMethods.FindClosingGenericBracket(line, i);
            // An unclosed '<' gives -1 and leaves genericArguments empty.
            if (close < 0)
                return -1;
            genericArguments = line.Substring(i, 1 + close - i);
            i = StringHelper.NextNonWhitespaceIndex(line, close + 1);
        }
        // ("foo<T> (x)", 0, "foo") -> 7, with genericArguments "<T>".
        return i > -1 && line[i] == '(' ? i : -1;
    }

    public static void Split(string typeText, out string dataType, out string genericArguments, out string arrayDimensions) => SplitDataType(typeText, out dataType, out genericArguments, out arrayDimensions);

    // the operand after the operator at position
    public static string GetExpressionAfter(string text, int position, EndPoint endPoint) => GetFollowingExpression(text, position, endPoint);

    // "(reference)": the text from start to end stands alone in parentheses
    public static bool IsParenthesized(string line, int start, int end)
    {
        int open = start - 1;
        while (open > -1 && char.IsWhiteSpace(line[open]))
            open--;
        if (open < 0 || line[open] != '(')
            return false;
        int close = PatternMatchingHelperMethods.FindClosingBracket(line, open);
        // end is the index just after the text. Only whitespace may lie between it and the
        // matching ')', and between the '(' and start.
        return close >= end && line.Substring(end, close - end).Trim().Length == 0;
    }

    // the java.util collections whose elements are read by index
    public static bool IsIndexableCollection(string typeName)
    {
        // Only the "java.util." prefix is stripped; other qualified names never match.
        string name = typeName.StartsWith("java.util.") ? typeName.Substring("java.util.".Length) : typeName;
        return name == "List" || name == "ArrayList" || name == "Vector" || name == "LinkedList" || name == "Stack" || name == "AbstractList";
    }

    // "Outer.Inner" -> inner type name "Inner"; a name without a dot has none
    public static void ExtractTypeNames(string typeName, out string innerTypeName)
    {
        int dot = typeName.LastIndexOf('.');
        // Only the last segment is kept: "a.Outer.Inner" -> "Inner".
        innerTypeName = dot > -1 ? typeName.Substring(dot + 1) : "";
    }

    // the last name of the operand that ends at position (-1: the end): "this.items.get(0).map" -> "map", "a.getMap()" -> "getMap"
    public static string GetLastNameInCallChain(string text, int position)
    {
        string operand = GetPrecedingExpression(text, position < 0 ? text.Length : position, EndPoint.None);
        // Trailing call and index groups are stripped one by one. An unbalanced group gives "".
        while (operand.EndsWith(')') || operand.EndsWith(']'))
        {
            int open = PatternMatchingHelperMethods.FindOpeningBracket(operand, operand.Length - 1);
            if (open < 0)
                return "";
            operand = operand.Substring(0, open).TrimEnd();
        }
        return operand.Substring(operand.LastIndexOf('.') + 1);
    }

    // "int[5][2]" (the text after "new") -> the C# element type "int[]"
    public static string ConvertArrayCreationType(string creation, int position)
    {
        int open = creation.IndexOf('[', position);
        // Without a '[', the whole rest is converted as a plain type name.
        if (open < 0)
            return JavaTypeConversion.ConvertTypeName(creation.Substring(position).Trim());
        string elementType = JavaTypeConversion.ConvertTypeName(creation.Substring(position, open - position).Trim());
        int close = PatternMatchingHelperMethods.FindClosingBracket(creation, open);
        // The first dimension is the array being created, so each further "[...]" group adds one
        // "[]". "int[5]" -> "int", "int[5][2][3]" -> "int[][]".
        while (close > -1 && close + 1 < creation.Length && creation[close + 1] == '[')
        {
            elementType += "[]";
            close = PatternMatchingHelperMethods.FindClosingBracket(creation, close + 1);
        }
        return elementType;
    }

    // text between angle brackets that is a comparison or arithmetic rather than type arguments
    public static bool LooksLikeExpression(string text)
    {
        // "List<? extends T>" has none of these characters and counts as type arguments. "a < b &&
        // c > d" counts as an expression.
        if (text.Length > 0 && char.IsDigit(text[0]))
            return true;
        if (text.Contains("&&"))
            return true;
        return text.IndexOfAny(new[] { '(', ')', '"', '\'', '=', '+', '-', '*', '/', '%', '!', '|', '^', '~' }) > -1;
    }
}

namespace JavaToCSharpLogic;

// The Expressions names callers use (h4g).
internal static partial class ExpressionHelperClass
{
    // an operand followed by anything else (an operator, a second operand) needs parentheses where one operand is expected
    public static bool NeedsParentheses(string expression)
    {
        string text = expression.Trim();
        if (text.Length == 0 || IsEnclosedInParens(text))
            return false;
        return GetFollowingExpression(text, -1, EndPoint.None).Length < text.Length;
    }

    // the '(' of the call to name at position, after any explicit type arguments ("name<T>(" gives "<T>"), or -1
    public static int FindArgumentsStart(string line, int position, string name, out string genericArguments)
    {
        genericArguments = "";
        int i = StringHelper.NextNonWhitespaceIndex(line, position + name.Length);
        if (i > -1 && line[i] == '<')
        {
            int close = PatternMatchingHelperMethods.FindClosingGenericBracket(line, i);
            if (close < 0)
                return -1;
            genericArguments = line.Substring(i, 1 + close - i);
            i = StringHelper.NextNonWhitespaceIndex(line, close + 1);
        }
        return i > -1 && line[i] == '(' ? i : -1;
    }
}

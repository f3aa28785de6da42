/// <summary>Expression shape checks used when wrapping converted values.</summary>
internal static class VariableTypeHelper
{
    // a member access appended to anything but a simple operand needs parentheses: "a + b" -> "(a + b).AsReadOnly()"
    public static bool MayNeedToBeParenthesized(string expression) => !IdentifierHelper.IsSimpleOperand(expression);

    // true if the value assigned in the line ends with a method call or an array element access
    public static bool IsNextCodeElementMethodOrArrayAccess(string line)
    {
        // Skips '==', '!=', '<=' and '>=' and checks only the value after the first plain '='.
        // Resuming at i + 2 also steps over the second '=' of '=='. With no plain '=' the result
        // is false.
        for (int i = StringHelper.IndexOfOutsideLiterals(line, '='); i > -1; i = StringHelper.IndexOfOutsideLiterals(line, '=', i + 2))
        {
            if ((i > 0 && "=!<>".IndexOf(line[i - 1]) > -1) || (i + 1 < line.Length && line[i + 1] == '='))
                continue;
            string value = JavaToCSharpLogic.ExpressionHelperClass.GetFollowingExpression(line, i, JavaToCSharpLogic.EndPoint.None).Trim();
            return value.EndsWith(')') || value.EndsWith(']');
        }
        return false;
    }
}

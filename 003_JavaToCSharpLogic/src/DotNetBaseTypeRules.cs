using System.Collections.Generic;

// Casts to and calls on the Java wrapper types, which are the built-in (base) types in .NET.
internal static class DotNetBaseTypeRules
{
    /// <summary>
    /// Only these wrapper names are handled; String is not among them.
    /// </summary>
    private static readonly string[] s_wrapperTypes = { "Boolean", "Byte", "Character", "Short", "Integer", "Long", "Float", "Double" };

    // "(Integer) x"
    public static bool HasBaseTypeCast(string expression)
    {
        foreach (string wrapperType in s_wrapperTypes)
        {
            // Only the form with no spaces inside the parentheses is found: "( Integer )" does not
            // match.
            if (StringHelper.IndexOfTextOutsideLiterals(expression, "(" + wrapperType + ")") > -1)
                return true;
        }
        return false;
    }

    // "(Integer) x" -> "(int) x"
    public static string ConvertBaseTypeCasts(string expression)
    {
        foreach (string wrapperType in s_wrapperTypes)
            expression = StringHelper.ReplaceText(expression, "(" + wrapperType + ")", "(" + CSharpKeywordTypeMapping.ToKeyword(wrapperType) + ")", true);
        return expression;
    }

    // "Integer[]" -> "Integer", "", "[]"; "Map <K, V>" -> "Map", " ", "<K, V>"
    public static void SplitTypeName(string typeText, out string typeName, out string whiteSpace, out string suffix)
    {
        int end = 0;
        // The name stops at the first character that is not a letter, digit, '_' or '.'. The
        // whitespace is returned separately so the caller can rebuild the text unchanged.
        while (end < typeText.Length && (char.IsLetterOrDigit(typeText[end]) || typeText[end] == '_' || typeText[end] == '.'))
            end++;
        typeName = typeText.Substring(0, end);
        int suffixStart = end;
        while (suffixStart < typeText.Length && char.IsWhiteSpace(typeText[suffixStart]))
            suffixStart++;
        whiteSpace = typeText.Substring(end, suffixStart - end);
        suffix = typeText.Substring(suffixStart);
    }

    // "Integer.valueOf(s)", or an expression of several operands ("a + b"): the operand of an operator needs parentheses
    public static bool IsBaseTypeMethodCall(string expression)
    {
        int dot = expression.IndexOf('.');
        // This needs an exact wrapper name before the first dot and a '(' after it.
        // "Integer.MAX_VALUE" and "java.lang.Integer.valueOf(s)" do not count as wrapper calls.
        return (dot > 0 && expression.IndexOf('(', dot) > -1 && System.Array.IndexOf(s_wrapperTypes, expression.Substring(0, dot)) > -1) || Expressions.NeedsParentheses(expression);
    }
}

/// <summary>Fixes the negation of a converted empty check: "!x.Count == 0" -> "x.Count != 0".</summary>
internal static class EmptyCheckConverter
{
    // i is the index of the '.' before "Count == 0"
    public static void ConvertCountEqualsZero(ref string code, ref int lineStartingIndex, ref int i)
    {
        // The operand before the '.', such as "x" in "!x.Count == 0". With none, nothing is
        // changed.
        string expression = JavaToCSharpLogic.ExpressionHelperClass.GetPrecedingExpression(code, i, JavaToCSharpLogic.EndPoint.None);
        if (expression.Length == 0)
            return;
        int start = code.LastIndexOf(expression, i, System.StringComparison.Ordinal);
        int not = start - 1;
        while (not >= lineStartingIndex && not > -1 && char.IsWhiteSpace(code[not]))
            not--;
        // The '!' must be on the current line and must not start "!=".
        if (not < lineStartingIndex || not < 0 || code[not] != '!' || (not + 1 < code.Length && code[not + 1] == '='))
            return;
        // Only the exact text ".Count " with one space leads to the "== 0" check.
        int countCheck = i + ".Count ".Length;
        if (!StringHelper.IsNext(code, countCheck, "== 0", false, true))
            return;
        // "==" is replaced before the earlier '!' is removed. Since that removal shifts the text
        // left by one, i is decremented to stay on the same '.'.
        code = StringExtensions.ReplaceRange(code, countCheck, 2, "!=");
        code = code.Remove(not, 1);
        i--;
    }
}

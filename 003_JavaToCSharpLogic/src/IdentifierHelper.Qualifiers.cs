// The Qualifiers names callers use.
public static partial class IdentifierHelper
{
    // "java.lang.Class" with the position of "Class" -> "java.lang"; "" when the name is not qualified
    public static string GetQualifier(string text, int position)
    {
        int dot = position - 1;
        // Whitespace may come between the name and the dot. Position 0 gives "".
        while (dot > -1 && char.IsWhiteSpace(text[dot]))
            dot--;
        if (dot < 0 || text[dot] != '.')
            return "";
        return JavaToCSharpLogic.ExpressionHelperClass.GetPrecedingExpression(text, dot, JavaToCSharpLogic.EndPoint.None);
    }
}

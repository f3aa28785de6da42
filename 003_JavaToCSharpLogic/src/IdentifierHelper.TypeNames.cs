// Identifier helper names of DataTypeHelperClass.
public static partial class IdentifierHelper
{

    /// <summary>
    /// Primitive names are Java keywords, but they are still accepted as type name parts.
    /// </summary>
    private static readonly string[] PrimitiveTypeNames = { "boolean", "byte", "char", "short", "int", "long", "float", "double" };

    // a (qualified, generic, array) type name such as "java.util.List<String>[]"
    public static bool IsTypeName(string text)
    {
        string name = text.Trim();
        // Trailing "[]" pairs are removed one at a time with trailing spaces trimmed, so "int []
        // []" reduces to "int".
        while (name.EndsWith("[]"))
            name = name.Substring(0, name.Length - "[]".Length).TrimEnd();
        int angle = name.IndexOf('<');
        // The generic group must end the name: "List<String>x" is rejected. With angle at 0,
        // nothing is stripped, and the name's parts then fail the identifier check.
        if (angle > 0)
        {
            if (PatternMatchingHelperMethods.FindClosingGenericBracket(name, angle) != name.Length - 1)
                return false;
            name = name.Substring(0, angle).TrimEnd();
        }
        if (name.Length == 0)
            return false;
        foreach (string part in name.Split('.'))
        {
            // Keywords other than primitive names are rejected in any part, so "java.lang.class"
            // is not a type name.
            if (!IsValidIdentifier(part) || (Keywords.IsJavaKeyword(part) && System.Array.IndexOf(PrimitiveTypeNames, part) == -1))
                return false;
        }
        return true;
    }
}

/// <summary>Kinds of the built-in .NET types (h11d).</summary>
internal static class DotNetTypeRules
{
    // "int", "Integer", "System.Int32" ... -> its kind; Other for any other type
    public static TypeKind GetTypeKind(string typeName)
    {
        TypeKind typeKind = JavaToCSharpLogic.DataTypeHelperClass.GetUnderlyingType(typeName);
        return typeKind is TypeKind.None ? TypeKind.Other : typeKind;
    }

    public static bool IsNumericType(TypeKind typeKind) => JavaToCSharpLogic.DataTypeHelperClass.IsNumericDataType(typeKind);

    public static bool IsIntegralType(TypeKind typeKind) => JavaToCSharpLogic.DataTypeHelperClass.IsIntegralDataType(typeKind);
}

/// <summary>Casts to and calls on the Java wrappers of the built-in value types (Integer, Double ...) (h11d).</summary>
internal static class DotNetBaseTypeRules
{
    public static void SplitTypeName(string typeName, out string name, out string typeArguments, out string arraySuffix) =>
        GenericTypeHelper.SplitTypeName(typeName, out name, out typeArguments, out arraySuffix);

    // "Integer", "java.lang.Double" ...: a wrapper type that C# writes as a value-type keyword
    private static bool IsBaseTypeName(string typeName)
    {
        string keyword = CSharpKeywordTypeMapping.ToKeyword(typeName);
        return keyword != typeName && keyword != "string" && keyword != "object";
    }

    // index of the '(' of the first cast "(Integer) x" at or after start, or -1
    private static int FindBaseTypeCast(string expression, int start)
    {
        for (int open = expression.IndexOf('(', start); open > -1; open = expression.IndexOf('(', open + 1))
        {
            int close = expression.IndexOf(')', open + 1);
            if (close < 0)
                return -1;
            bool afterIdentifier = open > 0 && (char.IsLetterOrDigit(expression[open - 1]) || expression[open - 1] == '_');
            string rest = expression.Substring(close + 1).TrimStart();
            if (!afterIdentifier && rest.Length > 0 && (char.IsLetterOrDigit(rest[0]) || rest[0] == '_' || rest[0] == '(')
                && IsBaseTypeName(expression.Substring(open + 1, close - open - 1).Trim()))
                return open;
        }
        return -1;
    }

    public static bool HasBaseTypeCast(string expression) => FindBaseTypeCast(expression, 0) > -1;

    // "(Integer) x" -> "(int) x"
    public static string ConvertBaseTypeCasts(string expression)
    {
        for (int open = FindBaseTypeCast(expression, 0); open > -1; open = FindBaseTypeCast(expression, open + 1))
        {
            int close = expression.IndexOf(')', open + 1);
            string keyword = CSharpKeywordTypeMapping.ToKeyword(expression.Substring(open + 1, close - open - 1).Trim());
            expression = expression.Substring(0, open + 1) + keyword + expression.Substring(close);
        }
        return expression;
    }

    // "Integer.valueOf(s)": a call of a member of a wrapper type
    public static bool IsBaseTypeMethodCall(string expression)
    {
        int dot = expression.IndexOf('.');
        return dot > 0 && expression.EndsWith(')') && expression.IndexOf('(') > dot && IsBaseTypeName(expression.Substring(0, dot).Trim());
    }
}

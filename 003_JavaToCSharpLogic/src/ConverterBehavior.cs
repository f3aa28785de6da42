/// <summary>
/// Adapts an argument or value expression written for a Java type to the C# type that replaces it:
/// numeric literals get the C# suffix, other expressions are cast, and a given suffix is appended.
/// </summary>
internal sealed class ConverterBehavior
{
    public string JavaType { get; }
    public string CSharpType { get; }
    public string Suffix { get; }

    public ConverterBehavior(string javaType, string csharpType, string suffix)
    {
        // The types are trimmed so the string comparisons in Apply are not upset by stray spaces;
        // Suffix is kept as given.
        JavaType = javaType.Trim();
        CSharpType = csharpType.Trim();
        Suffix = suffix;
    }

    public bool Apply(ref string code, bool parenthesize)
    {
        string original = code;
        // Without a C# type, the Java type decides the literal suffix.
        string targetType = CSharpType.Length > 0 ? CSharpType : JavaType;
        bool isNumber = JavaToCSharpLogic.NumberHelperClass.IsNumericLiteral(code);

        // A literal that already has its suffix in either case is left alone, and one containing
        // '.' gets no L. Neither a numeric literal nor "null" is ever cast, and a cast needs both
        // types present and different.
        if (isNumber && (targetType == "float" || targetType == "Float") && !code.EndsWith("f") && !code.EndsWith("F"))
            code += "f";
        else if (isNumber && (targetType == "long" || targetType == "Long") && code.IndexOf('.') == -1 && !code.EndsWith("L") && !code.EndsWith("l"))
            code += "L";
        else if (isNumber && (targetType == "decimal" || targetType == "BigDecimal") && !code.EndsWith("m") && !code.EndsWith("M"))
            code += "m";
        else if (!isNumber && CSharpType.Length > 0 && JavaType.Length > 0 && CSharpType != JavaType && code != "null")
            code = "(" + CSharpType + ")" + (parenthesize ? "(" + code + ")" : code);

        if (Suffix.Length > 0)
            code += Suffix;

        // The result is true when anything was added, the suffix included.
        return code != original;
    }

    public bool ConvertValue(ref string code, bool parenthesize) => Apply(ref code, parenthesize);

    public bool VariableReferencesCorrectType(ref string code, bool parenthesize) => Apply(ref code, parenthesize);

    public bool _g2279(ref string code, bool parenthesize) => Apply(ref code, parenthesize);

    // the argument of a wrapper constructor ("new Long(5)"): an int literal gets the long suffix, a narrower integral
    // expression whose type does not convert implicitly is cast; strings and unknown types are left to the caller
    public static bool _g2280(ref string code, UnderlyingType targetType)
    {
        string text = code.Trim();
        UnderlyingType sourceType = JavaToCSharpLogic.DataTypeHelperClass.GetExpressionUnderlyingType(text);
        // Only pairs of different integral types are handled.
        if (sourceType == targetType || !JavaToCSharpLogic.DataTypeHelperClass.IsIntegralDataType(sourceType) || !JavaToCSharpLogic.DataTypeHelperClass.IsIntegralDataType(targetType))
            return false;
        if (JavaToCSharpLogic.DataTypeHelperClass.IsAssignable(sourceType, targetType))
        {
            // An implicit conversion needs nothing, except an int literal aimed at long, which
            // gets L: "5" becomes "5L".
            if (targetType != UnderlyingType.Long || !int.TryParse(text, out _))
                return false;
            code = text + "L";
            return true;
        }
        string typeName = JavaToCSharpLogic.DataTypeHelperClass.GetTargetTypeName(targetType);
        // Text containing a space is parenthesized so the cast covers the whole expression, e.g.
        // "(short)(a + b)".
        code = "(" + typeName + ")" + (text.IndexOf(' ') > -1 ? "(" + text + ")" : text);
        return true;
    }
}

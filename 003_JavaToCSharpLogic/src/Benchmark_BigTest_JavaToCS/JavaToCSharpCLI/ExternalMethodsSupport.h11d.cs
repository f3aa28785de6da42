/// <summary>Types of expressions and names met while converting Java library calls (h11d).</summary>
internal static class CSharpConversion
{
    // the C# keyword of a built-in type ("object" for Object)
    public static string GetCSharpTypeName(BuiltInTypeName typeName) => JavaToCSharpLogic.DataTypeHelperClass.GetTargetTypeName(typeName);

    // the unqualified name stands for the Java library type: the converted code declares no type of that name
    public static bool RefersToExternallyMappedType(string typeName, string qualifiedName) => !_g2361._g2332._g1615(typeName);

    // a string literal, or an expression whose type is String
    public static bool RefersToStringType(string expression)
    {
        if (expression.StartsWith('"'))
            return true;
        return JavaToCSharpLogic.DataTypeHelperClass.TryGetDataType(expression, out string dataType, out _, out string arrayDimensions, false, true)
            && arrayDimensions.Length == 0 && (dataType == "String" || dataType == "java.lang.String" || dataType == "string");
    }

    // the element type, type arguments and array brackets ("[]", "[][]") of the type of an expression
    public static bool TryGetArrayNameAndLevelsFromFullDeclaration(string expression, out string typeName, out string genericArguments, out string arrayLevels, bool explicitOnly, bool useSourceLanguage) =>
        JavaToCSharpLogic.DataTypeHelperClass.TryGetDataType(expression, out typeName, out genericArguments, out arrayLevels, explicitOnly, useSourceLanguage);
}

/// <summary>Warnings met while converting statements (h11d).</summary>
internal static class StatementConverter
{
    public static void AddWarning(ConversionNote note) => ConversionNotes.Add(note);
}

/// <summary>Java format specifiers: %[argument_index$][flags][width][.precision]conversion (h11d).</summary>
internal static class FormatSpecifierHelper
{
    // reads the specifier starting at the '%' at percentSignPosition; formatSpecifierIndex is the index of its last character
    // and conversionCharacter is '\0' when the text ends before one
    public static void ParseJavaFormatSpecifier(ref string formatString, int percentSignPosition, int nextArgumentNumber, out int formatSpecifierIndex, out bool leftAlign,
        out int argumentNumber, out string minimumWidth, out string precisionOrMaximumWidth, out bool zeroPadded, out char conversionCharacter)
    {
        int index = percentSignPosition + 1;
        argumentNumber = nextArgumentNumber;
        leftAlign = false;
        zeroPadded = false;
        minimumWidth = "";
        precisionOrMaximumWidth = "";
        conversionCharacter = '\0';

        int digitsEnd = index;
        while (digitsEnd < formatString.Length && char.IsDigit(formatString[digitsEnd]))
            digitsEnd++;
        if (digitsEnd > index && digitsEnd < formatString.Length && formatString[digitsEnd] == '$')
        {
            argumentNumber = int.Parse(formatString.Substring(index, digitsEnd - index));
            index = digitsEnd + 1;
        }

        for (; index < formatString.Length && "-#+ 0,(".IndexOf(formatString[index]) > -1; index++)
        {
            if (formatString[index] == '-')
                leftAlign = true;
            else if (formatString[index] == '0')
                zeroPadded = true;
        }

        int widthStart = index;
        while (index < formatString.Length && char.IsDigit(formatString[index]))
            index++;
        minimumWidth = formatString.Substring(widthStart, index - widthStart);

        if (index < formatString.Length && formatString[index] == '.')
        {
            int precisionStart = ++index;
            while (index < formatString.Length && char.IsDigit(formatString[index]))
                index++;
            precisionOrMaximumWidth = formatString.Substring(precisionStart, index - precisionStart);
        }

        if (index < formatString.Length)
            conversionCharacter = formatString[index];
        else
            index = formatString.Length - 1;
        formatSpecifierIndex = index;
    }
}

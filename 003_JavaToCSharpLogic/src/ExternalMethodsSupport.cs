/// <summary>Warnings met while converting statements.</summary>
internal static class StatementConverter
{
    /// <summary>
    /// The note is passed straight to ConversionNotes.Add; this class keeps no list of its own.
    /// </summary>
    public static void AddWarning(ConversionNote note) => ConversionNotes.Add(note);
}

/// <summary>Java format specifiers: %[argument_index$][flags][width][.precision]conversion.</summary>
internal static class FormatSpecifierHelper
{
    // reads the specifier starting at the '%' at percentSignPosition; formatSpecifierIndex is the index of its last character
    // and conversionCharacter is '\0' when the text ends before one
    public static void ParseJavaFormatSpecifier(ref string formatString, int percentSignPosition, int nextArgumentNumber, out int formatSpecifierIndex, out bool leftAlign,
        out int argumentNumber, out string minimumWidth, out string precisionOrMaximumWidth, out bool zeroPadded, out char conversionCharacter)
    {
        int index = percentSignPosition + 1;
        // The implicit next argument is used unless an explicit "n$" index appears.
        argumentNumber = nextArgumentNumber;
        leftAlign = false;
        zeroPadded = false;
        minimumWidth = "";
        precisionOrMaximumWidth = "";
        conversionCharacter = '\0';

        // Digits are taken as an argument index only when a '$' follows them. For "%2$s",
        // argumentNumber becomes 2. For "%10d" index stays put, so the same digits are read again
        // below as the width "10".
        int digitsEnd = index;
        while (digitsEnd < formatString.Length && char.IsDigit(formatString[digitsEnd]))
            digitsEnd++;
        if (digitsEnd > index && digitsEnd < formatString.Length && formatString[digitsEnd] == '$')
        {
            argumentNumber = int.Parse(formatString.Substring(index, digitsEnd - index));
            index = digitsEnd + 1;
        }

        // Every Java flag character is consumed, but only '-' and '0' are recorded. A leading '0'
        // counts as a flag, so "%05d" gives zeroPadded true and width "5".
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

        // For "%8.2f", the width is "8", precision is "2", the conversion is 'f' and
        // formatSpecifierIndex is the index of 'f'.
        if (index < formatString.Length && formatString[index] == '.')
        {
            int precisionStart = ++index;
            while (index < formatString.Length && char.IsDigit(formatString[index]))
                index++;
            precisionOrMaximumWidth = formatString.Substring(precisionStart, index - precisionStart);
        }

        // When the text ends early, index is clamped to the last character so formatSpecifierIndex
        // is still a valid index, and conversionCharacter stays '\0'.
        if (index < formatString.Length)
            conversionCharacter = formatString[index];
        else
            index = formatString.Length - 1;
        formatSpecifierIndex = index;
    }
}

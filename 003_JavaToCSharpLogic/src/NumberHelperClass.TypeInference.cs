using System.Globalization;

namespace JavaToCSharpLogic;

/// <summary>Numeric literal tests and values, as the data type inference reads them.</summary>
internal static partial class NumberHelperClass
{
    // a numeric literal; the type is the one its suffix gives, None without a suffix
    public static bool IsNumericLiteral(string item, out UnderlyingType type)
    {
        type = UnderlyingType.None;
        string text = item.Trim();
        // A sign is accepted here, even when spaces follow it as in "- 5", unlike in TrySplit.
        if (text.StartsWith('-') || text.StartsWith('+'))
            text = text.Substring(1).TrimStart();
        if (text.Length == 0 || !(char.IsDigit(text[0]) || (text[0] == '.' && text.Length > 1 && char.IsDigit(text[1]))))
            return false;

        // The suffix is removed first, so "10L" checks the digits "10" with type Long, while
        // "0x1F" keeps its F because StripSuffix ignores f and d on hex text.
        string digits = StripSuffix(text, out type);
        if (digits.Length == 0)
            return false;
        if (IsHex(digits))
        {
            for (int i = 2; i < digits.Length; i++)
            {
                if (!IsHexDigit(digits[i]) && digits[i] != '_')
                    return false;
            }
            // At least one digit must follow the prefix, so "0x" alone is not a literal.
            return digits.Length > 2;
        }
        if (digits.StartsWith("0b") || digits.StartsWith("0B"))
        {
            for (int i = 2; i < digits.Length; i++)
            {
                if (digits[i] != '0' && digits[i] != '1' && digits[i] != '_')
                    return false;
            }
            return digits.Length > 2;
        }
        // Decimal digits may hold '.', '_' and an 'e' or 'E' that is not the first character,
        // optionally followed by one sign.
        for (int i = 0; i < digits.Length; i++)
        {
            char c = digits[i];
            if (char.IsDigit(c) || c == '.' || c == '_')
                continue;
            if ((c == 'e' || c == 'E') && i > 0)
            {
                if (i + 1 < digits.Length && (digits[i + 1] == '+' || digits[i + 1] == '-'))
                    i++;
                continue;
            }
            return false;
        }
        return true;
    }

    public static bool IsNumericLiteral(string item) => IsNumericLiteral(item, out _);

    // NumberUtilities / LiteralHelper names: an integral literal and its value
    public static bool IsInteger(string item) => IsNumericLiteral(item) && !IsFloatingPointLiteral(item);
    public static int ToInteger(string item) => ToInt(item);
    public static int ConvertToInt(string item) => ToInt(item);

    // the Java type of a literal: int, long, float, double or String
    public static bool DetermineVariableType(string item, out JavaVariableType type)
    {
        type = JavaVariableType.None;
        string text = item.Trim();
        // A quoted text of at least two characters is a String before any numeric test runs.
        if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
            type = JavaVariableType.String;
        else if (IsNumericLiteral(text, out UnderlyingType suffixType))
        {
            if (IsFloatingPointLiteral(text))
                type = suffixType == UnderlyingType.Float ? JavaVariableType.Float : JavaVariableType.Double;
            else
                type = suffixType == UnderlyingType.Long || ToLong(text) > int.MaxValue || ToLong(text) < int.MinValue ? JavaVariableType.Long : JavaVariableType.Int;
        }
        return type != JavaVariableType.None;
    }

    // the literal's value lies in the range of the type
    public static bool FitsType(string item, JavaVariableType type)
    {
        if (!IsNumericLiteral(item))
            return false;
        if (type == JavaVariableType.Float || type == JavaVariableType.Double)
            return true;
        if (IsFloatingPointLiteral(item))
            return false;
        long value = ToLong(item);
        if (value == 0 && ToDouble(item) != 0)
            return false;
        return type switch
        {
            JavaVariableType.SByte => value >= sbyte.MinValue && value <= sbyte.MaxValue,
            JavaVariableType.Short => value >= short.MinValue && value <= short.MaxValue,
            JavaVariableType.Int => value >= int.MinValue && value <= int.MaxValue,
            JavaVariableType.Long => true,
            _ => false
        };
    }

    public static bool IsFloatingPointLiteral(string item)
    {
        if (!IsNumericLiteral(item, out UnderlyingType type))
            return false;
        // A suffix of f, d or m makes the literal floating point even without a dot, so "5f" gives
        // true.
        if (type == UnderlyingType.Float || type == UnderlyingType.Double || type == UnderlyingType.Decimal)
            return true;
        string text = item.Trim();
        // Hex text is excluded so that the 'E' in "0x1E" is not taken as an exponent.
        return !IsHex(text.TrimStart('-', '+')) && (text.IndexOf('.') > -1 || text.IndexOf('e') > -1 || text.IndexOf('E') > -1);
    }

    // an expression of integral literals, operators and parentheses; the type is the widest literal type
    public static bool IsIntegralExpression(string item, out UnderlyingType type)
    {
        type = UnderlyingType.None;
        bool hasLiteral = false;
        int i = 0;
        while (i < item.Length)
        {
            char c = item[i];
            // Operators, parentheses and whitespace are skipped, and every other run of letters,
            // digits, '_' and '.' must be an integral literal, so "x + 1" fails on "x".
            if (char.IsWhiteSpace(c) || "+-*/%&|^~<>()".IndexOf(c) > -1)
            {
                i++;
                continue;
            }
            int start = i;
            while (i < item.Length && (char.IsLetterOrDigit(item[i]) || item[i] == '_' || item[i] == '.'))
                i++;
            // A character that is neither skipped nor part of a token, such as ',', returns false
            // here, which also ends the loop.
            if (i == start)
                return false;
            string literal = item.Substring(start, i - start);
            if (!IsNumericLiteral(literal, out UnderlyingType literalType) || IsFloatingPointLiteral(literal))
                return false;
            if (literalType == UnderlyingType.None)
                literalType = ToLong(literal) > int.MaxValue || ToLong(literal) < int.MinValue ? UnderlyingType.Long : UnderlyingType.Int;
            if (type == UnderlyingType.None || Rank(literalType) > Rank(type))
                type = literalType;
            hasLiteral = true;
        }
        return hasLiteral;
    }

    public static double ToDouble(string item)
    {
        string digits = Digits(item, out bool negative);
        if (IsHex(digits) || digits.StartsWith("0b") || digits.StartsWith("0B"))
            return negative ? -(double)ToUnsignedLong(digits) : ToUnsignedLong(digits);
        // Decimal text that double.TryParse rejects gives 0.
        return double.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? (negative ? -value : value) : 0;
    }

    // 0 when the literal is not an integer that fits
    public static ulong ToUnsignedLong(string item)
    {
        string digits = Digits(item, out bool negative);
        // A negative literal gives 0 here; ToLong trims the sign before it calls this method.
        if (negative)
            return 0;
        if (IsHex(digits))
            return ulong.TryParse(digits.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ulong hex) ? hex : 0;
        if (digits.StartsWith("0b") || digits.StartsWith("0B"))
        {
            ulong bits = 0;
            for (int i = 2; i < digits.Length; i++)
            {
                // Returns 0 when one more doubling would go past 64 bits, rather than wrapping.
                if (bits > ulong.MaxValue / 2)
                    return 0;
                bits = bits * 2 + (ulong)(digits[i] - '0');
            }
            return bits;
        }
        // NumberStyles.None accepts digits only, so "1.5" and "1e3" give 0.
        return ulong.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out ulong value) ? value : 0;
    }

    public static long ToLong(string item)
    {
        // Only the sign flag is used from Digits; the magnitude is read from the text with its
        // sign trimmed.
        Digits(item, out bool negative);
        ulong magnitude = ToUnsignedLong(item.Trim().TrimStart('-', '+'));
        if (negative)
            return magnitude <= (ulong)long.MaxValue + 1 ? (long)(0 - magnitude) : 0;
        return magnitude <= long.MaxValue ? (long)magnitude : 0;
    }

    public static int ToInt(string item)
    {
        long value = ToLong(item);
        // A value outside the int range also gives 0, the same result as a literal zero.
        return value >= int.MinValue && value <= int.MaxValue ? (int)value : 0;
    }

    private static string Digits(string item, out bool negative)
    {
        string text = item.Trim();
        negative = text.StartsWith('-');
        if (negative || text.StartsWith('+'))
            text = text.Substring(1).TrimStart();
        // The '_' separators are removed after the suffix is stripped.
        return StripSuffix(text, out _).Replace("_", "");
    }

    private static string StripSuffix(string text, out UnderlyingType type)
    {
        type = UnderlyingType.None;
        string lower = text.ToLowerInvariant();
        bool hex = IsHex(text);
        // The two-letter suffixes are tested first, so "5UL" is not read as Long with a stray U.
        if (lower.EndsWith("ul") || lower.EndsWith("lu"))
        {
            type = UnderlyingType.UnsignedLong;
            return text.Substring(0, text.Length - 2);
        }
        if (lower.EndsWith('l'))
            type = UnderlyingType.Long;
        else if (lower.EndsWith('u'))
            type = UnderlyingType.UnsignedInt;
        else if (lower.EndsWith('m'))
            type = UnderlyingType.Decimal;
        else if (!hex && lower.EndsWith('f'))
            type = UnderlyingType.Float;
        else if (!hex && lower.EndsWith('d'))
            type = UnderlyingType.Double;
        else
            return text;
        return text.Substring(0, text.Length - 1);
    }

    private static bool IsHex(string text) => text.StartsWith("0x") || text.StartsWith("0X");

    private static bool IsHexDigit(char c) => char.IsDigit(c) || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');

    /// <summary>
    /// Orders the integral types as Int &lt; UnsignedInt &lt; Long &lt; UnsignedLong, which
    /// IsIntegralExpression uses to keep the widest type.
    /// </summary>
    private static int Rank(UnderlyingType type) => type switch
    {
        UnderlyingType.Int => 1,
        UnderlyingType.UnsignedInt => 2,
        UnderlyingType.Long => 3,
        UnderlyingType.UnsignedLong => 4,
        _ => 0
    };
}

/*
 * Splits a numeric literal into digits, radix and suffix, and tests whether an integer literal
 * exceeds the maximum of an integral type. TrySplit removes '_' separators, a 0x or 0b prefix and
 * trailing type suffixes, then checks the digits against the radix and turns a decimal with a
 * leading zero into octal. IsOutOfRange uses TrySplit only to reject non-literals and
 * floating-point forms; it then compares the value from ToUnsignedLong, defined in another part of
 * the class, with the type's maximum. The members at the end forward to members defined in the
 * other parts.
 */
using System;
using System.Globalization;

namespace JavaToCSharpLogic;

///<summary>
///Numeric literals: recognition, suffix types and values (decimal, hex, octal and binary forms, '_' separators).
///</summary>
internal static partial class NumberHelperClass
{
    public static readonly char[] ArithmeticOperators = { '+', '-', '*', '/', '%', '&', '|', '^' };

    public static bool IsDigits(string text) => text.Length > 0 && System.Linq.Enumerable.All(text, char.IsDigit);

    ///<summary>
    ///Is the item an integer literal that does not fit the given integral type (and so needs a cast)?
    ///</summary>
    public static bool IsOutOfRange(string item, UnderlyingType type)
    {
        // A leading sign makes TrySplit fail, so a literal such as "-200" is never reported as out
        // of range.
        if (!TrySplit(item, out var digits, out var radix, out _) || (radix == 10 && IsFloatingPointDigits(digits)))
        {
            return false;
        }
        var value = ToUnsignedLong(item);
        // Only maximums are compared: "200" with SByte gives 200 > 127, which is true, and "0xFF"
        // with Byte gives 255, which is false; any type not listed gives false.
        return type switch
        {
            UnderlyingType.SByte => value > (ulong)sbyte.MaxValue,
            UnderlyingType.Byte => value > byte.MaxValue,
            UnderlyingType.Short => value > (ulong)short.MaxValue,
            UnderlyingType.Int => value > int.MaxValue,
            UnderlyingType.Long => value > long.MaxValue,
            _ => false
        };
    }


    public static bool IsOctalDigit(char c) => c >= '0' && c <= '7';

    private static bool IsFloatingPointDigits(string digits) => digits.IndexOfAny(new[] { '.', 'e', 'E' }) > -1;

    ///<summary>
    ///Split a literal into its digits (without '_' and prefix), its radix and its lower-case suffix.
    ///</summary>
    private static bool TrySplit(string item, out string digits, out int radix, out string suffix)
    {
        digits = "";
        suffix = "";
        radix = 10;
        // Null becomes empty and fails the next check, and '_' is removed first, so "1_000" is
        // split as "1000".
        var text = (item ?? "").Trim().Replace("_", "");
        // The text must begin with a digit, or with '.' followed by a digit, so signs and
        // identifiers are rejected.
        if (text.Length == 0 || !(char.IsDigit(text[0]) || (text[0] == '.' && text.Length > 1 && char.IsDigit(text[1]))))
        {
            return false;
        }
        // The length test keeps "0x" alone as decimal, where the 'x' then fails the digit check.
        if (text.Length > 2 && text[0] == '0' && (text[1] == 'x' || text[1] == 'X'))
        {
            radix = 16;
            text = text.Substring(2);
        }
        else if (text.Length > 2 && text[0] == '0' && (text[1] == 'b' || text[1] == 'B'))
        {
            radix = 2;
            text = text.Substring(2);
        }
        var end = text.Length;
        // Strips trailing suffix letters, with f and d taken only in decimal because they are hex
        // digits: "0x1FL" gives suffix "l" and digits "1F".
        while (end > 0 && "lLuUmM".IndexOf(text[end - 1]) > -1 || (radix == 10 && end > 0 && "fFdD".IndexOf(text[end - 1]) > -1))
        {
            end--;
        }
        suffix = text.Substring(end).ToLowerInvariant();
        digits = text.Substring(0, end);
        // More than two suffix letters fail, so "1ulf" is rejected with suffix "ulf".
        if (digits.Length == 0 || suffix.Length > 2)
        {
            return false;
        }
        for (var i = 0; i < digits.Length; i++)
        {
            var c = digits[i];
            // In decimal, 'e' may not come first, and a sign is allowed only right after 'e', so
            // "1e-5" passes.
            var valid = radix == 16 ? Uri.IsHexDigit(c)
                : radix == 2 ? c == '0' || c == '1'
                : char.IsDigit(c) || c == '.' || ((c == 'e' || c == 'E') && i > 0)
                  || ((c == '+' || c == '-') && i > 0 && (digits[i - 1] == 'e' || digits[i - 1] == 'E'));
            if (!valid)
            {
                return false;
            }
        }
        // A decimal with a leading zero and no fraction or exponent becomes octal without the
        // zero: "017" gives radix 8 and digits "17", while "019" fails on the 9; "0" alone stays
        // decimal.
        if (radix == 10 && digits.Length > 1 && digits[0] == '0' && !IsFloatingPointDigits(digits))
        {
            radix = 8;
            digits = digits.Substring(1);
            foreach (var c in digits)
            {
                if (!IsOctalDigit(c))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Each of these returns what the member it names returns for the same arguments.
    /// </summary>
    public static char[] _g1297 => ArithmeticOperators;
    public static bool _g1301(string item) => IsNumericLiteral(item);
    public static bool _g1301(string item, out UnderlyingType type) => IsNumericLiteral(item, out type);
    public static bool ElvaLin_g1301(string item) => IsNumericLiteral(item);
    public static bool Copyright_LorriVik_g1301(string item, out UnderlyingType type) => IsNumericLiteral(item, out type);
    public static int _g1323(string item) => ToInt(item);
    public static bool _g1345(char c) => IsOctalDigit(c);
}

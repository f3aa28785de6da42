/*
 * Adds short aliases over DataTypeHelperClass members, plus a few text checks on expressions:
 * whether an expression is a format call, whether a type name stands as a cast, and whether an
 * assignment target is numeric.
 */
namespace JavaToCSharpLogic;

// The TypeAnalysis, SystemTypeHelper, StringFormatHelper, CastHelper and NumericTypeHelper names callers use.
internal static partial class DataTypeHelperClass
{
    public static bool TryGetExpressionType(string item, out string dataType, out string genericArguments, out string arrayDimensions, bool explicitOnly, bool useSourceLanguage) => TryGetDataType(item, out dataType, out genericArguments, out arrayDimensions, explicitOnly, useSourceLanguage);
    public static bool IsIntegerExpression(string item) => IsIntegral(item);
    public static bool IsNumeric(string typeName) => IsNumericDataType(typeName);
    public static bool IsNumeric(UnderlyingType type) => IsNumericDataType(type);
    public static bool IsStringValue(string item) => IsString(item);
    public static bool IsValueTypeName(string typeName) => IsValueDataType(typeName);

    /// <summary>
    /// Adds the prefix only when it is missing, so "Int32" becomes "System.Int32" and
    /// "System.String" is unchanged.
    /// </summary>
    public static string AddSystemPrefix(string typeName) => typeName.StartsWith("System.") ? typeName : "System." + typeName;

    // String.format(...) (or its C# form) makes a string
    public static bool IsFormattedString(string item)
    {
        string text = item.Trim();
        // The call must span the whole trimmed text, ending in ')'. A space before "(" defeats the
        // prefix match.
        return text.EndsWith(')') && (text.StartsWith("String.format(") || text.StartsWith("java.lang.String.format(") || text.StartsWith("string.Format(") || text.StartsWith("String.Format("));
    }

    // "(typeName)" at position: the type of a cast
    public static bool IsCastTarget(string line, string typeName, int position)
    {
        // Skips whitespace on both sides, so in "( int ) x" with position at "int", the characters
        // found are '(' and ')'.
        int before = position - 1;
        while (before > -1 && char.IsWhiteSpace(line[before]))
            before--;
        int after = position + typeName.Length;
        while (after < line.Length && char.IsWhiteSpace(line[after]))
            after++;
        // The bounds checks come first, so a type name at the start or end of the line returns
        // false instead of indexing outside it.
        return before > -1 && line[before] == '(' && after < line.Length && line[after] == ')';
    }

    // the assignment target ("int x", "x") has a numeric type
    public static bool RefersToNumericType(string target)
    {
        string text = target.Trim();
        // The last space separates the declared type from the variable, so "int x" checks "int"
        // and "Map<K, V> m" checks "Map<K, V>".
        int space = text.LastIndexOf(' ');
        if (space > -1)
            return IsNumericDataType(text.Substring(0, space).Trim());
        // With no space, the target is a bare variable whose type has to be looked up.
        return TryGetDataType(text, out string dataType, out _, out _) && IsNumericDataType(dataType);
    }
}

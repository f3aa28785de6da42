internal static partial class JavaLibraryConversion
{
    // the java.util.Collection methods shared by the list, set, queue and map conversions
    public static bool CollectionMethodIfChain(ref string line, string name, ref int pos, ref int endPos)
    {
        // An endPos at or past the end means nothing follows the name, so no rule is tried.
        if (endPos >= line.Length)
            return false;

        // The || chain stops at the first rule that replaces, so the order sets precedence.
        // isEmpty() becomes "Count == 0", and ExpressionConverter.ConvertEmptyTest later turns a
        // negated one into "Count != 0".
        return ConversionMethods.ReplaceFunctionName(ref line, endPos, "size()", "Count")
            || ConversionMethods.ReplaceFunctionName(ref line, endPos, "isEmpty()", "Count == 0")
            || ConversionMethods.ReplaceFunctionName(ref line, endPos, "clear", "Clear", 0)
            || ConversionMethods.ReplaceFunctionName(ref line, endPos, "contains", "Contains", 1)
            || ConversionMethods.ReplaceFunctionName(ref line, endPos, "add", "Add", 1);
    }

    // the members strings, arrays and collections share: length, equals, hashCode, toString, getClass
    public static bool StringsAndArraysMethodIfChain(ref string line, string name, string typeName, ref int pos, ref int endPos)
    {
        if (endPos >= line.Length)
            return false;

        // Only array types, whose names end in ']', turn a bare .length field into Length. The
        // RegionMatches test keeps that rule off when ".length(" follows; that form is left to the
        // length() rule above.
        return ConversionMethods.ReplaceFunctionName(ref line, endPos, "length()", "Length")
            || (typeName.EndsWith("]") && !StringFunctions.RegionMatches(line, endPos, ".length(", false, true)
                && ConversionMethods.ReplaceFunctionName(ref line, endPos, "length", "Length"))
            || ConversionMethods.ReplaceFunctionName(ref line, endPos, "equals", "Equals", 1)
            || ConversionMethods.ReplaceFunctionName(ref line, endPos, "hashCode()", "GetHashCode()")
            || ConversionMethods.ReplaceFunctionName(ref line, endPos, "toString()", "ToString()")
            || ConversionMethods.ReplaceFunctionName(ref line, endPos, "getClass()", "GetType()");
    }
}

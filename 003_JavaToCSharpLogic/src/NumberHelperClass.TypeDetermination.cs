namespace JavaToCSharpLogic;

internal static partial class NumberHelperClass
{
    // TypeDetermination name: the Java type of a literal, None when it is not a literal
    public static JavaVariableType DetermineVariableType(string item)
    {
        // The bool result is dropped; the type is None when the item is not a literal.
        DetermineVariableType(item, out JavaVariableType type);
        return type;
    }
}

// the obfuscated names callers use for TypeNameComparer members
internal static partial class TypeNameComparer
{
    // "Integer" -> "int": the C# keyword for a Java wrapper type
    public static string _g970(string typeName) => CSharpKeywordTypeMapping.ToKeyword(typeName);

    // a Java library interface (Runnable, Comparator, List ...)
    public static bool Copyright_LorriVik_g971(string typeName) => GetCategory(typeName) == TypeCategory.InterfaceType;
}

// Java words written before the Java data type names the library mappings look for.
internal static class JavaDataTypes
{
    // the creation of an object of the type: "new java.sql.Timestamp(...)"
    public const string CSharpName = "new";
}

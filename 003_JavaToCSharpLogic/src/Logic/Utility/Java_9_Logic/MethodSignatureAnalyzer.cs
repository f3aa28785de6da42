// Questions about the parameter and return types of the method declaration being converted (h10).
internal sealed partial class MethodSignatureAnalyzer
{
    public static MethodSignatureAnalyzer Instance { get; } = new();

    public bool IsValueType(string typeName) => JavaToCSharpLogic.DataTypeHelperClass.IsValueDataType(typeName);

    // a Java wrapper type (Integer, Long ...), which may hold null where the C# value type cannot
    public bool IsNullableCandidate(string typeName)
    {
        string keyword = CSharpKeywordTypeMapping.ToKeyword(typeName);
        return keyword != typeName && keyword != "string" && keyword != "object";
    }

    // the parameter of the method; named as a C# keyword, it gets the verbatim name "@name"
    public ParameterInfo RegisterParameter(string name, string typeName, int index, bool isVarArgs, string genericArguments, string arraySuffix, string baseType)
    {
        return new ParameterInfo
        {
            Name = name,
            Type = typeName + genericArguments + arraySuffix,
            Index = index,
            NewName = Keywords.IsReservedCSharpKeyword(name) ? "@" + name : ""
        };
    }
}

// VariableInfo, the parameter/variable record: its numbered and readable names.
internal sealed partial class VariableInfo
{
    public string ParameterName => Name;
    /// <summary>
    /// A null DisplayType reads as "", which keeps Behavior's length check working.
    /// </summary>
    public string JavaType => DisplayType ?? "";
    public string Copyright_LorriVik_g401 => FullType;
    public string CSharpType => FullType;
    public _g629 _g2249 => JavaArgument;
    public string _g423 => ArrayDimensions;
    public string Suffix => ArrayDimensions;
    public bool _g2328 => IsFlagged;
    public VariableInfo _g139 => Copy;
    /// <summary>
    /// null when the Java type is empty or equals the C# type; otherwise built from the two types
    /// with an empty third argument.
    /// </summary>
    public ConverterBehavior Behavior => JavaType.Length > 0 && JavaType != CSharpType ? new ConverterBehavior(JavaType, CSharpType, "") : null;

}

/// <summary>A registered method parameter; NewName is set when the parameter must be renamed.</summary>
internal sealed class ParameterInfo
{
    public string Name { get; init; } = "";
    public string Type { get; init; } = "";
    public int Index { get; init; }
    /// <summary>
    /// Empty means the parameter keeps its name.
    /// </summary>
    public string NewName { get; set; } = "";
}

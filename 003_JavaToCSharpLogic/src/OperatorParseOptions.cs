/// <summary>
/// An enum with a single member, None, which is also its default value.
/// </summary>
public enum OperatorParseOptions
{
    None
}

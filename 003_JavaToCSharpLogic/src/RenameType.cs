/// <summary>
/// The kind of declaration being renamed, or None for no rename.
/// </summary>
public enum RenameType
{
    None,
    Class,
    Method,
    Local,
    Field
}

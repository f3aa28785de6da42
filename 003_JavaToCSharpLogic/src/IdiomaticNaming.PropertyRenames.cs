// the property renames are the idiomatic property names (PropertyNaming option)
global using JPropertyRenames = IdiomaticNaming;

public static partial class IdiomaticNaming
{
    /// <summary>
    /// Property renames use the same rules as TryGetPropertyName.
    /// </summary>
    public static bool TryGetRename(string name, out string renamed) => TryGetPropertyName(name, out renamed);
}

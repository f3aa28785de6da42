/// <summary>Symbols declared in the converted project, read from the declaration registry.</summary>
internal static class ProjectSymbols
{
    /// <summary>
    /// A single shared instance. It holds no state and queries the registry on every call.
    /// </summary>
    public static DeclaredEnumTypes EnumTypes { get; } = new DeclaredEnumTypes();

    internal sealed class DeclaredEnumTypes
    {
        // a declared enum that stays an enum (is not converted to a class)
        public bool ContainsType(string typeName) => Source.Convert.DeclarationRegistry._g2332._g1627(typeName);
    }
}

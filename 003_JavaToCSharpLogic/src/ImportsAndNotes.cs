/// <summary>The packages the Java file imports with "import package.*;" or a type of which it imports.</summary>
internal static class Imports
{
    /// <summary>
    /// True when the name is a known namespace itself or names a type inside one.
    /// </summary>
    public static bool IsImplicitImportOfPackage(string packageName) => KnownNamespaces.Contains(packageName) || KnownNamespaces.ContainsTypeOf(packageName);
}

/// <summary>Java library features the converted code uses, reported as conversion notes.</summary>
internal static class AssemblyCharacteristics
{
    public static void Uses(ConversionNote note) => ConversionNotes.Add(note);
}

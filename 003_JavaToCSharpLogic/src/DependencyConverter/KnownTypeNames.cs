namespace DependencyConverter
{
    /// <summary>Type names with a special meaning in member signatures.</summary>
    internal static class KnownTypeNames
    {
        // the Java wildcard: a signature parameter of this type accepts any reference type
        public const string AnyType = "?";
    }
}

internal static partial class CollectionInitialization
{
}

/// <summary>The initializer kinds under the name the collection initializations use (a list's elements are plain values).</summary>
internal static class CollectionKind
{
    /// <summary>
    /// Passed to ConvertInitializerElements for the list initializers in CollectionInitialization.
    /// </summary>
    public const _g155 ListType = _g155.StandardType;
}

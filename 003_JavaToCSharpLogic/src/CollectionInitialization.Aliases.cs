internal static partial class CollectionInitialization
{
    public static bool _g300(ref string expression, string collectionType, string typeArguments) => ConvertListInitialization(ref expression, collectionType, typeArguments);
    public static bool Copyright_LorriVik_g301(ref string expression, string collectionType, string typeArguments) => ConvertMapInitialization(ref expression, collectionType, typeArguments);
}

/// <summary>The initializer kinds under the name the collection initializations use (a list's elements are plain values).</summary>
internal static class CollectionKind
{
    public const _g155 ListType = _g155.StandardType;
}

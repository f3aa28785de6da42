using System.Collections.Generic;

/// <summary>The generic java.util collection types that may be used raw, without type arguments.</summary>
internal static class RawCollections
{
    private static readonly HashSet<string> genericCollections = new HashSet<string>
    {
        "Collection", "List", "ArrayList", "LinkedList", "Vector", "Stack", "Set", "HashSet", "LinkedHashSet", "TreeSet", "SortedSet",
        "Map", "HashMap", "LinkedHashMap", "TreeMap", "SortedMap", "Hashtable", "Queue", "Deque", "ArrayDeque", "PriorityQueue",
        "Iterator", "ListIterator", "Iterable", "Enumeration"
    };

    // Java element accessors that become the indexer of a non-generic collection
    public static readonly string[] RemovableMethodNames = { "get", "elementAt" };

    public static bool IsRawGenericCollection(string javaTypeName)
    {
        // Only the "java.util." prefix is stripped. The lookup is then by simple name, so a
        // project type named List also matches.
        string name = javaTypeName.StartsWith("java.util.") ? javaTypeName.Substring("java.util.".Length) : javaTypeName;
        return genericCollections.Contains(name);
    }
}

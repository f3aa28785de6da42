using System.Collections.Generic;

/// <summary>The System.Collections (non-generic) types and the Java accessor that becomes their indexer.</summary>
internal static class NonGenericCollections
{
    // an empty method name: any of RawCollections.RemovableMethodNames
    private static readonly Dictionary<string, string> indexerMethods = new Dictionary<string, string>
    {
        { "ArrayList", "" },
        { "Hashtable", "get" },
        { "SortedList", "get" },
        { "BitArray", "get" }
    };

    /// <summary>
    /// Accepts the name with or without the "System.Collections." prefix. On a miss methodName is
    /// empty and false is returned; a hit with an empty name is ArrayList.
    /// </summary>
    public static bool TryGetRemovableMethod(string typeName, out string methodName)
    {
        string name = typeName.StartsWith("System.Collections.") ? typeName.Substring("System.Collections.".Length) : typeName;
        if (indexerMethods.TryGetValue(name, out methodName))
            return true;
        methodName = "";
        return false;
    }
}

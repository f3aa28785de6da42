/*
 * Maps a Java collection type to the members whose arguments need rewriting. GetConversionItems
 * strips any package prefix and checks the simple name against the list and map name sets. If
 * neither matches, it retries once with the base type's name, passing a null base so the lookup
 * stops there. Every caller gets the same two shared, read-only item lists.
 */
using System.Collections.Generic;

/// <summary>The Java collection members whose arguments need fixing on conversion, per collection type.</summary>
internal static class SymbolTable
{
	private static readonly IReadOnlyList<ConversionItem> listItems = new List<ConversionItem>
	{
		new ConversionItem("get", true, "a1"),
		new ConversionItem("elementAt", true, "a1"),
		new ConversionItem("set", true, "a1, a2"),
		new ConversionItem("setElementAt", true, "a1, a2")
	};

	private static readonly IReadOnlyList<ConversionItem> mapItems = new List<ConversionItem>
	{
		new ConversionItem("get", true, "a1"),
		new ConversionItem("put", true, "a1, a2")
	};

	private static readonly HashSet<string> listTypes = new HashSet<string> { "List", "ArrayList", "LinkedList", "Vector", "Stack", "AbstractList", "CopyOnWriteArrayList" };
	private static readonly HashSet<string> mapTypes = new HashSet<string> { "Map", "HashMap", "TreeMap", "LinkedHashMap", "Hashtable", "ConcurrentHashMap", "SortedMap", "NavigableMap", "AbstractMap" };

	// null when the type (or its base type) is not a Java list or map
	public static IReadOnlyList<ConversionItem> GetConversionItems(string javaTypeName, string javaTypeArguments, TypeReference baseType)
	{
		// For example, "java.util.ArrayList" has its last dot at index 9, so the simple name is
		// "ArrayList". A name without a dot gives -1, so Substring(0) keeps the whole name.
		string simpleName = javaTypeName.Substring(javaTypeName.LastIndexOf('.') + 1);
		if (listTypes.Contains(simpleName))
			return listItems;
		if (mapTypes.Contains(simpleName))
			return mapItems;
		// A base type with the same name is skipped, because looking it up would give the same
		// result.
		if (baseType != null && baseType.Name != javaTypeName)
			return GetConversionItems(baseType.Name, "", null);
		return null;
	}
}

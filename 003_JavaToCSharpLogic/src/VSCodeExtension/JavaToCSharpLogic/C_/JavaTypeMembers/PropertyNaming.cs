using System.Collections.Generic;

namespace JavaToCSharpLogic;

internal enum AccessorPrefix
{
	Get,
	Is
}

// The property names made from Java getters, by namespace (h10).
internal static class PropertyNaming
{
	private static readonly Dictionary<string, HashSet<string>> s_propertyNames = new();

	// "getName" / "isEmpty" -> "Name" / "Empty"
	public static string GetPropertyName(string getterName, AccessorPrefix prefix)
	{
		int prefixLength = prefix == AccessorPrefix.Is ? "is".Length : "get".Length;
		return getterName.Length > prefixLength ? getterName.Substring(prefixLength) : getterName;
	}

	public static void RegisterPropertyName(string propertyName, string namespaceName)
	{
		if (!s_propertyNames.TryGetValue(namespaceName, out HashSet<string> names))
			s_propertyNames[namespaceName] = names = new HashSet<string>();
		names.Add(propertyName);
	}
}

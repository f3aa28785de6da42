using System.Collections.Generic;

// The PropertyNaming names callers use.
internal static partial class JMethodPropertyGetterSetterHelper
{
	// the property names converted from getters, by namespace
	private static readonly Dictionary<string, HashSet<string>> PropertyNamesByNamespace = new Dictionary<string, HashSet<string>>();

	/// <summary>
	/// Same naming rules as GetJavaToCSharpPropertyName, including renames.
	/// </summary>
	public static string GetPropertyName(string accessorName, JMethodTypeEnum accessorPrefix) => GetJavaToCSharpPropertyName(accessorName, accessorPrefix);

	public static void RegisterPropertyName(string propertyName, string namespaceName)
	{
		// TryAdd creates the set only on a namespace's first use; repeated names collapse in the
		// set.
		PropertyNamesByNamespace.TryAdd(namespaceName, new HashSet<string>());
		PropertyNamesByNamespace[namespaceName].Add(propertyName);
	}
}

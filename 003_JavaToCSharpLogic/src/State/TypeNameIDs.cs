using System.Collections.Generic;

// A number for each type name met, the same number each time (h10).
internal static class TypeNameIDs
{
	private static readonly Dictionary<string, int> s_ids = new();

	public static int KeyToIdWithAdd(string typeName)
	{
		if (!s_ids.TryGetValue(typeName, out int id))
			s_ids[typeName] = id = s_ids.Count + 1;
		return id;
	}
}

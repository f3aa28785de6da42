using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>Declaration lines in the standard form the source-information pass reads.</summary>
internal static class FieldModifiersTools
{
	/// <summary>
	/// The lookahead keeps a match from ending before the last "[]" pair and rejects a name that is
	/// followed by another identifier.
	/// </summary>
	private static readonly Regex s_arrayDeclarator = new Regex(@"(?<type>[A-Za-z_$][\w$.]*(?:<[^=;{}()]*?>)?)(?<space>\s+)(?<name>[A-Za-z_$][\w$]*)(?<dims>(?:\s*\[\s*\])+)(?!\s*[\[A-Za-z_$])");

	// C-style array declarators move to the type: "int values[] = ..." -> "int[] values = ...", "m(String args[])" -> "m(String[] args)"
	public static void StandardType(ref string line)
	{
		int equalsIndex = line.IndexOf('=');
		// Only the text before the first '=' is rewritten, so "int a[] = new int[3];" keeps its
		// right-hand side.
		string declarationPart = equalsIndex > -1 ? line.Substring(0, equalsIndex) : line;
		string standardPart = s_arrayDeclarator.Replace(declarationPart, match =>
		{
			string type = match.Groups["type"].Value;
			// "new int[] x" would otherwise match with "new" as the type and become "new[] int".
			if (type == "new" || type == "return" || type == "throw")
				return match.Value;
			// Counts the '[' characters: "[ ][ ]" splits into 3 pieces, giving rank 2.
			int rank = match.Groups["dims"].Value.Split('[').Length - 1;
			return type + string.Concat(System.Linq.Enumerable.Repeat("[]", rank)) + match.Groups["space"].Value + match.Groups["name"].Value;
		});
		// The line is reassigned only when a declarator actually moved.
		if (standardPart != declarationPart)
			line = standardPart + line.Substring(declarationPart.Length);
	}
}

/// <summary>Numeric ids for type names, the same id for the same name.</summary>
internal static class TypeNameIDs
{
	private static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();

	public static int KeyToIdWithAdd(string key)
	{
		// The lookup, the Count read and the Add run under one lock, so two callers cannot receive
		// the same id.
		lock (s_ids)
		{
			if (!s_ids.TryGetValue(key, out int id))
			{
				// Ids start at 1. Entries are never removed, so Count + 1 is always unused.
				id = s_ids.Count + 1;
				s_ids.Add(key, id);
			}
			return id;
		}
	}
}

/// <summary>The action in progress on the namespace whose using directives are being gathered.</summary>
internal static class UsingNamespaceMgr
{
	public enum UsingNamespaceActions
	{
		None
	}

	public static UsingNamespaceActions CurrAction { get; private set; } = UsingNamespaceActions.None;

	// a package statement ends the namespace gathered so far
	public static void CloseNamespace(string namespaceName)
	{
		// An empty name leaves the current action unchanged.
		if (namespaceName.Length > 0)
			CurrAction = UsingNamespaceActions.None;
	}
}

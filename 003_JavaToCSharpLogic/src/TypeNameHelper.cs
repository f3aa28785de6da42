using System.Collections.Generic;
using System.Text;

namespace JavaToCSharpLogic;

// Type names as the type comparisons need them.
internal static class TypeNameHelper
{
	// the packages the file imports whole ("import java.util.*;") and the package it is in
	public static IReadOnlyList<string> UsingNamespaces
	{
		get
		{
			List<string> namespaces = new();
			ConversionState state = ConversionState.Current;
			foreach (string import in state.Imports)
			{
				// Only wildcard imports give namespaces. Single-type imports are left out.
				if (import.EndsWith(".*"))
					namespaces.Add(import.Substring(0, import.Length - ".*".Length));
			}
			// No namespace is added twice. The order is wildcard imports, then ImportedPackage,
			// then the file's package.
			if (state.ImportedPackage.Length > 0 && !namespaces.Contains(state.ImportedPackage))
				namespaces.Add(state.ImportedPackage);
			if (state.PackageName.Length > 0 && !namespaces.Contains(state.PackageName))
				namespaces.Add(state.PackageName);
			return namespaces;
		}
	}

	// "Map < K,V > [ ]" -> "Map<K, V>[]"; without the type arguments when asked
	public static void Normalize(ref string typeName, bool removeTypeArguments)
	{
		StringBuilder result = new(typeName.Length);
		for (int i = 0; i < typeName.Length; i++)
		{
			char c = typeName[i];
			if (char.IsWhiteSpace(c))
			{
				// keep one space between words ("? extends T")
				int next = i + 1;
				while (next < typeName.Length && char.IsWhiteSpace(typeName[next]))
					next++;
				// A whitespace run becomes one space only between two word characters. '?' counts
				// as one, so "? extends T" keeps its spaces while "Map < K" becomes "Map<K".
				if (result.Length > 0 && IsWordChar(result[result.Length - 1]) && next < typeName.Length && IsWordChar(typeName[next]))
					result.Append(' ');
				i = next - 1;
				continue;
			}
			result.Append(c);
			// A space always follows a comma, so "K,V" and "K , V" both give "K, V".
			if (c == ',')
				result.Append(' ');
		}
		typeName = result.ToString();
		if (removeTypeArguments)
			GenericTypeHelper.RemoveAllTypeArguments(ref typeName);
	}

	private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '?';
}

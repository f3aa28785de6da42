using System;
using System.Collections.Generic;

/// <summary>Context of the method being converted.</summary>
internal sealed class ConverterCommenter
{
	public List<string> LocalVariables {get;} = new List<string>();
}

/// <summary>Imports of the converted file.</summary>
internal sealed class ComponentNames
{
	private readonly HashSet<string> seen = new HashSet<string>(StringComparer.Ordinal);

	/// <summary>True when the import line was already met; records it otherwise.</summary>
	public bool IsDuplicate(string line)
	{
		// Trimming first makes lines that differ only in surrounding whitespace count as
		// duplicates; the set compares ordinally.
		return !seen.Add(line.Trim());
	}
}

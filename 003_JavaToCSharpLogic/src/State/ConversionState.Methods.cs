using System;
using System.Collections.Generic;

// The methods of the type being converted that the state keeps: the base class methods a declaration may
// override and the custom replacements of external methods met so far. Apart from ConversionState.cs
// because BaseMethod and MemberReplacement do not compile in the regular build yet.
internal sealed partial class ConversionState
{
	public IReadOnlyList<BaseMethod> BaseClassMethods { get; set; } = Array.Empty<BaseMethod>();
	public List<CustomExternalMethodReplacement> ExternalMethodReplacements { get; } = new();

	public void AddExternalMethodReplacements(IReadOnlyList<CustomExternalMethodReplacement> replacements)
	{
		foreach (CustomExternalMethodReplacement replacement in replacements)
		{
			// Entries already present, as judged by List.Contains, are skipped, and first-added
			// order is kept.
			if (!ExternalMethodReplacements.Contains(replacement))
				ExternalMethodReplacements.Add(replacement);
		}
	}

	partial void ResetMethodData()
	{
		// An empty array rather than null, so readers can enumerate without a null check.
		BaseClassMethods = Array.Empty<BaseMethod>();
		ExternalMethodReplacements.Clear();
	}
}

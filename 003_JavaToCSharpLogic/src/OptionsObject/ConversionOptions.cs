using System.Collections.Generic;

public static partial class ConversionOptions
{
	// the custom string replacements of the options file, multi-line ones first
	public static IReadOnlyList<CustomReplacementOption> CustomReplacements => DorbevoOptions.StringReplacements;
}

using System.Text.RegularExpressions;

/// <summary>Declaration converters the main pass hands method headers to.</summary>
internal sealed partial class _g2119
{
	/// <summary>With the option to convert getters and setters, a getter or setter header is marked in its trailing comment; the final pass makes the property.</summary>
	private static void MarkPropertyCandidate(string line, JMethodKindEnum methodKind, ref string trailingComment)
	{
		// The header is matched on the trimmed line because memberHeader is anchored at both ends
		// and the converted line still has its indentation.
		Match header = memberHeader.Match(line.Trim());
		if (header.Success)
			JMethodPropertyGetterSetterHelper.CreateProperty(line, header.Groups["name"].Value, methodKind, ref trailingComment);
	}
}

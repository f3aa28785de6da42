using System.Text.RegularExpressions;

// Declarations in the standard Java form the first pass reads (h10).
public static class FieldModifiersTools
{
	// "int values[]" / "String args[][]" -> "int[] values" / "String[][] args"
	private static readonly Regex s_cStyleArray = new(@"([\w$.]+(?:<[^;=(){}]*?>)?)\s+([\w$]+)\s*((?:\[\s*\]\s*)+)", RegexOptions.Compiled);

	// moves C-style array brackets from the declared names to the types, outside the initializer
	public static void StandardType(ref string line)
	{
		int equalsIndex = StringHelper.IndexOfOutsideLiterals(line, '=');
		string declaration = equalsIndex > -1 ? line.Substring(0, equalsIndex) : line;
		string rest = equalsIndex > -1 ? line.Substring(equalsIndex) : "";
		string standard = s_cStyleArray.Replace(declaration, m => m.Groups[1].Value + m.Groups[3].Value.Replace(" ", "").TrimEnd() + " " + m.Groups[2].Value + (m.Groups[3].Value.EndsWith(" ") ? " " : ""));
		if (standard != declaration)
			line = standard + rest;
	}
}

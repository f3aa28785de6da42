/// <summary>Negated collection checks after a member became an expression.</summary>
internal static class NegationAdjustment
{
	// "!list.Count == 0" -> "list.Count != 0": the negation cannot apply to the converted comparison
	public static void Apply(ref string Line, ref int VariableStart, ref int VariableEnd)
	{
		// Step back over spaces, so "! list" is matched as well as "!list".
		int negation = VariableStart - 1;
		while (negation >= 0 && Line[negation] == ' ')
			negation--;
		if (negation < 0 || Line[negation] != '!')
			return;
		int comparison = Line.IndexOf("== 0", VariableEnd, System.StringComparison.Ordinal);
		if (comparison < 0)
			return;
		// Replace the comparison before removing the '!', which stands before it; removing first
		// would shift the found index by one.
		Line = Line.Substring(0, comparison) + "!= 0" + Line.Substring(comparison + "== 0".Length);
		Line = Line.Remove(negation, 1);
		// The removed '!' preceded the variable, so both bounds move left by one.
		VariableStart--;
		VariableEnd--;
	}
}


/// <summary>Generic type use found in the code, with its type parameters.</summary>
internal sealed class _g703
{
	private readonly string typeName;
	private readonly string argsAndOffset;
	private readonly System.Collections.Generic.List<_g1482> typeParameters;
	private readonly System.Collections.Generic.List<string> typeParameterNames;
	private readonly string importedName;

	public bool _g709 => typeParameters != null && typeParameters.Count > 0;
	public bool _g710 => importedName.Length > 0;

	public _g703(string typeName, string argsAndOffset, System.Collections.Generic.List<_g1482> typeParameters, System.Collections.Generic.List<string> typeParameterNames, string importedName)
	{
		this.typeName = typeName;
		this.argsAndOffset = argsAndOffset;
		this.typeParameters = typeParameters;
		this.typeParameterNames = typeParameterNames;
		this.importedName = importedName;
	}

	/// <summary>Qualifies the type with its imported package (when asked) and gives raw uses of the generic type its type arguments.</summary>
	public void Copyright_LorriVik_g711(ref string code, bool qualifyImported)
	{
		string name = System.Text.RegularExpressions.Regex.Escape(typeName);
		// Skips names already qualified or ending a longer identifier. The "\b" stops a match on a
		// longer name that merely starts with typeName.
		if (_g710 && qualifyImported)
			code = System.Text.RegularExpressions.Regex.Replace(code, @"(?<![\w.])" + name + @"\b", importedName + "." + typeName);
		// Rewrites only raw uses. The name must not already be followed by "<" or ".class", and
		// must be followed by a name, "[" or ".", or by "(" after "new". With one parameter
		// bounded by Number, "Box b" becomes "Box<Number> b".
		if (_g709)
			code = System.Text.RegularExpressions.Regex.Replace(code, @"(?<![\w])" + name + @"\b(?!\s*<)(?!\s*\.\s*class\b)(?=\s*[\w\[.]|(?<=\bnew\s+[\w.]*" + name + @")\s*\()", typeName + DefaultTypeArguments());
	}

	/// <summary>Replaces the Java wildcards in the type arguments of the type's uses ("?" by the bound or object, "? extends X" and "? super X" by X).</summary>
	public void _g712(ref string code)
	{
		string name = System.Text.RegularExpressions.Regex.Escape(typeName);
		// The list may contain no "<" or ">", so only innermost argument lists are rewritten. An
		// outer list holding a nested generic argument stays as it is.
		code = System.Text.RegularExpressions.Regex.Replace(code, @"(?<![\w])" + name + @"\s*<([^<>]*)>", match =>
		{
			string[] arguments = match.Groups[1].Value.Split(',');
			for (int index = 0; index < arguments.Length; index++)
			{
				string argument = arguments[index].Trim();
				// For "? extends Number", the space searched from index 2 is the one after the
				// keyword, which leaves "Number".
				if (argument == "?")
					argument = BoundOf(index);
				else if (argument.StartsWith("? extends ", System.StringComparison.Ordinal) || argument.StartsWith("? super ", System.StringComparison.Ordinal))
					argument = argument.Substring(argument.IndexOf(' ', 2) + 1).Trim();
				arguments[index] = argument;
			}
			return typeName + "<" + string.Join(", ", arguments) + ">";
		});
	}

	private string DefaultTypeArguments()
	{
		// When no parameter objects were given, falls back to the names list, and each slot then
		// becomes object.
		int count = typeParameters?.Count ?? typeParameterNames?.Count ?? 0;
		string[] arguments = new string[count];
		for (int index = 0; index < count; index++)
			arguments[index] = BoundOf(index);
		return "<" + string.Join(", ", arguments) + ">";
	}

	private string BoundOf(int index) => typeParameters != null && index < typeParameters.Count && !string.IsNullOrEmpty(typeParameters[index].Bound) ? typeParameters[index].Bound : "object";
}

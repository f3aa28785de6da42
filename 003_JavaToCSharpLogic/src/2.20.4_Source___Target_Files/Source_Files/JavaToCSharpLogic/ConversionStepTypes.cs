using System;
using System.Collections.Generic;

/// <summary>Java method whose arguments are converted.</summary>
internal sealed class Replacer
{
	public int VarArgsIndex {get; set;} = -1;
	public bool HasVarArgs => VarArgsIndex > -1;
}

/// <summary>Type replacement for one parameter of a Java method.</summary>
internal sealed class ParameterReplacement
{
	public string ParameterName {get; set;} = "";
	public string JavaType {get; set;} = "";
	public string CSharpType {get; set;} = "";
	public string Suffix {get; set;} = "";
}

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
		return !seen.Add(line.Trim());
	}
}

using System.Collections.Generic;

/// <summary>The parameters of the method being converted (VariableInfo, gathered as the declaration registry gathers them): assignments to them get their value adjusted to the parameter's type by its VariableTypeConverter (integer and char casts, unwrapped nullables, diamond type arguments).</summary>
internal sealed partial class _g2119
{
	private List<VariableInfo> methodParameters;

	private void GatherMethodParameters(string header, bool isConstructor, bool isCatchClause = false)
	{
		// The header text supplies the parameter list. The three discarded outputs are not needed
		// here.
		Source.Convert.DeclarationRegistry.Instance.GatherParameterInfo(header, ElvaLin_g2331._g2332._g1424(), isConstructor, out _, out _, out _, out List<VariableInfo> parameters);
		if (!isCatchClause) // a catch clause's parameter ("catch (Exception e)") is a local of the method
			methodParameters = parameters;
		foreach (VariableInfo parameter in parameters ?? new List<VariableInfo>()) // the calls on a parameter are converted by its type, as a local's
			TypeRegistry.Current.AddLocalVariable(parameter.Name, JavaTypeConversion.ConvertTypeName(parameter.FullType), 0, false, parameter.TypeArguments, parameter.ArrayDimensions, parameter.FullType);
	}

	/// <summary>"parameter = value;" at the start of a statement.</summary>
	private void AdjustParameterAssignments(ref string line)
	{
		// Null until the first method header, so statement lines before any header are left as
		// they are.
		if (methodParameters == null)
			return;
		foreach (VariableInfo parameter in methodParameters)
		{
			// Recomputed for each parameter because AdjustAssignment may rewrite the line and move
			// its indices.
			int startIndex = line.Length - line.TrimStart().Length;
			int endIndex = startIndex + parameter.Name.Length;
			if (StringHelper._g1539(line, startIndex, parameter.Name, false, true))
				parameter.Converter.AdjustAssignment(ref line, ref startIndex, ref endIndex);
		}
	}
}

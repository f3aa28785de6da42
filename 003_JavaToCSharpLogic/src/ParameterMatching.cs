/*
 * Compares call arguments with a declaration's signature. It checks the argument count against the
 * minimum and maximum first, then the kind of any literal argument against the parameter's Java
 * type. True means the call cannot belong to the declaration.
 */
using System.Collections.Generic;

/// <summary>Tells whether the arguments of a call cannot belong to a method declaration.</summary>
internal static class ParameterMatching
{
	public static bool ArgumentsMismatch(List<string> arguments, MethodDeclaration declaration, IReadOnlyList<CS_TypeInfo> parameters)
	{
		SignatureInfo signature = declaration.Signature;
		if (arguments.Count < signature.MinParameterCount)
			return true;
		if (!signature.IsVariadic && arguments.Count > signature.MaxParameterCount)
			return true;

		// Without parameter types, only the argument count decides.
		if (parameters == null)
			return false;
		for (int i = 0; i < arguments.Count && i < parameters.Count; i++)
		{
			// For a variadic method, the last declared parameter takes the rest of the arguments,
			// so checking stops there; with MaxParameterCount 2, only argument 0 is checked.
			if (signature.IsVariadic && i >= signature.MaxParameterCount - 1)
				break;
			string literalType = LiteralTypeName(arguments[i].Trim());
			CS_TypeInfo parameter = parameters[i];
			// Arguments that are not literals, and array parameters, never cause a mismatch.
			if (literalType.Length == 0 || parameter.ArrayDimensions.Length > 0)
				continue;
			string parameterType = parameter.JavaTypeName;
			if (literalType == "String" && parameterType != "String" && parameterType != "java.lang.String" && parameterType != "Object" && parameterType != "CharSequence")
				return true;
			if (literalType == "boolean" && (parameterType == "String" || IsNumericType(parameterType) || parameterType == "char"))
				return true;
			if (literalType == "number" && (parameterType == "String" || parameterType == "boolean" || parameterType == "Boolean"))
				return true;
		}
		return false;
	}

	private static string LiteralTypeName(string argument)
	{
		if (argument.Length == 0)
			return "";
		if (argument[0] == '"' && argument[argument.Length - 1] == '"')
			return "String";
		if (argument == "true" || argument == "false")
			return "boolean";
		// A digit, or a minus followed by a digit, starts a number. Letters may follow, so -12L
		// and 0x1F count as numbers, but 1+2 is not a literal.
		if (char.IsDigit(argument[0]) || (argument.Length > 1 && argument[0] == '-' && char.IsDigit(argument[1])))
		{
			for (int i = 1; i < argument.Length; i++)
			{
				if (!char.IsLetterOrDigit(argument[i]) && argument[i] != '.' && argument[i] != '_')
					return "";
			}
			return "number";
		}
		return "";
	}

	private static bool IsNumericType(string typeName) => typeName is "byte" or "short" or "int" or "long" or "float" or "double";
}

namespace JavaToCSharpLogic;

/// <summary>Completes a declared type from the variable's initializer.</summary>
internal static class TypeAdjuster
{
	// "var" takes the initializer's type; a raw or diamond type takes the type arguments of a creation of the same type
	public static void CorrectTypeFromInitializer(ref string typeName, ref string genericArguments, string initializer)
	{
		// An empty or "null" initializer carries no type, so the declaration is left unchanged.
		if (initializer.Length == 0 || initializer == "null")
		{
			return;
		}
		// Array creations also leave the declared type as written.
		if (!TypeInference.TryInferType(initializer, out string inferredType, out string inferredGenericArguments, out string inferredArrayDimensions, false, true) || inferredArrayDimensions.Length > 0)
		{
			return;
		}
		if (typeName == JavaKeyword.VAR_KEYWORD)
		{
			typeName = inferredType;
			genericArguments = inferredGenericArguments;
		}
		else if ((genericArguments.Length == 0 || genericArguments == "<>") && inferredGenericArguments.Length > 0 && typeName == inferredType)
		{
			genericArguments = inferredGenericArguments;
		}
	}
}

using System.Collections.Generic;

/// <summary>The types, fields, locals and methods gathered during conversion (the store of CS_UserInput_StaticData),
/// with the parameter analysis of method declarations.</summary>
internal sealed class MethodSignatureAnalyzer : CS_UserInput_StaticData
{
    /// <summary>
    /// Single shared instance. The constructor is private.
    /// </summary>
    public static MethodSignatureAnalyzer Instance { get; } = new MethodSignatureAnalyzer();

    private MethodSignatureAnalyzer()
    {
    }

    // a boxed primitive ("Integer", "Boolean" ...): may be null in Java but is a value type in C#
    public bool IsValueType(string typeName) => typeName.Length > 0 && char.IsUpper(typeName[0]) && JavaTypeMethods.IsValueType(typeName);

    // a declared enum: a nullable reference in Java, a value type in C#
    public bool IsNullableCandidate(string typeName) => IsEnumType(typeName);

    // records a parameter of the method being converted as one of its local variables
    public ParameterInfo RegisterParameter(string name, string type, int index, bool isStatic, string generics, string arraySuffix, string baseType)
    {
        // The parameter is stored as a local with its Java base type, generics and array suffix.
        // The ParameterInfo keeps the full type text as given.
        LocalVariables.Add(new CS_FieldInfo { Name = name, IsStatic = isStatic, TypeInfo = new CS_TypeInfo { JavaTypeName = baseType, JavaGenericArguments = generics, ArrayDimensions = arraySuffix } });
        return new ParameterInfo { Name = name, Type = type, Index = index };
    }

    // the parameter types of a declaration; a type parameter of the current type stands for its erasure (Object)
    public void AnalyzeParameters(string declaration, IReadOnlyList<string> typeParameters, bool isConstructor, out int parameterCount, out int requiredParameterCount, out bool hasVarargs, out List<ParameterType> parameterTypes)
    {
        // With no '(' or an empty parameter list, every output stays zero, false or empty.
        parameterCount = 0;
        requiredParameterCount = 0;
        hasVarargs = false;
        parameterTypes = new List<ParameterType>();
        int openIndex = declaration.IndexOf('(');
        if (openIndex < 0)
            return;
        string parameterText = PatternMatchingHelperMethods._g109(declaration, openIndex);
        if (parameterText.Trim().Length == 0)
            return;
        foreach (string part in StringHelper._g1559(parameterText, ',', false))
        {
            string parameter = part.Trim();
            Java_Member_Method.Parse_Parameter(ref parameter, out _, out _, out string arraySuffix, out string generics, out string baseType, out bool isVarargs, out _);
            // A null typeParameters list means no substitution. Only the base type becomes Object;
            // the generics and array suffix are kept.
            if (typeParameters != null && typeParameters.Contains(baseType))
                baseType = "Object";
            parameterTypes.Add(new ParameterType { JavaTypeName = baseType, JavaGenericArguments = generics, ArrayDimensions = arraySuffix });
            parameterCount++;
            // "int a, String... rest" gives parameterCount 2, requiredParameterCount 1 and
            // hasVarargs true.
            if (isVarargs)
                hasVarargs = true;
            else
                requiredParameterCount++;
        }
    }
}

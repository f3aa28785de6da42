using System.Collections.Generic;

/// <summary>A method of a base class that an overriding declaration may match.</summary>
internal sealed record BaseMethod(MethodDeclaration Method, IReadOnlyList<ParameterType> ParameterTypes, bool IsExcluded);

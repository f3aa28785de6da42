/*
 * Holds the parsed shapes of parameters, methods and constructors. SignatureInfo derives the name
 * and the smallest and largest argument counts from a parameter list. MethodDeclaration builds it
 * lazily and caches it until InvalidateSignature is called.
 */
using System.Collections.Generic;

internal sealed record TypeReference(string Name, int TypeParameterCount, int QualifierDepth = 0);

internal sealed class ParameterDeclaration
{
    public string TypeName { get; init; } = "";
    public string Qualifier { get; init; } = "";
    public string ArrayRank { get; init; } = "";
    public bool IsVarArgs { get; init; }
    public CorrespondenceSearch.TypeEntry ResolvedType { get; init; } = new CorrespondenceSearch.TypeEntry();
    public HashSet<CorrespondenceSearch.MetadataType> OverloadKinds { get; } = new HashSet<CorrespondenceSearch.MetadataType>();
}

internal sealed class SignatureInfo
{
    public SignatureInfo(string name, IReadOnlyList<ParameterDeclaration> parameters)
    {
        Name = name;
        // A null parameter list counts as no parameters.
        MaxParameterCount = parameters?.Count ?? 0;
        IsVariadic = MaxParameterCount > 0 && parameters[MaxParameterCount - 1].IsVarArgs;
        // A trailing varargs parameter may receive no argument: three parameters with the last one
        // varargs give min 2, max 3.
        MinParameterCount = IsVariadic ? MaxParameterCount - 1 : MaxParameterCount;
    }

    public string Name { get; }
    public bool IsVariadic { get; }
    public int MinParameterCount { get; }
    public int MaxParameterCount { get; }
}

internal class MethodDeclaration
{
    private SignatureInfo _signature;

    public string Name { get; init; } = "";
    public bool IsStatic { get; init; }
    public bool IsVirtual { get; init; }
    public virtual bool IsConstructor => false;
    public List<ParameterDeclaration> Parameters { get; init; } = new List<ParameterDeclaration>();
    public int ParameterCount => Parameters?.Count ?? 0;
    /// <summary>
    /// Built on first read and cached. Parameters is a mutable list, so InvalidateSignature must be
    /// called after it changes, or the stale counts stay.
    /// </summary>
    public SignatureInfo Signature => _signature ??= new SignatureInfo(Name, Parameters);

    public void InvalidateSignature() => _signature = null;
}

internal sealed class ConstructorDeclaration : MethodDeclaration
{
    public override bool IsConstructor => true;
}

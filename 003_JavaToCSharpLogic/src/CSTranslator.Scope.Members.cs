/// <summary>A method of a program type, as looked up while resolving name conflicts.</summary>
internal sealed class MethodInfo
{
    public MappedMemberInfo DeclaringClass { get; init; }
    public string Name { get; init; } = "";
    public int OverloadIndex { get; init; }
    public bool IsPrivate { get; init; }
    public bool IsOverride { get; init; }
    public bool IsImplementation { get; init; }
    public bool IsVirtual { get; init; }
    public ResolverResultType Conflict { get; private set; }
    public bool ConflictIsStatic { get; private set; }
    public bool IsMarkedForRename { get; private set; }

    public void SetConflict(ResolverResultType conflict, bool isStatic)
    {
        Conflict = conflict;
        ConflictIsStatic = isStatic;
    }

    public void MarkForRename()
    {
        IsMarkedForRename = true;
    }
}

/// <summary>A field or class of a program type whose name is mapped in the converted code.</summary>
internal sealed class MappedMemberInfo
{
    public string Name { get; init; } = "";
    public bool IsPrivate { get; init; }
    public ResolverResultType Conflict { get; private set; }
    public bool ConflictIsStatic { get; private set; }
    public bool IsMarkedForRename { get; private set; }

    public void SetConflict(ResolverResultType conflict, bool isStatic)
    {
        Conflict = conflict;
        ConflictIsStatic = isStatic;
    }

    public void MarkForRename()
    {
        IsMarkedForRename = true;
    }
}

/// <summary>A method called from a method body.</summary>
internal sealed record CalledMethod(string MethodName);

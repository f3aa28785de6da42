using System.Collections.Generic;

/// <summary>A class declared in the converted code, with the names of its members.</summary>
internal sealed class UserClass
{
    public string FullName { get; init; } = "";
    /// <summary>
    /// A HashSet with the default comparer, so a duplicate add is ignored and HasMember is
    /// case-sensitive.
    /// </summary>
    public HashSet<string> MemberNames { get; } = new HashSet<string>();

    public bool HasMember(string name) => MemberNames.Contains(name);
}

/// <summary>A delegate declared in the converted code; Alias is the other name it may be written under.</summary>
internal sealed class UserDelegate
{
    public string Name { get; init; } = "";
    public string Alias { get; init; } = "";
}

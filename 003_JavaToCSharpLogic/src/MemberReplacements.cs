/*
 * Looks up MemberReplacement lists in ClassRegistry.Members, keyed by class name with optional
 * type arguments, and runs whole-code passes that apply them. Lookups compare base names with
 * TypeNameComparer and type arguments pairwise; a ? in a key acts as a wildcard, and otherwise the
 * arguments need equal text or a shared type category. Aliases let a different name reach the same
 * key, and a fixed set of standard names falls back to their std:: entries. The passes hand each
 * member to its MemberReplacement rewrite for constructor calls, static uses or instance uses
 * after a dot. Replacement names carry NameManglePostfix until RemoveNameManglePostfix removes it
 * from the finished code.
 */
using System.Collections.Generic;

/// <summary>
/// This static class stores information about the C++ members of the classes
/// that are being converted.  For members that have overloaded methods, the
/// names of these methods will appear in multiple MemberReplacement instances.
/// </summary>
public static partial class MemberReplacements
{
    /// <summary>
    /// Template word that BuildArguments in MemberReplacement replaces with the receiver text; that
    /// method compares against the same text.
    /// </summary>
    public const string InstancePlaceholder = "instance";
    /// <summary>
    /// Marker appended to replacement names by the static and instance rewrites; it must stay equal
    /// to the literal used there.
    /// </summary>
    public const string NameManglePostfix = "ConverterNameManglePostfix";
    /// <summary>
    /// Removes every occurrence of the marker anywhere in code, so it belongs after all replacement
    /// passes have run.
    /// </summary>
    public static void RemoveNameManglePostfix(ref string code)
    {
        code = code.Replace(NameManglePostfix, "");
    }
    /// <summary>
    /// Checks the supplied map rather than ClassRegistry; an unknown class gives false. Matching
    /// goes through MemberReplacement.Matches, so with matchConstructor set the name and kind are
    /// ignored and any constructor of that arity counts.
    /// </summary>
    public static bool ContainsMember(Dictionary<string, List<MemberReplacement>> membersByClass, string className, string name, bool isInstance, bool isMethod, bool matchConstructor, int parameterCount)
    {
        List<MemberReplacement> members;
        if (membersByClass.TryGetValue(className, out members))
        {
            foreach (MemberReplacement member in members)
            {
                if (member.Matches(name, matchConstructor, isInstance, isMethod, parameterCount))
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the first static method of className with the given name and parameter count, or
    /// null when the registry is unset or nothing fits. Keys are compared with plain string
    /// equality, so a key carrying type arguments only matches an identical className.
    /// </summary>
    public static MemberReplacement FindStaticMethod(string className, int parameterCount, string name)
    {
        if (ClassRegistry.Members != null)
        {
            foreach (string key in ClassRegistry.Members.Keys)
            {
                if (key == className)
                {
                    foreach (MemberReplacement member in ClassRegistry.Members[key])
                    {
                        if (member.IsMethod && !member.IsInstance && member.ParameterCount == parameterCount && member.Name == name)
                            return member;
                    }
                }
            }
        }
        return null;
    }
    public static System.Collections.Generic.IReadOnlyList<MemberReplacement> FindMembers(string className, string typeArguments)
    {
        return FindMembersWithAlias(className, typeArguments, null);
    }
    /// <summary>
    /// Returns the member list of the first registry key, in dictionary enumeration order, that
    /// fits. A key fits when TypeNameComparer treats its base name as className and its type
    /// arguments fit the requested ones, or else when its base name equals the alias name and its
    /// arguments fit the alias's. Argument lists fit when both are null, or when they have the same
    /// length and each pair fits. Returns null when no key fits.
    /// </summary>
    internal static System.Collections.Generic.IReadOnlyList<MemberReplacement> FindMembersWithAlias(string className, string typeArguments, TypeAlias alias)
    {
        List<string> requestedArguments = GenericTypeParser.SplitTypeArguments(typeArguments);
        List<string> aliasArguments;
        if (alias != null)
            aliasArguments = GenericTypeParser.SplitTypeArguments(alias.TypeArguments);
        else
            aliasArguments = null;
        foreach (string key in ClassRegistry.Members.Keys)
        {
            GenericTypeParser.Parse(key, out string baseName, out string suffix, out List<string> keyArguments);
            if (TypeNameComparer.AreSame(className, baseName))
            {
                bool mismatch = false;
                if (keyArguments == null && requestedArguments != null)
                    mismatch = true;
                else if (keyArguments != null && requestedArguments == null)
                    mismatch = true;
                else if (keyArguments != null && requestedArguments != null)
                {
                    if (keyArguments.Count == requestedArguments.Count)
                    {
                        for (int index = 0; index < keyArguments.Count; index++)
                        {
                            string keyArgument = keyArguments[index].Trim();
                            string requestedArgument = requestedArguments[index].Trim();
                            // Example: key arguments ?, T against requested X, U: X passes through
                            // the wildcard, and U passes only if it equals T or both get the same
                            // category from GetCategory and that category is not any.
                            if (keyArgument != "?" && requestedArgument != keyArgument)
                            {
                                TypeCategory requestedCategory = TypeNameComparer.GetCategory(requestedArgument);
                                TypeCategory keyCategory = TypeNameComparer.GetCategory(keyArgument);
                                // A requested argument of category any never matches a differing
                                // key argument by category.
                                if (requestedCategory == TypeCategory.any || requestedCategory != keyCategory)
                                {
                                    mismatch = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        mismatch = true;
                }
                if (!mismatch)
                {
                    return ClassRegistry.Members[key];
                }
            }
            // The alias test runs for every key, including one whose base name matched but whose
            // type arguments did not fit; alias names are compared exactly, not through
            // TypeNameComparer.
            if (alias != null && alias.Name == baseName)
            {
                bool aliasMismatch = false;
                if (keyArguments == null && aliasArguments != null)
                    aliasMismatch = true;
                else if (keyArguments != null && aliasArguments == null)
                    aliasMismatch = true;
                else if (keyArguments != null && aliasArguments != null)
                {
                    if (keyArguments.Count == aliasArguments.Count)
                    {
                        for (int index = 0; index < keyArguments.Count; index++)
                        {
                            string keyArgument = keyArguments[index].Trim();
                            string aliasArgument = aliasArguments[index].Trim();
                            if (keyArgument != "?" && aliasArgument != keyArgument)
                            {
                                TypeCategory aliasCategory = TypeNameComparer.GetCategory(aliasArgument);
                                TypeCategory keyCategory = TypeNameComparer.GetCategory(keyArgument);
                                if (aliasCategory == TypeCategory.any || aliasCategory != keyCategory)
                                {
                                    aliasMismatch = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        aliasMismatch = true;
                }
                if (!aliasMismatch)
                {
                    return ClassRegistry.Members[key];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Performs the same search as FindMembersWithAlias but tries each non-null alias in the list,
    /// splitting its type arguments for each key. When no key fits, string without type arguments
    /// and a fixed set of container names are retried as the std:: qualified class through
    /// FindMembers, which uses no aliases.
    /// </summary>
    internal static System.Collections.Generic.IReadOnlyList<MemberReplacement> FindMembersWithAliases(string className, string typeArguments, System.Collections.Generic.IReadOnlyList<TypeAlias> aliases)
    {
        List<string> requestedArguments = GenericTypeParser.SplitTypeArguments(typeArguments);
        foreach (string key in ClassRegistry.Members.Keys)
        {
            GenericTypeParser.Parse(key, out string baseName, out string suffix, out List<string> keyArguments);
            if (TypeNameComparer.AreSame(className, baseName))
            {
                bool mismatch = false;
                if (keyArguments == null && requestedArguments != null)
                    mismatch = true;
                else if (keyArguments != null && requestedArguments == null)
                    mismatch = true;
                else if (keyArguments != null && requestedArguments != null)
                {
                    if (keyArguments.Count == requestedArguments.Count)
                    {
                        for (int index = 0; index < keyArguments.Count; index++)
                        {
                            string keyArgument = keyArguments[index].Trim();
                            string requestedArgument = requestedArguments[index].Trim();
                            if (keyArgument != "?" && requestedArgument != keyArgument)
                            {
                                TypeCategory requestedCategory = TypeNameComparer.GetCategory(requestedArgument);
                                TypeCategory keyCategory = TypeNameComparer.GetCategory(keyArgument);
                                if (requestedCategory == TypeCategory.any || requestedCategory != keyCategory)
                                {
                                    mismatch = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        mismatch = true;
                }
                if (!mismatch)
                {
                    return ClassRegistry.Members[key];
                }
            }
            if (aliases != null)
            {
                foreach (TypeAlias alias in aliases)
                {
                    if (alias != null && alias.Name == baseName)
                    {
                        List<string> aliasArguments = GenericTypeParser.SplitTypeArguments(alias.TypeArguments);
                        bool aliasMismatch = false;
                        if (keyArguments == null && aliasArguments != null)
                            aliasMismatch = true;
                        else if (keyArguments != null && aliasArguments == null)
                            aliasMismatch = true;
                        else if (keyArguments != null && aliasArguments != null)
                        {
                            if (keyArguments.Count == aliasArguments.Count)
                            {
                                for (int index = 0; index < keyArguments.Count; index++)
                                {
                                    string keyArgument = keyArguments[index].Trim();
                                    string aliasArgument = aliasArguments[index].Trim();
                                    if (keyArgument != "?" && aliasArgument != keyArgument)
                                    {
                                        TypeCategory aliasCategory = TypeNameComparer.GetCategory(aliasArgument);
                                        TypeCategory keyCategory = TypeNameComparer.GetCategory(keyArgument);
                                        if (aliasCategory == TypeCategory.any || aliasCategory != keyCategory)
                                        {
                                            aliasMismatch = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                                aliasMismatch = true;
                        }
                        if (!aliasMismatch)
                        {
                            return ClassRegistry.Members[key];
                        }
                    }
                }
            }
        }
        // Example: vector with some type arguments finds nothing under vector and is retried as
        // std::vector with the same arguments, while string with any type arguments gives null.
        switch (className)
        {
            case "string":
                if (typeArguments.Length == 0)
                    return FindMembers("std::" + className, "");
                else
                    return null;
            case "vector":
            case "map":
            case "set":
            case "unordered_map":
            case "unordered_set":
            case "list":
            case "pair":
            case "stack":
            case "queue":
                return FindMembers("std::" + className, typeArguments);
        }
        return null;
    }
    /// <summary>
    /// Rewrites new Key(...) calls in code for every constructor entry in the registry. For a
    /// dotted key such as a.b.Foo it also tries the short name Foo, but only when TypeNameComparer
    /// considers the short name the same as the full key. Expects ClassRegistry.Members to be set.
    /// </summary>
    public static void ReplaceAllConstructorCalls(ref string code)
    {
        foreach (string key in ClassRegistry.Members.Keys)
        {
            foreach (MemberReplacement member in ClassRegistry.Members[key])
            {
                if (member.IsConstructor)
                {
                    member.ReplaceConstructorCalls(ref code, key);
                    int lastDot = key.LastIndexOf('.');
                    if (lastDot > -1)
                    {
                        string shortName = key.Substring(lastDot + 1);
                        if (TypeNameComparer.AreSame(shortName, key))
                            member.ReplaceConstructorCalls(ref code, shortName);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies every static, non-constructor member to code, class by class; nothing happens when
    /// the registry is unset or empty. Every member is scanned with CodeOrigin.UserCode.
    /// </summary>
    public static void ReplaceAllStaticUsages(ref string code, List<string> lines, int lineIndex)
    {
        if (ClassRegistry.Members == null || ClassRegistry.Members.Count == 0)
            return;
        foreach (string key in ClassRegistry.Members.Keys)
        {
            CodeOrigin origin = CodeOrigin.UserCode;
            foreach (MemberReplacement member in ClassRegistry.Members[key])
            {
                if (!member.IsInstance && !member.IsConstructor)
                    member.ReplaceStaticUsages(ref code, key, lines, lineIndex, origin);
            }
        }
    }
    /// <summary>
    /// Tries the given members in order and stops at the first instance member whose
    /// TryReplaceInstanceUsage rewrites the use at dotIndex, returning that member in replaced.
    /// code, instanceStart and dotIndex then reflect that rewrite. A null or empty list, or no
    /// match, returns false with replaced left null.
    /// </summary>
    public static bool TryReplaceInstanceMember(ref string code, System.Collections.Generic.IReadOnlyList<MemberReplacement> members, string instance, ref int instanceStart, ref int dotIndex, out MemberReplacement replaced)
    {
        replaced = null;
        if (members == null || members.Count == 0)
            return false;
        foreach (MemberReplacement member in members)
        {
            if (member.IsInstance && member.TryReplaceInstanceUsage(ref code, instance, ref instanceStart, ref dotIndex))
            {
                replaced = member;
                return true;
            }
        }
        return false;
    }
}

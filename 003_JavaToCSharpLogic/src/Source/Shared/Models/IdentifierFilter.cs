// Which occurrences of a type name the idiomatic renaming may change (h10).
internal static class IdentifierFilter
{
    // the name is unqualified or qualified by the declaring type's qualifier
    public static bool IsNotExcluded(string name, string qualifier)
    {
        int lastDot = name.LastIndexOf('.');
        return lastDot == -1 || name.Substring(0, lastDot) == qualifier;
    }

    // the occurrence at index is in a string or char literal, or is a member of something else ("x.Name")
    public static bool IsIgnoredAt(string line, int index, string name, bool allowMemberAccess)
    {
        if (StringHelper.IsInLiteral(line, index))
            return true;
        return !allowMemberAccess && StringHelper.IsPrevious(line, index - 1, '.', true);
    }
}

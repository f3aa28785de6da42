/// <summary>Which occurrences of a declared name a renaming or qualifying pass leaves alone.</summary>
internal static class IdentifierFilter
{
    // an occurrence inside a string or character literal, in a comment, or (when asked) accessed as a member of something else
    public static bool IsIgnoredAt(string line, int index, string name, bool ignoreMemberAccess)
    {
        // Literals are tested before comments.
        if (StringHelper.IsInLiteral(line, index))
            return true;
        if (StringHelper.IsInJavaComment(line, index))
            return true;
        return ignoreMemberAccess && IdentifierHelper.IsPrecededByPeriod(line, index);
    }

    // a simple name, or one qualified by the declared qualifier of the type (or by its end)
    public static bool IsNotExcluded(string name, string qualifier)
    {
        int lastDot = name.LastIndexOf('.');
        if (lastDot < 0)
            return true;
        string prefix = name.Substring(0, lastDot);
        // The leading '.' keeps partial segments from matching. With qualifier "a.b.Outer",
        // "Outer.X" is kept but "Uter.X" is not.
        return qualifier == prefix || qualifier.EndsWith("." + prefix, System.StringComparison.Ordinal);
    }
}

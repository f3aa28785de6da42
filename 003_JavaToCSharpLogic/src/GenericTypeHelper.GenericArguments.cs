/*
 * GetParts tries ParseTypeArgumentList first and returns its list unless it is null. On null it
 * falls back to a comma split at top level that trims each part. The remaining members are
 * one-line aliases over the shared GenericTypeHelper routines.
 */
using System.Collections.Generic;

// The AngleBracketExpresionsProcessor and GenericArguments names callers use.
internal static partial class GenericTypeHelper
{
    // "<A, B<C>>" (or "(Of A, B)", or "A, B") -> "A", "B<C>"
    public static IReadOnlyList<string> GetParts(string typeArguments)
    {
        string text = typeArguments.Trim();
        IReadOnlyList<string> parts = ParseTypeArgumentList(text);
        if (parts != null)
            return parts;
        List<string> result = new List<string>();
        foreach (string part in StringHelper.SplitOutsideBrackets(text, ','))
        {
            // Blank parts are dropped, so "A, , B" gives "A" and "B", and an empty string gives an
            // empty list.
            if (part.Trim().Length > 0)
                result.Add(part.Trim());
        }
        return result;
    }

    public static string InnerType(string typeArguments) => GetTypeArgumentsContent(typeArguments);
    public static string ElementType(string typeArguments) => GetElementTypeArgument(typeArguments);
    public static IReadOnlyList<string> Split(string typeArguments) => GetTypeArguments(typeArguments);
    public static int Count(string typeArguments) => CountTypeArguments(typeArguments);
}

using System.Text.RegularExpressions;

// Java wildcards in the type arguments of a constructor call, which C# does not allow there
internal static class _g1783
{
    // "new List<? extends Number>()" -> "new List<Number>()", "new Map<?, ?>()" -> "new Map<object, object>()"
    public static void Copyright_LorriVik_g1791(ref string value)
    {
        // Bounds are removed first so the next rule sees only bare wildcards. "? super T" is
        // reduced to T as well.
        value = Regex.Replace(value, @"(?<=[<,]\s*)\?\s+(extends|super)\s+", "");
        // A '?' standing alone between '<' or ',' and ',' or '>' becomes object.
        value = Regex.Replace(value, @"(?<=[<,]\s*)\?(?=\s*[,>])", "object");
    }
}

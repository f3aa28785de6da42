// The unwrapped type of a wrapper type.
internal static partial class GenericTypeHelper
{
    // "Optional<Integer>" or "<Integer>" -> "Integer" ("" when there is no type argument)
    public static string _g918(string type)
    {
        int open = type.IndexOf('<');
        // Only the first argument is returned: "Map<K, V>" -> "K".
        return open == -1 ? "" : GetTypeArgument(type.Substring(open).Trim(), 0);
    }
}
